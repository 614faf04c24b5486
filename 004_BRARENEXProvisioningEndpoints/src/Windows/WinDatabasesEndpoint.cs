/*
 * Forwards database-server requests to the agent through one DatabasesServiceClient held in
 * _client: connectivity checks, database and login creation and deletion, user assignment, backup,
 * restore, size, shrink and move. ConnectTo must be called before any operation, because until
 * then _client is null and every forwarding call throws NullReferenceException. Each method passes
 * its DTO unchanged and returns the client's result without inspecting it, so a failing StatusPDto
 * goes back to the caller as is, and exceptions from the agent or transport are not caught here.
 * Three members have no agent operation and always throw NotSupportedException.
 */
using System;
using System.ServiceModel;
using BRARENEX.Common.Provisioning.Dtos;
using BRARENEX.Common.Provisioning.Dtos.Databases;
using BRARENEX.Common.Provisioning.Dtos.Rbx;
using BRARENEX.Provisioning.Endpoints.DatabasesService;
using BRARENEX.Provisioning.Endpoints.Interfaces;

namespace BRARENEX.Provisioning.Endpoints.Windows
{
    /// <summary>
    /// Databases endpoint for a Windows database server: each operation calls the agent's IDatabasesService.
    /// </summary>
    public class WinDatabasesEndpoint : IDatabasesEndpoint, IDisposable
    {
        /// <summary>
        /// Replaced only in ConnectTo, and only when AgentConnection.NeedsNew says so; all
        /// operations share this one instance.
        /// </summary>
        DatabasesServiceClient _client;

        /// <summary>
        /// Opens the client to the agent at the address in serviceDetail, replacing a faulted or
        /// closed one.
        /// </summary>
        public void ConnectTo(ServiceDetailDto serviceDetail)
        {
            // A connected client is kept even if serviceDetail now names another agent;
            // "DatabasesService" is the service name passed with serviceDetail to
            // AgentConnection.Address.
            if (AgentConnection.NeedsNew(_client))
                _client = new DatabasesServiceClient(AgentConnection.Binding(), AgentConnection.Address(serviceDetail, "DatabasesService"));
        }

        public ConnectivityPDto CheckConnectivity(DatabaseBasePDto databaseManager)
        {
            return _client.CheckConnectivity(databaseManager);
        }

        /// <summary>
        /// CreateDatabasePDto is also the input of UpdateDatabaseSize, while most other operations
        /// take the base DatabaseBasePDto.
        /// </summary>
        public StatusPDto CreateDatabase(CreateDatabasePDto createDatabase)
        {
            return _client.CreateDatabase(createDatabase);
        }

        public StatusPDto DeleteDatabase(DatabaseBasePDto databaseManager)
        {
            return _client.DeleteDatabase(databaseManager);
        }

        public StatusPDto CreateLogin(DatabaseBasePDto databaseManager)
        {
            return _client.CreateLogin(databaseManager);
        }

        public StatusPDto DeleteLogin(DatabaseBasePDto databaseManager)
        {
            return _client.DeleteLogin(databaseManager);
        }

        public StatusPDto AddLoginToDatabase(DatabaseBasePDto databaseManager)
        {
            return _client.AddLoginToDatabase(databaseManager);
        }

        public StatusPDto RemoveLoginFromDatabase(DatabaseBasePDto databaseManager)
        {
            return _client.RemoveLoginFromDatabase(databaseManager);
        }

        public DatabaseLoginsPDto GetDatabaseLogins(DatabaseBasePDto databaseManager)
        {
            return _client.GetDatabaseLogins(databaseManager);
        }

        public DatabasesPDto GetDatabases(DatabaseBasePDto databaseManager)
        {
            return _client.GetDatabases(databaseManager);
        }

        public StatusPDto ChangeUserPassword(DatabaseBasePDto databaseManager)
        {
            return _client.ChangeUserPassword(databaseManager);
        }

        public UsersPDto GetUserList(DatabaseBasePDto databaseManager)
        {
            return _client.GetUserList(databaseManager);
        }

        /// <summary>
        /// DatabaseExists and LoginExists return a StatusPDto rather than a bool, and this class
        /// does not interpret it.
        /// </summary>
        public StatusPDto DatabaseExists(DatabaseBasePDto databaseManager)
        {
            return _client.DatabaseExists(databaseManager);
        }

        public StatusPDto LoginExists(DatabaseBasePDto databaseManager)
        {
            return _client.LoginExists(databaseManager);
        }

        /// <summary>
        /// BackupDatabasePDto is also the type that RbxBackupDatabaseServer's backupDeligate
        /// receives.
        /// </summary>
        public StatusPDto BackupDatabase(BackupDatabasePDto databaseManager)
        {
            return _client.BackupDatabase(databaseManager);
        }

        public StatusPDto RestoreDatabase(DatabaseBasePDto databaseManager)
        {
            return _client.RestoreDatabase(databaseManager);
        }

        public DatabaseSizePDto GetDatabaseSize(DatabaseBasePDto databaseManager)
        {
            return _client.GetDatabaseSize(databaseManager);
        }

        public DatabaseRootPath GetRootPath(DatabaseBasePDto databaseManager)
        {
            return _client.GetRootPath(databaseManager);
        }

        public StatusPDto ShrinkDatabase(DatabaseBasePDto databaseManager)
        {
            return _client.ShrinkDatabase(databaseManager);
        }

        public StatusPDto MoveDatabase(MoveDatabase databaseManager)
        {
            return _client.MoveDatabase(databaseManager);
        }

        public StatusPDto UpdateDatabaseSize(CreateDatabasePDto databaseManager)
        {
            return _client.UpdateDatabaseSize(databaseManager);
        }

        public StatusPDto AssignUsersToDatabase(DatabaseBasePDto databaseManager)
        {
            return _client.AssignUsersToDatabase(databaseManager);
        }

        public StatusPDto AssignDatabasestoUser(DatabaseBasePDto databaseManager)
        {
            return _client.AssignDatabasestoUser(databaseManager);
        }

        public StatusPDto SyncAVGLogins(DatabaseBasePDto databaseManager)
        {
            return _client.SyncAVGLogins(databaseManager);
        }

        public StatusPDto CheckLoginAVG(DatabaseBasePDto databaseManager)
        {
            return _client.CheckLoginAVG(databaseManager);
        }

        /// <summary>
        /// GetDatabaseServerInfo and SaveDatabaseServerSettings throw before touching _client, so
        /// they fail the same way whether or not ConnectTo has run.
        /// </summary>
        public DatabaseServerSettingsPDto GetDatabaseServerInfo()
        {
            throw new NotSupportedException("GetDatabaseServerInfo has no operation in the agent's DatabasesService contract");
        }

        public StatusPDto SaveDatabaseServerSettings(DatabaseServerSettingsPDto inputPDto)
        {
            throw new NotSupportedException("SaveDatabaseServerSettings has no operation in the agent's DatabasesService contract");
        }

        public RbxErrorsPDto RbxBackupDatabaseServer(RbxDatabasesPDto input, Func<BackupDatabasePDto, bool> backupDeligate)
        {
            // backupDeligate is never invoked and input is never sent, so no backup runs; the
            // caller gets NotSupportedException instead of an RbxErrorsPDto.
            throw new NotSupportedException("RbxBackupDatabaseServer: the agent's operation cannot call back backupDeligate");
        }

        public void Dispose()
        {
            // Dispose does not null _client; whether a later ConnectTo builds a fresh client
            // depends only on AgentConnection.NeedsNew.
            AgentConnection.Release(_client);
        }
    }
}
