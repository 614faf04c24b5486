namespace BRARENEX.Provisioning.Endpoints.DnsServerService {
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="DnsServerService.IDnsServerService")]
    public interface IDnsServerService {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IDnsServerService/CheckConnectivity", ReplyAction="http://tempuri.org/IDnsServerService/CheckConnectivityResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.DnsServer.InputDnsPDto))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.DnsServer.DnsResultPDto))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.DnsServer.SimpleDnsAuthenticationSettings))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.DnsServer.DnsAdvEditorPDto))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.DnsServer.DnsSecServerPDto))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.DnsServer.DnsServerPDto))]
        BRARENEX.Common.Provisioning.Dtos.StatusPDto CheckConnectivity(BRARENEX.Common.Provisioning.Dtos.DnsServer.SimpleDnsAuthenticationSettings input);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IDnsServerService/CheckConnectivity", ReplyAction="http://tempuri.org/IDnsServerService/CheckConnectivityResponse")]
        System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> CheckConnectivityAsync(BRARENEX.Common.Provisioning.Dtos.DnsServer.SimpleDnsAuthenticationSettings input);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IDnsServerService/CreateDnsZone", ReplyAction="http://tempuri.org/IDnsServerService/CreateDnsZoneResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.DnsServer.DnsSecServerPDto))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.DnsServer.InputDnsPDto))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.DnsServer.DnsResultPDto))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.DnsServer.DnsServerPDto))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.DnsServer.DnsAdvEditorPDto))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.DnsServer.SimpleDnsAuthenticationSettings))]
        BRARENEX.Common.Provisioning.Dtos.StatusPDto CreateDnsZone(BRARENEX.Common.Provisioning.Dtos.DnsServer.DnsServerPDto dnsManager);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IDnsServerService/CreateDnsZone", ReplyAction="http://tempuri.org/IDnsServerService/CreateDnsZoneResponse")]
        System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> CreateDnsZoneAsync(BRARENEX.Common.Provisioning.Dtos.DnsServer.DnsServerPDto dnsManager);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IDnsServerService/UpdateDnsZone", ReplyAction="http://tempuri.org/IDnsServerService/UpdateDnsZoneResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.DnsServer.DnsSecServerPDto))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.DnsServer.DnsResultPDto))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.DnsServer.DnsServerPDto))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.DnsServer.DnsAdvEditorPDto))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.DnsServer.InputDnsPDto))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.DnsServer.SimpleDnsAuthenticationSettings))]
        BRARENEX.Common.Provisioning.Dtos.StatusPDto UpdateDnsZone(BRARENEX.Common.Provisioning.Dtos.DnsServer.DnsAdvEditorPDto dnsManager);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IDnsServerService/UpdateDnsZone", ReplyAction="http://tempuri.org/IDnsServerService/UpdateDnsZoneResponse")]
        System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> UpdateDnsZoneAsync(BRARENEX.Common.Provisioning.Dtos.DnsServer.DnsAdvEditorPDto dnsManager);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IDnsServerService/GetDnsZoneStructure", ReplyAction="http://tempuri.org/IDnsServerService/GetDnsZoneStructureResponse")]
        BRARENEX.Common.Provisioning.Dtos.DnsServer.DnsAdvEditorPDto GetDnsZoneStructure(BRARENEX.Common.Provisioning.Dtos.DnsServer.InputDnsPDto input);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IDnsServerService/GetDnsZoneStructure", ReplyAction="http://tempuri.org/IDnsServerService/GetDnsZoneStructureResponse")]
        System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.DnsServer.DnsAdvEditorPDto> GetDnsZoneStructureAsync(BRARENEX.Common.Provisioning.Dtos.DnsServer.InputDnsPDto input);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IDnsServerService/GetDnsZone", ReplyAction="http://tempuri.org/IDnsServerService/GetDnsZoneResponse")]
        BRARENEX.Common.Provisioning.Dtos.DnsServer.DnsResultPDto GetDnsZone(BRARENEX.Common.Provisioning.Dtos.DnsServer.DnsServerPDto dnsManager);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IDnsServerService/GetDnsZone", ReplyAction="http://tempuri.org/IDnsServerService/GetDnsZoneResponse")]
        System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.DnsServer.DnsResultPDto> GetDnsZoneAsync(BRARENEX.Common.Provisioning.Dtos.DnsServer.DnsServerPDto dnsManager);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IDnsServerService/CreateZoneFromText", ReplyAction="http://tempuri.org/IDnsServerService/CreateZoneFromTextResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.DnsServer.DnsSecServerPDto))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.DnsServer.DnsServerPDto))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.DnsServer.InputDnsPDto))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.DnsServer.DnsAdvEditorPDto))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.DnsServer.DnsResultPDto))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.DnsServer.SimpleDnsAuthenticationSettings))]
        BRARENEX.Common.Provisioning.Dtos.StatusPDto CreateZoneFromText(BRARENEX.Common.Provisioning.Dtos.DnsServer.DnsServerPDto dnsManager);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IDnsServerService/CreateZoneFromText", ReplyAction="http://tempuri.org/IDnsServerService/CreateZoneFromTextResponse")]
        System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> CreateZoneFromTextAsync(BRARENEX.Common.Provisioning.Dtos.DnsServer.DnsServerPDto dnsManager);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IDnsServerService/DeleteDnsZone", ReplyAction="http://tempuri.org/IDnsServerService/DeleteDnsZoneResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.DnsServer.DnsSecServerPDto))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.DnsServer.SimpleDnsAuthenticationSettings))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.DnsServer.DnsServerPDto))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.DnsServer.DnsAdvEditorPDto))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.DnsServer.InputDnsPDto))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.DnsServer.DnsResultPDto))]
        BRARENEX.Common.Provisioning.Dtos.StatusPDto DeleteDnsZone(BRARENEX.Common.Provisioning.Dtos.DnsServer.DnsServerPDto dnsManager);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IDnsServerService/DeleteDnsZone", ReplyAction="http://tempuri.org/IDnsServerService/DeleteDnsZoneResponse")]
        System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> DeleteDnsZoneAsync(BRARENEX.Common.Provisioning.Dtos.DnsServer.DnsServerPDto dnsManager);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IDnsServerService/CreateMailEntries", ReplyAction="http://tempuri.org/IDnsServerService/CreateMailEntriesResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.DnsServer.DnsSecServerPDto))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.DnsServer.DnsResultPDto))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.DnsServer.InputDnsPDto))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.DnsServer.DnsServerPDto))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.DnsServer.SimpleDnsAuthenticationSettings))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.DnsServer.DnsAdvEditorPDto))]
        BRARENEX.Common.Provisioning.Dtos.StatusPDto CreateMailEntries(BRARENEX.Common.Provisioning.Dtos.DnsServer.DnsServerPDto dnsManager);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IDnsServerService/CreateMailEntries", ReplyAction="http://tempuri.org/IDnsServerService/CreateMailEntriesResponse")]
        System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> CreateMailEntriesAsync(BRARENEX.Common.Provisioning.Dtos.DnsServer.DnsServerPDto dnsManager);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IDnsServerService/DeleteMailEntries", ReplyAction="http://tempuri.org/IDnsServerService/DeleteMailEntriesResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.DnsServer.DnsServerPDto))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.DnsServer.DnsAdvEditorPDto))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.DnsServer.SimpleDnsAuthenticationSettings))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.DnsServer.InputDnsPDto))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.DnsServer.DnsResultPDto))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.DnsServer.DnsSecServerPDto))]
        BRARENEX.Common.Provisioning.Dtos.StatusPDto DeleteMailEntries(BRARENEX.Common.Provisioning.Dtos.DnsServer.DnsServerPDto dnsManager);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IDnsServerService/DeleteMailEntries", ReplyAction="http://tempuri.org/IDnsServerService/DeleteMailEntriesResponse")]
        System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> DeleteMailEntriesAsync(BRARENEX.Common.Provisioning.Dtos.DnsServer.DnsServerPDto dnsManager);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IDnsServerService/UpdateDnsRecord", ReplyAction="http://tempuri.org/IDnsServerService/UpdateDnsRecordResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.DnsServer.DnsSecServerPDto))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.DnsServer.DnsResultPDto))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.DnsServer.SimpleDnsAuthenticationSettings))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.DnsServer.DnsServerPDto))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.DnsServer.InputDnsPDto))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.DnsServer.DnsAdvEditorPDto))]
        BRARENEX.Common.Provisioning.Dtos.StatusPDto UpdateDnsRecord(BRARENEX.Common.Provisioning.Dtos.DnsServer.DnsServerPDto dnsManager);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IDnsServerService/UpdateDnsRecord", ReplyAction="http://tempuri.org/IDnsServerService/UpdateDnsRecordResponse")]
        System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> UpdateDnsRecordAsync(BRARENEX.Common.Provisioning.Dtos.DnsServer.DnsServerPDto dnsManager);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IDnsServerService/CreateDbEntries", ReplyAction="http://tempuri.org/IDnsServerService/CreateDbEntriesResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.DnsServer.DnsSecServerPDto))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.DnsServer.DnsResultPDto))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.DnsServer.SimpleDnsAuthenticationSettings))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.DnsServer.DnsServerPDto))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.DnsServer.InputDnsPDto))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.DnsServer.DnsAdvEditorPDto))]
        BRARENEX.Common.Provisioning.Dtos.StatusPDto CreateDbEntries(BRARENEX.Common.Provisioning.Dtos.DnsServer.DnsServerPDto dnsManager);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IDnsServerService/CreateDbEntries", ReplyAction="http://tempuri.org/IDnsServerService/CreateDbEntriesResponse")]
        System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> CreateDbEntriesAsync(BRARENEX.Common.Provisioning.Dtos.DnsServer.DnsServerPDto dnsManager);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IDnsServerService/DeleteDbEntries", ReplyAction="http://tempuri.org/IDnsServerService/DeleteDbEntriesResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.DnsServer.DnsServerPDto))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.DnsServer.DnsAdvEditorPDto))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.DnsServer.SimpleDnsAuthenticationSettings))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.DnsServer.DnsResultPDto))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.DnsServer.DnsSecServerPDto))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.DnsServer.InputDnsPDto))]
        BRARENEX.Common.Provisioning.Dtos.StatusPDto DeleteDbEntries(BRARENEX.Common.Provisioning.Dtos.DnsServer.DnsServerPDto dnsManager);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IDnsServerService/DeleteDbEntries", ReplyAction="http://tempuri.org/IDnsServerService/DeleteDbEntriesResponse")]
        System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> DeleteDbEntriesAsync(BRARENEX.Common.Provisioning.Dtos.DnsServer.DnsServerPDto dnsManager);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IDnsServerService/ChangeIp", ReplyAction="http://tempuri.org/IDnsServerService/ChangeIpResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.DnsServer.DnsAdvEditorPDto))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.DnsServer.InputDnsPDto))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.DnsServer.DnsSecServerPDto))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.DnsServer.DnsResultPDto))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.DnsServer.DnsServerPDto))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.DnsServer.SimpleDnsAuthenticationSettings))]
        BRARENEX.Common.Provisioning.Dtos.StatusPDto ChangeIp(BRARENEX.Common.Provisioning.Dtos.DnsServer.DnsServerPDto dnsManager);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IDnsServerService/ChangeIp", ReplyAction="http://tempuri.org/IDnsServerService/ChangeIpResponse")]
        System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> ChangeIpAsync(BRARENEX.Common.Provisioning.Dtos.DnsServer.DnsServerPDto dnsManager);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IDnsServerService/RestartServer", ReplyAction="http://tempuri.org/IDnsServerService/RestartServerResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.DnsServer.DnsAdvEditorPDto))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.DnsServer.DnsServerPDto))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.DnsServer.SimpleDnsAuthenticationSettings))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.DnsServer.DnsResultPDto))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.DnsServer.DnsSecServerPDto))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.DnsServer.InputDnsPDto))]
        BRARENEX.Common.Provisioning.Dtos.StatusPDto RestartServer(string dnsServerType);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IDnsServerService/RestartServer", ReplyAction="http://tempuri.org/IDnsServerService/RestartServerResponse")]
        System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> RestartServerAsync(string dnsServerType);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IDnsServerService/ReloadZone", ReplyAction="http://tempuri.org/IDnsServerService/ReloadZoneResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.DnsServer.DnsAdvEditorPDto))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.DnsServer.InputDnsPDto))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.DnsServer.DnsSecServerPDto))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.DnsServer.DnsServerPDto))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.DnsServer.DnsResultPDto))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.DnsServer.SimpleDnsAuthenticationSettings))]
        BRARENEX.Common.Provisioning.Dtos.StatusPDto ReloadZone(BRARENEX.Common.Provisioning.Dtos.DnsServer.DnsServerPDto dnsManager);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IDnsServerService/ReloadZone", ReplyAction="http://tempuri.org/IDnsServerService/ReloadZoneResponse")]
        System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> ReloadZoneAsync(BRARENEX.Common.Provisioning.Dtos.DnsServer.DnsServerPDto dnsManager);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IDnsServerService/DnsZoneExists", ReplyAction="http://tempuri.org/IDnsServerService/DnsZoneExistsResponse")]
        BRARENEX.Common.Provisioning.Dtos.DnsServer.DnsResultPDto DnsZoneExists(BRARENEX.Common.Provisioning.Dtos.DnsServer.DnsServerPDto dnsManager);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IDnsServerService/DnsZoneExists", ReplyAction="http://tempuri.org/IDnsServerService/DnsZoneExistsResponse")]
        System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.DnsServer.DnsResultPDto> DnsZoneExistsAsync(BRARENEX.Common.Provisioning.Dtos.DnsServer.DnsServerPDto dnsManager);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IDnsServerService/DnsRecordExists", ReplyAction="http://tempuri.org/IDnsServerService/DnsRecordExistsResponse")]
        BRARENEX.Common.Provisioning.Dtos.DnsServer.DnsResultPDto DnsRecordExists(BRARENEX.Common.Provisioning.Dtos.DnsServer.DnsServerPDto dnsManager);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IDnsServerService/DnsRecordExists", ReplyAction="http://tempuri.org/IDnsServerService/DnsRecordExistsResponse")]
        System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.DnsServer.DnsResultPDto> DnsRecordExistsAsync(BRARENEX.Common.Provisioning.Dtos.DnsServer.DnsServerPDto dnsManager);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IDnsServerService/CreateGeneralRecord", ReplyAction="http://tempuri.org/IDnsServerService/CreateGeneralRecordResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.DnsServer.DnsResultPDto))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.DnsServer.DnsAdvEditorPDto))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.DnsServer.SimpleDnsAuthenticationSettings))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.DnsServer.DnsServerPDto))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.DnsServer.InputDnsPDto))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.DnsServer.DnsSecServerPDto))]
        BRARENEX.Common.Provisioning.Dtos.StatusPDto CreateGeneralRecord(BRARENEX.Common.Provisioning.Dtos.DnsServer.DnsServerPDto dnsManager);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IDnsServerService/CreateGeneralRecord", ReplyAction="http://tempuri.org/IDnsServerService/CreateGeneralRecordResponse")]
        System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> CreateGeneralRecordAsync(BRARENEX.Common.Provisioning.Dtos.DnsServer.DnsServerPDto dnsManager);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IDnsServerService/CreateSecondaryZone", ReplyAction="http://tempuri.org/IDnsServerService/CreateSecondaryZoneResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.DnsServer.DnsAdvEditorPDto))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.DnsServer.SimpleDnsAuthenticationSettings))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.DnsServer.DnsServerPDto))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.DnsServer.DnsResultPDto))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.DnsServer.InputDnsPDto))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.DnsServer.DnsSecServerPDto))]
        BRARENEX.Common.Provisioning.Dtos.StatusPDto CreateSecondaryZone(BRARENEX.Common.Provisioning.Dtos.DnsServer.DnsServerPDto dnsManager);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IDnsServerService/CreateSecondaryZone", ReplyAction="http://tempuri.org/IDnsServerService/CreateSecondaryZoneResponse")]
        System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> CreateSecondaryZoneAsync(BRARENEX.Common.Provisioning.Dtos.DnsServer.DnsServerPDto dnsManager);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IDnsServerService/DeleteSecondaryZone", ReplyAction="http://tempuri.org/IDnsServerService/DeleteSecondaryZoneResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.DnsServer.InputDnsPDto))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.DnsServer.DnsSecServerPDto))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.DnsServer.DnsServerPDto))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.DnsServer.DnsAdvEditorPDto))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.DnsServer.SimpleDnsAuthenticationSettings))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.DnsServer.DnsResultPDto))]
        BRARENEX.Common.Provisioning.Dtos.StatusPDto DeleteSecondaryZone(BRARENEX.Common.Provisioning.Dtos.DnsServer.DnsServerPDto dnsManager);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IDnsServerService/DeleteSecondaryZone", ReplyAction="http://tempuri.org/IDnsServerService/DeleteSecondaryZoneResponse")]
        System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> DeleteSecondaryZoneAsync(BRARENEX.Common.Provisioning.Dtos.DnsServer.DnsServerPDto dnsManager);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IDnsServerService/SignDnsZone", ReplyAction="http://tempuri.org/IDnsServerService/SignDnsZoneResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.DnsServer.DnsServerPDto))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.DnsServer.DnsSecServerPDto))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.DnsServer.InputDnsPDto))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.DnsServer.DnsAdvEditorPDto))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.DnsServer.DnsResultPDto))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.DnsServer.SimpleDnsAuthenticationSettings))]
        BRARENEX.Common.Provisioning.Dtos.StatusPDto SignDnsZone(BRARENEX.Common.Provisioning.Dtos.DnsServer.DnsSecServerPDto dnsManager);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IDnsServerService/SignDnsZone", ReplyAction="http://tempuri.org/IDnsServerService/SignDnsZoneResponse")]
        System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> SignDnsZoneAsync(BRARENEX.Common.Provisioning.Dtos.DnsServer.DnsSecServerPDto dnsManager);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IDnsServerService/UnSignDnsZone", ReplyAction="http://tempuri.org/IDnsServerService/UnSignDnsZoneResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.DnsServer.InputDnsPDto))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.DnsServer.DnsSecServerPDto))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.DnsServer.DnsAdvEditorPDto))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.DnsServer.DnsResultPDto))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.DnsServer.SimpleDnsAuthenticationSettings))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.DnsServer.DnsServerPDto))]
        BRARENEX.Common.Provisioning.Dtos.StatusPDto UnSignDnsZone(BRARENEX.Common.Provisioning.Dtos.DnsServer.DnsSecServerPDto dnsManager);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IDnsServerService/UnSignDnsZone", ReplyAction="http://tempuri.org/IDnsServerService/UnSignDnsZoneResponse")]
        System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> UnSignDnsZoneAsync(BRARENEX.Common.Provisioning.Dtos.DnsServer.DnsSecServerPDto dnsManager);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IDnsServerService/GetDnsSecDSKey", ReplyAction="http://tempuri.org/IDnsServerService/GetDnsSecDSKeyResponse")]
        BRARENEX.Common.Provisioning.Dtos.DnsServer.DnsResultPDto GetDnsSecDSKey(BRARENEX.Common.Provisioning.Dtos.DnsServer.DnsSecServerPDto dnsManager);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IDnsServerService/GetDnsSecDSKey", ReplyAction="http://tempuri.org/IDnsServerService/GetDnsSecDSKeyResponse")]
        System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.DnsServer.DnsResultPDto> GetDnsSecDSKeyAsync(BRARENEX.Common.Provisioning.Dtos.DnsServer.DnsSecServerPDto dnsManager);
    }
}
