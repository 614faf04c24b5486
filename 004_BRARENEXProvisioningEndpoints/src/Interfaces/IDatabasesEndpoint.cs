/*
 * Declares a disposable database-server endpoint contract. Apart from ConnectTo, which receives a
 * ServiceDetailDto, most operations take the shared DatabaseBasePDto and return StatusPDto or a
 * list, size or path DTO. A few take more specific inputs: CreateDatabasePDto for creation and
 * size updates, BackupDatabasePDto for backups, and MoveDatabase for moves.
 */
using BRARENEX.Common.Provisioning.Dtos;
using BRARENEX.Common.Provisioning.Dtos.Databases;
using BRARENEX.Common.Provisioning.Dtos.Rbx;
using System;

namespace BRARENEX.Provisioning.Endpoints.Interfaces
{
    public interface IDatabasesEndpoint : IDisposable
    {
        void ConnectTo(ServiceDetailDto serviceDetail);
        ConnectivityPDto CheckConnectivity(DatabaseBasePDto databaseManager);
        StatusPDto CreateDatabase(CreateDatabasePDto createDatabase);
        StatusPDto DeleteDatabase(DatabaseBasePDto databaseManager);
        StatusPDto CreateLogin(DatabaseBasePDto databaseManager);
        StatusPDto DeleteLogin(DatabaseBasePDto databaseManager);
        StatusPDto AddLoginToDatabase(DatabaseBasePDto databaseManager);
        StatusPDto RemoveLoginFromDatabase(DatabaseBasePDto databaseManager);
        DatabaseLoginsPDto GetDatabaseLogins(DatabaseBasePDto databaseManager);
        DatabasesPDto GetDatabases(DatabaseBasePDto databaseManager);
        StatusPDto ChangeUserPassword(DatabaseBasePDto databaseManager);
        UsersPDto GetUserList(DatabaseBasePDto databaseManager);
        /// <summary>
        /// DatabaseExists and LoginExists report their answer through StatusPDto rather than a
        /// bool, so the result is carried inside the status object.
        /// </summary>
        StatusPDto DatabaseExists(DatabaseBasePDto databaseManager);
        StatusPDto LoginExists(DatabaseBasePDto databaseManager);
        StatusPDto BackupDatabase(BackupDatabasePDto databaseManager);
        StatusPDto RestoreDatabase(DatabaseBasePDto databaseManager);
        DatabaseSizePDto GetDatabaseSize(DatabaseBasePDto databaseManager);
        DatabaseRootPath GetRootPath(DatabaseBasePDto databaseManager);
        StatusPDto ShrinkDatabase(DatabaseBasePDto databaseManager);
        StatusPDto MoveDatabase(MoveDatabase databaseManager);
        StatusPDto UpdateDatabaseSize(CreateDatabasePDto databaseManager);
        StatusPDto AssignUsersToDatabase(DatabaseBasePDto databaseManager);
        StatusPDto AssignDatabasestoUser(DatabaseBasePDto databaseManager);
        StatusPDto SyncAVGLogins(DatabaseBasePDto databaseManager);
        StatusPDto CheckLoginAVG(DatabaseBasePDto databaseManager);

        /// <summary>
        /// Takes no argument, and it returns DatabaseServerSettingsPDto, the same type that
        /// SaveDatabaseServerSettings accepts.
        /// </summary>
        DatabaseServerSettingsPDto GetDatabaseServerInfo();
        StatusPDto SaveDatabaseServerSettings(DatabaseServerSettingsPDto inputPDto);

        //RBX
        RbxErrorsPDto RbxBackupDatabaseServer(RbxDatabasesPDto input, Func<BackupDatabasePDto, bool> backupDeligate);

    }
}
