namespace BRARENEX.Provisioning.Endpoints.DatabasesService {
    
    
    // The client of IDatabasesService, in the form svcutil gives its siblings (it was not in the first commit).
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class DatabasesServiceClient : System.ServiceModel.ClientBase<BRARENEX.Provisioning.Endpoints.DatabasesService.IDatabasesService>, BRARENEX.Provisioning.Endpoints.DatabasesService.IDatabasesService {
        
        public DatabasesServiceClient() {
        }
        
        public DatabasesServiceClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public DatabasesServiceClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public DatabasesServiceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public DatabasesServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public BRARENEX.Common.Provisioning.Dtos.Databases.ConnectivityPDto CheckConnectivity(BRARENEX.Common.Provisioning.Dtos.Databases.DatabaseBasePDto databaseManager) {
            return base.Channel.CheckConnectivity(databaseManager);
        }
        
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.Databases.ConnectivityPDto> CheckConnectivityAsync(BRARENEX.Common.Provisioning.Dtos.Databases.DatabaseBasePDto databaseManager) {
            return base.Channel.CheckConnectivityAsync(databaseManager);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto CreateDatabase(BRARENEX.Common.Provisioning.Dtos.Databases.CreateDatabasePDto createDatabase1) {
            return base.Channel.CreateDatabase(createDatabase1);
        }
        
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> CreateDatabaseAsync(BRARENEX.Common.Provisioning.Dtos.Databases.CreateDatabasePDto createDatabase) {
            return base.Channel.CreateDatabaseAsync(createDatabase);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto DeleteDatabase(BRARENEX.Common.Provisioning.Dtos.Databases.DatabaseBasePDto databaseManager) {
            return base.Channel.DeleteDatabase(databaseManager);
        }
        
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> DeleteDatabaseAsync(BRARENEX.Common.Provisioning.Dtos.Databases.DatabaseBasePDto databaseManager) {
            return base.Channel.DeleteDatabaseAsync(databaseManager);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto CreateLogin(BRARENEX.Common.Provisioning.Dtos.Databases.DatabaseBasePDto databaseManager) {
            return base.Channel.CreateLogin(databaseManager);
        }
        
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> CreateLoginAsync(BRARENEX.Common.Provisioning.Dtos.Databases.DatabaseBasePDto databaseManager) {
            return base.Channel.CreateLoginAsync(databaseManager);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto DeleteLogin(BRARENEX.Common.Provisioning.Dtos.Databases.DatabaseBasePDto databaseManager) {
            return base.Channel.DeleteLogin(databaseManager);
        }
        
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> DeleteLoginAsync(BRARENEX.Common.Provisioning.Dtos.Databases.DatabaseBasePDto databaseManager) {
            return base.Channel.DeleteLoginAsync(databaseManager);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto AddLoginToDatabase(BRARENEX.Common.Provisioning.Dtos.Databases.DatabaseBasePDto databaseManager) {
            return base.Channel.AddLoginToDatabase(databaseManager);
        }
        
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> AddLoginToDatabaseAsync(BRARENEX.Common.Provisioning.Dtos.Databases.DatabaseBasePDto databaseManager) {
            return base.Channel.AddLoginToDatabaseAsync(databaseManager);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto RemoveLoginFromDatabase(BRARENEX.Common.Provisioning.Dtos.Databases.DatabaseBasePDto databaseManager) {
            return base.Channel.RemoveLoginFromDatabase(databaseManager);
        }
        
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> RemoveLoginFromDatabaseAsync(BRARENEX.Common.Provisioning.Dtos.Databases.DatabaseBasePDto databaseManager) {
            return base.Channel.RemoveLoginFromDatabaseAsync(databaseManager);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.Databases.DatabaseLoginsPDto GetDatabaseLogins(BRARENEX.Common.Provisioning.Dtos.Databases.DatabaseBasePDto databaseManager) {
            return base.Channel.GetDatabaseLogins(databaseManager);
        }
        
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.Databases.DatabaseLoginsPDto> GetDatabaseLoginsAsync(BRARENEX.Common.Provisioning.Dtos.Databases.DatabaseBasePDto databaseManager) {
            return base.Channel.GetDatabaseLoginsAsync(databaseManager);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.Databases.DatabasesPDto GetDatabases(BRARENEX.Common.Provisioning.Dtos.Databases.DatabaseBasePDto databaseManager) {
            return base.Channel.GetDatabases(databaseManager);
        }
        
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.Databases.DatabasesPDto> GetDatabasesAsync(BRARENEX.Common.Provisioning.Dtos.Databases.DatabaseBasePDto databaseManager) {
            return base.Channel.GetDatabasesAsync(databaseManager);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto ChangeUserPassword(BRARENEX.Common.Provisioning.Dtos.Databases.DatabaseBasePDto databaseManager) {
            return base.Channel.ChangeUserPassword(databaseManager);
        }
        
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> ChangeUserPasswordAsync(BRARENEX.Common.Provisioning.Dtos.Databases.DatabaseBasePDto databaseManager) {
            return base.Channel.ChangeUserPasswordAsync(databaseManager);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.Databases.UsersPDto GetUserList(BRARENEX.Common.Provisioning.Dtos.Databases.DatabaseBasePDto databaseManager) {
            return base.Channel.GetUserList(databaseManager);
        }
        
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.Databases.UsersPDto> GetUserListAsync(BRARENEX.Common.Provisioning.Dtos.Databases.DatabaseBasePDto databaseManager) {
            return base.Channel.GetUserListAsync(databaseManager);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto DatabaseExists(BRARENEX.Common.Provisioning.Dtos.Databases.DatabaseBasePDto databaseManager) {
            return base.Channel.DatabaseExists(databaseManager);
        }
        
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> DatabaseExistsAsync(BRARENEX.Common.Provisioning.Dtos.Databases.DatabaseBasePDto databaseManager) {
            return base.Channel.DatabaseExistsAsync(databaseManager);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto LoginExists(BRARENEX.Common.Provisioning.Dtos.Databases.DatabaseBasePDto databaseManager) {
            return base.Channel.LoginExists(databaseManager);
        }
        
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> LoginExistsAsync(BRARENEX.Common.Provisioning.Dtos.Databases.DatabaseBasePDto databaseManager) {
            return base.Channel.LoginExistsAsync(databaseManager);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto BackupDatabase(BRARENEX.Common.Provisioning.Dtos.Databases.BackupDatabasePDto databaseManager) {
            return base.Channel.BackupDatabase(databaseManager);
        }
        
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> BackupDatabaseAsync(BRARENEX.Common.Provisioning.Dtos.Databases.BackupDatabasePDto databaseManager) {
            return base.Channel.BackupDatabaseAsync(databaseManager);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto RestoreDatabase(BRARENEX.Common.Provisioning.Dtos.Databases.DatabaseBasePDto databaseManager) {
            return base.Channel.RestoreDatabase(databaseManager);
        }
        
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> RestoreDatabaseAsync(BRARENEX.Common.Provisioning.Dtos.Databases.DatabaseBasePDto databaseManager) {
            return base.Channel.RestoreDatabaseAsync(databaseManager);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.Databases.DatabaseSizePDto GetDatabaseSize(BRARENEX.Common.Provisioning.Dtos.Databases.DatabaseBasePDto databaseManager) {
            return base.Channel.GetDatabaseSize(databaseManager);
        }
        
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.Databases.DatabaseSizePDto> GetDatabaseSizeAsync(BRARENEX.Common.Provisioning.Dtos.Databases.DatabaseBasePDto databaseManager) {
            return base.Channel.GetDatabaseSizeAsync(databaseManager);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.Databases.DatabaseRootPath GetRootPath(BRARENEX.Common.Provisioning.Dtos.Databases.DatabaseBasePDto databaseManager) {
            return base.Channel.GetRootPath(databaseManager);
        }
        
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.Databases.DatabaseRootPath> GetRootPathAsync(BRARENEX.Common.Provisioning.Dtos.Databases.DatabaseBasePDto databaseManager) {
            return base.Channel.GetRootPathAsync(databaseManager);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto ShrinkDatabase(BRARENEX.Common.Provisioning.Dtos.Databases.DatabaseBasePDto databaseManager) {
            return base.Channel.ShrinkDatabase(databaseManager);
        }
        
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> ShrinkDatabaseAsync(BRARENEX.Common.Provisioning.Dtos.Databases.DatabaseBasePDto databaseManager) {
            return base.Channel.ShrinkDatabaseAsync(databaseManager);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto MoveDatabase(BRARENEX.Common.Provisioning.Dtos.Databases.MoveDatabase databaseManager) {
            return base.Channel.MoveDatabase(databaseManager);
        }
        
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> MoveDatabaseAsync(BRARENEX.Common.Provisioning.Dtos.Databases.MoveDatabase databaseManager) {
            return base.Channel.MoveDatabaseAsync(databaseManager);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto UpdateDatabaseSize(BRARENEX.Common.Provisioning.Dtos.Databases.CreateDatabasePDto databaseManager) {
            return base.Channel.UpdateDatabaseSize(databaseManager);
        }
        
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> UpdateDatabaseSizeAsync(BRARENEX.Common.Provisioning.Dtos.Databases.CreateDatabasePDto databaseManager) {
            return base.Channel.UpdateDatabaseSizeAsync(databaseManager);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto AssignUsersToDatabase(BRARENEX.Common.Provisioning.Dtos.Databases.DatabaseBasePDto databaseManager) {
            return base.Channel.AssignUsersToDatabase(databaseManager);
        }
        
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> AssignUsersToDatabaseAsync(BRARENEX.Common.Provisioning.Dtos.Databases.DatabaseBasePDto databaseManager) {
            return base.Channel.AssignUsersToDatabaseAsync(databaseManager);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto AssignDatabasestoUser(BRARENEX.Common.Provisioning.Dtos.Databases.DatabaseBasePDto databaseManager) {
            return base.Channel.AssignDatabasestoUser(databaseManager);
        }
        
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> AssignDatabasestoUserAsync(BRARENEX.Common.Provisioning.Dtos.Databases.DatabaseBasePDto databaseManager) {
            return base.Channel.AssignDatabasestoUserAsync(databaseManager);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto SyncAVGLogins(BRARENEX.Common.Provisioning.Dtos.Databases.DatabaseBasePDto databaseManager) {
            return base.Channel.SyncAVGLogins(databaseManager);
        }
        
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> SyncAVGLoginsAsync(BRARENEX.Common.Provisioning.Dtos.Databases.DatabaseBasePDto databaseManager) {
            return base.Channel.SyncAVGLoginsAsync(databaseManager);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto CheckLoginAVG(BRARENEX.Common.Provisioning.Dtos.Databases.DatabaseBasePDto databaseManager) {
            return base.Channel.CheckLoginAVG(databaseManager);
        }
        
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> CheckLoginAVGAsync(BRARENEX.Common.Provisioning.Dtos.Databases.DatabaseBasePDto databaseManager) {
            return base.Channel.CheckLoginAVGAsync(databaseManager);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.Rbx.RbxErrorsPDto RbxBackupDatabaseServer(BRARENEX.Common.Provisioning.Dtos.Rbx.RbxDatabasesPDto input) {
            return base.Channel.RbxBackupDatabaseServer(input);
        }
        
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.Rbx.RbxErrorsPDto> RbxBackupDatabaseServerAsync(BRARENEX.Common.Provisioning.Dtos.Rbx.RbxDatabasesPDto input) {
            return base.Channel.RbxBackupDatabaseServerAsync(input);
        }
        
    }
}
