namespace BRARENEX.Provisioning.Endpoints.DnsServerService {
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class DnsServerServiceClient : System.ServiceModel.ClientBase<IDnsServerService>, IDnsServerService {
        
        public DnsServerServiceClient() {
        }
        
        public DnsServerServiceClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public DnsServerServiceClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public DnsServerServiceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public DnsServerServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto CheckConnectivity(BRARENEX.Common.Provisioning.Dtos.DnsServer.SimpleDnsAuthenticationSettings input) {
            return null;
        }
        
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> CheckConnectivityAsync(BRARENEX.Common.Provisioning.Dtos.DnsServer.SimpleDnsAuthenticationSettings input) {
            return null;
        }
        
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto CreateDnsZone(BRARENEX.Common.Provisioning.Dtos.DnsServer.DnsServerPDto dnsManager) {
            return null;
        }
        
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> CreateDnsZoneAsync(BRARENEX.Common.Provisioning.Dtos.DnsServer.DnsServerPDto dnsManager) {
            return null;
        }
        
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto UpdateDnsZone(BRARENEX.Common.Provisioning.Dtos.DnsServer.DnsAdvEditorPDto dnsManager) {
            return null;
        }
        
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> UpdateDnsZoneAsync(BRARENEX.Common.Provisioning.Dtos.DnsServer.DnsAdvEditorPDto dnsManager) {
            return null;
        }
        
        public BRARENEX.Common.Provisioning.Dtos.DnsServer.DnsAdvEditorPDto GetDnsZoneStructure(BRARENEX.Common.Provisioning.Dtos.DnsServer.InputDnsPDto input) {
            return null;
        }
        
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.DnsServer.DnsAdvEditorPDto> GetDnsZoneStructureAsync(BRARENEX.Common.Provisioning.Dtos.DnsServer.InputDnsPDto input) {
            return null;
        }
        
        public BRARENEX.Common.Provisioning.Dtos.DnsServer.DnsResultPDto GetDnsZone(BRARENEX.Common.Provisioning.Dtos.DnsServer.DnsServerPDto dnsManager) {
            return null;
        }
        
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.DnsServer.DnsResultPDto> GetDnsZoneAsync(BRARENEX.Common.Provisioning.Dtos.DnsServer.DnsServerPDto dnsManager) {
            return null;
        }
        
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto CreateZoneFromText(BRARENEX.Common.Provisioning.Dtos.DnsServer.DnsServerPDto dnsManager) {
            return null;
        }
        
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> CreateZoneFromTextAsync(BRARENEX.Common.Provisioning.Dtos.DnsServer.DnsServerPDto dnsManager) {
            return null;
        }
        
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto DeleteDnsZone(BRARENEX.Common.Provisioning.Dtos.DnsServer.DnsServerPDto dnsManager) {
            return null;
        }
        
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> DeleteDnsZoneAsync(BRARENEX.Common.Provisioning.Dtos.DnsServer.DnsServerPDto dnsManager) {
            return null;
        }
        
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto CreateMailEntries(BRARENEX.Common.Provisioning.Dtos.DnsServer.DnsServerPDto dnsManager) {
            return null;
        }
        
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> CreateMailEntriesAsync(BRARENEX.Common.Provisioning.Dtos.DnsServer.DnsServerPDto dnsManager) {
            return null;
        }
        
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto DeleteMailEntries(BRARENEX.Common.Provisioning.Dtos.DnsServer.DnsServerPDto dnsManager) {
            return null;
        }
        
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> DeleteMailEntriesAsync(BRARENEX.Common.Provisioning.Dtos.DnsServer.DnsServerPDto dnsManager) {
            return null;
        }
        
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto UpdateDnsRecord(BRARENEX.Common.Provisioning.Dtos.DnsServer.DnsServerPDto dnsManager) {
            return null;
        }
        
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> UpdateDnsRecordAsync(BRARENEX.Common.Provisioning.Dtos.DnsServer.DnsServerPDto dnsManager) {
            return null;
        }
        
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto CreateDbEntries(BRARENEX.Common.Provisioning.Dtos.DnsServer.DnsServerPDto dnsManager) {
            return null;
        }
        
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> CreateDbEntriesAsync(BRARENEX.Common.Provisioning.Dtos.DnsServer.DnsServerPDto dnsManager) {
            return null;
        }
        
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto DeleteDbEntries(BRARENEX.Common.Provisioning.Dtos.DnsServer.DnsServerPDto dnsManager) {
            return null;
        }
        
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> DeleteDbEntriesAsync(BRARENEX.Common.Provisioning.Dtos.DnsServer.DnsServerPDto dnsManager) {
            return null;
        }
        
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto ChangeIp(BRARENEX.Common.Provisioning.Dtos.DnsServer.DnsServerPDto dnsManager) {
            return null;
        }
        
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> ChangeIpAsync(BRARENEX.Common.Provisioning.Dtos.DnsServer.DnsServerPDto dnsManager) {
            return null;
        }
        
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto RestartServer(string dnsServerType) {
            return null;
        }
        
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> RestartServerAsync(string dnsServerType) {
            return null;
        }
        
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto ReloadZone(BRARENEX.Common.Provisioning.Dtos.DnsServer.DnsServerPDto dnsManager) {
            return null;
        }
        
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> ReloadZoneAsync(BRARENEX.Common.Provisioning.Dtos.DnsServer.DnsServerPDto dnsManager) {
            return null;
        }
        
        public BRARENEX.Common.Provisioning.Dtos.DnsServer.DnsResultPDto DnsZoneExists(BRARENEX.Common.Provisioning.Dtos.DnsServer.DnsServerPDto dnsManager) {
            return null;
        }
        
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.DnsServer.DnsResultPDto> DnsZoneExistsAsync(BRARENEX.Common.Provisioning.Dtos.DnsServer.DnsServerPDto dnsManager) {
            return null;
        }
        
        public BRARENEX.Common.Provisioning.Dtos.DnsServer.DnsResultPDto DnsRecordExists(BRARENEX.Common.Provisioning.Dtos.DnsServer.DnsServerPDto dnsManager) {
            return null;
        }
        
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.DnsServer.DnsResultPDto> DnsRecordExistsAsync(BRARENEX.Common.Provisioning.Dtos.DnsServer.DnsServerPDto dnsManager) {
            return null;
        }
        
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto CreateGeneralRecord(BRARENEX.Common.Provisioning.Dtos.DnsServer.DnsServerPDto dnsManager) {
            return null;
        }
        
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> CreateGeneralRecordAsync(BRARENEX.Common.Provisioning.Dtos.DnsServer.DnsServerPDto dnsManager) {
            return null;
        }
        
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto CreateSecondaryZone(BRARENEX.Common.Provisioning.Dtos.DnsServer.DnsServerPDto dnsManager) {
            return null;
        }
        
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> CreateSecondaryZoneAsync(BRARENEX.Common.Provisioning.Dtos.DnsServer.DnsServerPDto dnsManager) {
            return null;
        }
        
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto DeleteSecondaryZone(BRARENEX.Common.Provisioning.Dtos.DnsServer.DnsServerPDto dnsManager) {
            return null;
        }
        
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> DeleteSecondaryZoneAsync(BRARENEX.Common.Provisioning.Dtos.DnsServer.DnsServerPDto dnsManager) {
            return null;
        }
        
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto SignDnsZone(BRARENEX.Common.Provisioning.Dtos.DnsServer.DnsSecServerPDto dnsManager) {
            return null;
        }
        
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> SignDnsZoneAsync(BRARENEX.Common.Provisioning.Dtos.DnsServer.DnsSecServerPDto dnsManager) {
            return null;
        }
        
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto UnSignDnsZone(BRARENEX.Common.Provisioning.Dtos.DnsServer.DnsSecServerPDto dnsManager) {
            return null;
        }
        
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> UnSignDnsZoneAsync(BRARENEX.Common.Provisioning.Dtos.DnsServer.DnsSecServerPDto dnsManager) {
            return null;
        }
        
        public BRARENEX.Common.Provisioning.Dtos.DnsServer.DnsResultPDto GetDnsSecDSKey(BRARENEX.Common.Provisioning.Dtos.DnsServer.DnsSecServerPDto dnsManager) {
            return null;
        }
        
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.DnsServer.DnsResultPDto> GetDnsSecDSKeyAsync(BRARENEX.Common.Provisioning.Dtos.DnsServer.DnsSecServerPDto dnsManager) {
            return null;
        }
    }
}
