/*
 * Gives callers a typed proxy for IServerInfoService: the class derives from WCF's ClientBase and
 * forwards each call unchanged to the channel the base class builds from the supplied binding and
 * address. The channel is created on first use of Channel and shared by all later calls on the
 * same instance; if it enters the Faulted state, further calls on that instance throw, so a
 * faulted client is aborted and replaced rather than reused.
 */
namespace BRARENEX.Provisioning.Endpoints.ServerInfoService {
    
    /// <summary>
    /// Implementing the interface lets instances stand wherever IServerInfoService is expected,
    /// while Open, Close, Abort and Dispose come from ClientBase.
    /// </summary>
    public class ServerInfoServiceClient : System.ServiceModel.ClientBase<IServerInfoService>, IServerInfoService {
        
        /// <summary>
        /// This is the only constructor, so binding and address always come from the creating code
        /// rather than from a configuration endpoint; both go straight to ClientBase.
        /// </summary>
        public ServerInfoServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public BRARENEX.Common.Provisioning.Dtos.ServerInfo.ServerInfoPDto GetServerInfo(BRARENEX.Common.Provisioning.Dtos.ServerInfo.ServerInfoPDto serverInfo) {
            // Each method is a one-line pass-through with no retry, null check or exception
            // translation, so timeouts, communication errors and service faults reach the caller
            // exactly as the channel throws them.
            return base.Channel.GetServerInfo(serverInfo);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.ServerInfo.SystemServicesPDto GetAllSystemServices() {
            return base.Channel.GetAllSystemServices();
        }
        
        public BRARENEX.Common.Provisioning.Dtos.ServerInfo.SystemServicePDto StopSystemServices(BRARENEX.Common.Provisioning.Dtos.ServerInfo.SystemServicePDto serviceStatusInfo) {
            return base.Channel.StopSystemServices(serviceStatusInfo);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.ServerInfo.SystemServicePDto StartSystemServices(BRARENEX.Common.Provisioning.Dtos.ServerInfo.SystemServicePDto serviceStatusInfo) {
            return base.Channel.StartSystemServices(serviceStatusInfo);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.ServerInfo.SystemServicePDto PauseSystemServices(BRARENEX.Common.Provisioning.Dtos.ServerInfo.SystemServicePDto serviceStatusInfo) {
            return base.Channel.PauseSystemServices(serviceStatusInfo);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.ServerInfo.SystemServicePDto ContinueSystemServices(BRARENEX.Common.Provisioning.Dtos.ServerInfo.SystemServicePDto serviceStatusInfo) {
            return base.Channel.ContinueSystemServices(serviceStatusInfo);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.ServerInfo.SystemServicePDto RestartSystemServices(BRARENEX.Common.Provisioning.Dtos.ServerInfo.SystemServicePDto serviceStatusInfo) {
            return base.Channel.RestartSystemServices(serviceStatusInfo);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.ServerInfo.SystemServicePDto SetServiceStatus(BRARENEX.Common.Provisioning.Dtos.ServerInfo.SystemServicePDto serviceStatusInfo) {
            return base.Channel.SetServiceStatus(serviceStatusInfo);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.ServerInfo.ProcessInfoPDto GetAppPoolProcessInfo(string applicationPool) {
            return base.Channel.GetAppPoolProcessInfo(applicationPool);
        }
        
        public string GetInstallerPath() {
            return base.Channel.GetInstallerPath();
        }
        
        public BRARENEX.Common.Provisioning.Dtos.ServerInfo.RbxServerSummaryPDto RbxAnalyzeWebServer(string backupPath, bool webEnabled, bool databaseEnabled) {
            return base.Channel.RbxAnalyzeWebServer(backupPath, webEnabled, databaseEnabled);
        }
        
        /// <summary>
        /// The string is passed through unchanged; only the parameter's name, used as the wire
        /// element, ties it to the service.
        /// </summary>
        public bool SetSSUPDate(string SetSSUPDate) {
            return base.Channel.SetSSUPDate(SetSSUPDate);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.ServerInfo.RamSummaryPDto GetRamUsageSummary() {
            return base.Channel.GetRamUsageSummary();
        }
        
        public BRARENEX.Common.Provisioning.Dtos.ServerInfo.SystemSummaryPDto GetProcessorUsageSummary() {
            return base.Channel.GetProcessorUsageSummary();
        }
        
        public BRARENEX.Common.Provisioning.Dtos.ServerInfo.SystemPDto GetServerSummary() {
            return base.Channel.GetServerSummary();
        }
        
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto RestartServer() {
            // Blocks until the reply arrives or the binding's send timeout runs out, in which case
            // a TimeoutException is thrown instead of a status being returned.
            return base.Channel.RestartServer();
        }
        
        public BRARENEX.Common.Provisioning.Dtos.ServerInfo.SystemMoniterPDto GetLastUpdateDateTime() {
            return base.Channel.GetLastUpdateDateTime();
        }
    }
}
