/*
 * Declares database hosting operations. They cover connectivity checks; add, read, update, delete
 * and listing of databases and database users; assignments between databases and users; shrink,
 * backup and restore; imports from system databases; instance-to-user links; name availability
 * checks; and database tasks. Several calls take a request DTO and a DatabaseDto together, so the
 * caller must already hold the database's details. The Rbx calls take the server, paths and admin
 * credentials as separate arguments.
 */
using BRARENEX.Common.Provisioning.Dtos.Databases;
using BRARENEX.Workflow.Apis.Models.Databases;
using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Transactions.Interfaces
{
    public interface IDatabasesTransaction
    {
        ConnectivityDto CheckConnectivity(DatabaseBaseDto databaseManager);

        DatabasesDto ListAllDatabases(DatabaseSearchDto searchDto);

        DatabaseDto AddDatabase(DatabaseDto input);

        DatabaseDto GetDatabaseDetails(int databaseId);

        /// <summary>
        /// Takes the update request and the current DatabaseDto separately, and returns a
        /// DatabaseDto.
        /// </summary>
        DatabaseDto UpdateDatabase(UpdateDatabaseDto input, DatabaseDto databaseDetails);

        StatusDto DeleteDatabase(int apiUserId, DatabaseDto input);

        StatusDto AssignUsersToDatabase(AssignUserstoDatabaseDto input);

        StatusDto ShrinkDatabase(DatabaseTaskDto input, DatabaseDto databaseDto);

        /// <summary>
        /// Backup and restore here take only apiUserId, while RestoreDatabaseImmediate names a
        /// database id and a backup file path.
        /// </summary>
        StatusDto BackupDatabase(int apiUserId);

        StatusDto RestoreDatabase(int apiUserId);

        StatusDto RestoreDatabaseImmediate(int databaseId, string backupFilePath);


        DatabasesDto GetAssignedDatabaseUsers(DatabaseSearchDto searchDto);

        DatabasesDto ListSystemDatabases(ImportDatabaseSearchDto searchDto);

        ImportDatabaseDto ImportDatabase(ImportDatabaseDto input);


        /// <summary>
        /// serverIp and serverId are ref parameters, so the call can hand them back to the caller
        /// next to the credentials DTO.
        /// </summary>
        DatabaseBasePDto GetDatabaseCredentials(int serverRoleId, string completeInstanceName, string databaseType, ref string serverIp, ref int serverId);

        DatabaseRootPath GetSqlRootPath(int serverId, DatabaseBasePDto databaseBase);

        StatusDto IsDatabaseNameAvailable(string databaseName, int serverRoleId, string instanceName);

        InstancesToUsersModel GetInstanceToUser(InstanceToUserSearchDto instanceToUser);

        StatusDto AddInstanceToUser(SqlInstanceToUserDto instanceToUser);


        DatabaseUsersDto ListAllDatabaseUsers(DatabaseUserSearchDto searchDto);

        DatabaseUserDto AddDatabaseUser(DatabaseUserDto input);

        DatabaseUserDto GetDatabaseUserDetails(int databaseUserId);

        StatusDto UpdateDatabaseUser(DatabaseUserDto input);

        StatusDto DeleteDatabaseUser(int apiUserId, DatabaseUserDto input);

        StatusDto AVGSyncDatabaseUser(int apiUserId, DatabaseUserDto input);

        StatusDto AssignDatabasestoUser(AssignDatabasestoUserDto input);

        DatabaseUsersDto GetAssignedDatabases(DatabaseUserSearchDto searchDto);

        DatabaseUsersDto ListSystemDatabaseUsers(ImportDatabaseSearchDto searchDto);

        StatusDto IsDatabaseUserNameAvailable(string databaseUserName, int serverRoleId, string instanceName);


        DatabaseTaskDto AddDatabaseTask(DatabaseTaskDto model);

        DatabaseTasksDto ListAllDatabaseTasks(DatabaseTaskSearchDto searchDto);
        /// <summary>
        /// The maximum data and log file sizes are doubles. The admin name and password are passed
        /// as plain arguments.
        /// </summary>
        StatusDto AddDatabaseRbx(int serverId, int databaseId, string databaseServerName, string provider, string databaseName, string databasePath, string adminName, string adminPassword, double maxMdfSize, double maxLdfSize);
        StatusDto RestoreDatabaseRbx(int serverId, string sourcePath, DatabaseDto dbDetails);
        StatusDto BackupMasterDatabaseRbx(int serverId, string databaseName, string backupFileName, string targetPath, string serverName, string adminName, string adminPassword);
        // As ServicesController calls them
        StatusDto DatabasesBackupRequest();
        StatusDto DatabasesRestoreRequest();
    }
}
