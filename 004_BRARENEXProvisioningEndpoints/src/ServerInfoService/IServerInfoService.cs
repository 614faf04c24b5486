/*
 * Declares the request-reply operations a WCF caller uses against the server-information agent:
 * reading server details and usage summaries, listing system services and changing their state,
 * looking up an application pool's process, and triggering analysis, a date setting and a server
 * restart. ServerInfoServiceClient implements each member by forwarding it to its channel, so this
 * interface alone fixes what goes on the wire. No operation is one-way, so every call waits for a
 * reply or for the binding's timeout.
 */
namespace BRARENEX.Provisioning.Endpoints.ServerInfoService {
    
    /// <summary>The server-information agent's service contract, rebuilt from IServerInfoEndpoint: one operation per endpoint member.</summary>
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="ServerInfoService.IServerInfoService")]
    public interface IServerInfoService {
        
        /// <summary>
        /// The agent's dispatcher matches each incoming message on its exact Action string, so
        /// changing an Action here but not on the service makes that call fail with an
        /// action-not-supported fault. The ServerInfoPDto argument is serialized, so the reply is a
        /// new object and the argument itself is left unchanged.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServerInfoService/GetServerInfo", ReplyAction="http://tempuri.org/IServerInfoService/GetServerInfoResponse")]
        BRARENEX.Common.Provisioning.Dtos.ServerInfo.ServerInfoPDto GetServerInfo(BRARENEX.Common.Provisioning.Dtos.ServerInfo.ServerInfoPDto serverInfo);
        
        /// <summary>
        /// Takes no input and returns every service in one SystemServicesPDto, so the reply grows
        /// with the number of services and must fit the binding's maximum received message size.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServerInfoService/GetAllSystemServices", ReplyAction="http://tempuri.org/IServerInfoService/GetAllSystemServicesResponse")]
        BRARENEX.Common.Provisioning.Dtos.ServerInfo.SystemServicesPDto GetAllSystemServices();
        
        /// <summary>
        /// Stop, Start, Pause, Continue, Restart and SetServiceStatus share one shape: a
        /// SystemServicePDto goes out and another comes back, so callers read the outcome from the
        /// returned object.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServerInfoService/StopSystemServices", ReplyAction="http://tempuri.org/IServerInfoService/StopSystemServicesResponse")]
        BRARENEX.Common.Provisioning.Dtos.ServerInfo.SystemServicePDto StopSystemServices(BRARENEX.Common.Provisioning.Dtos.ServerInfo.SystemServicePDto serviceStatusInfo);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServerInfoService/StartSystemServices", ReplyAction="http://tempuri.org/IServerInfoService/StartSystemServicesResponse")]
        BRARENEX.Common.Provisioning.Dtos.ServerInfo.SystemServicePDto StartSystemServices(BRARENEX.Common.Provisioning.Dtos.ServerInfo.SystemServicePDto serviceStatusInfo);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServerInfoService/PauseSystemServices", ReplyAction="http://tempuri.org/IServerInfoService/PauseSystemServicesResponse")]
        BRARENEX.Common.Provisioning.Dtos.ServerInfo.SystemServicePDto PauseSystemServices(BRARENEX.Common.Provisioning.Dtos.ServerInfo.SystemServicePDto serviceStatusInfo);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServerInfoService/ContinueSystemServices", ReplyAction="http://tempuri.org/IServerInfoService/ContinueSystemServicesResponse")]
        BRARENEX.Common.Provisioning.Dtos.ServerInfo.SystemServicePDto ContinueSystemServices(BRARENEX.Common.Provisioning.Dtos.ServerInfo.SystemServicePDto serviceStatusInfo);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServerInfoService/RestartSystemServices", ReplyAction="http://tempuri.org/IServerInfoService/RestartSystemServicesResponse")]
        BRARENEX.Common.Provisioning.Dtos.ServerInfo.SystemServicePDto RestartSystemServices(BRARENEX.Common.Provisioning.Dtos.ServerInfo.SystemServicePDto serviceStatusInfo);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServerInfoService/SetServiceStatus", ReplyAction="http://tempuri.org/IServerInfoService/SetServiceStatusResponse")]
        BRARENEX.Common.Provisioning.Dtos.ServerInfo.SystemServicePDto SetServiceStatus(BRARENEX.Common.Provisioning.Dtos.ServerInfo.SystemServicePDto serviceStatusInfo);
        
        /// <summary>
        /// WCF names the wrapped request element after the parameter, so renaming applicationPool
        /// here alone would make the service read a missing value as null.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServerInfoService/GetAppPoolProcessInfo", ReplyAction="http://tempuri.org/IServerInfoService/GetAppPoolProcessInfoResponse")]
        BRARENEX.Common.Provisioning.Dtos.ServerInfo.ProcessInfoPDto GetAppPoolProcessInfo(string applicationPool);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServerInfoService/GetInstallerPath", ReplyAction="http://tempuri.org/IServerInfoService/GetInstallerPathResponse")]
        string GetInstallerPath();
        
        /// <summary>
        /// The two flags are value types and always reach the service, false included, while a null
        /// backupPath is sent as a nil element.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServerInfoService/RbxAnalyzeWebServer", ReplyAction="http://tempuri.org/IServerInfoService/RbxAnalyzeWebServerResponse")]
        BRARENEX.Common.Provisioning.Dtos.ServerInfo.RbxServerSummaryPDto RbxAnalyzeWebServer(string backupPath, bool webEnabled, bool databaseEnabled);
        
        /// <summary>
        /// The parameter shares the operation's name and must keep it, since that name is the wire
        /// element; the reply is a bare boolean with no detail on why it may be false.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServerInfoService/SetSSUPDate", ReplyAction="http://tempuri.org/IServerInfoService/SetSSUPDateResponse")]
        bool SetSSUPDate(string SetSSUPDate);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServerInfoService/GetRamUsageSummary", ReplyAction="http://tempuri.org/IServerInfoService/GetRamUsageSummaryResponse")]
        BRARENEX.Common.Provisioning.Dtos.ServerInfo.RamSummaryPDto GetRamUsageSummary();
        
        /// <summary>
        /// GetProcessorUsageSummary returns SystemSummaryPDto while GetServerSummary returns
        /// SystemPDto, so the two summary replies are distinct types and not interchangeable.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServerInfoService/GetProcessorUsageSummary", ReplyAction="http://tempuri.org/IServerInfoService/GetProcessorUsageSummaryResponse")]
        BRARENEX.Common.Provisioning.Dtos.ServerInfo.SystemSummaryPDto GetProcessorUsageSummary();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServerInfoService/GetServerSummary", ReplyAction="http://tempuri.org/IServerInfoService/GetServerSummaryResponse")]
        BRARENEX.Common.Provisioning.Dtos.ServerInfo.SystemPDto GetServerSummary();
        
        /// <summary>
        /// A reply that never arrives surfaces as a timeout exception from the channel, not as a
        /// StatusPDto.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServerInfoService/RestartServer", ReplyAction="http://tempuri.org/IServerInfoService/RestartServerResponse")]
        BRARENEX.Common.Provisioning.Dtos.StatusPDto RestartServer();
        
        /// <summary>
        /// Any operation added here needs a matching pass-through in ServerInfoServiceClient, which
        /// must implement every member to compile.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServerInfoService/GetLastUpdateDateTime", ReplyAction="http://tempuri.org/IServerInfoService/GetLastUpdateDateTimeResponse")]
        BRARENEX.Common.Provisioning.Dtos.ServerInfo.SystemMoniterPDto GetLastUpdateDateTime();
    }
}
