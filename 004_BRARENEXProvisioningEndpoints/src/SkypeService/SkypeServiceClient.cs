namespace BRARENEX.Provisioning.Endpoints.SkypeService {
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class SkypeServiceClient : System.ServiceModel.ClientBase<BRARENEX.Provisioning.Endpoints.SkypeService.ISkypeService>, BRARENEX.Provisioning.Endpoints.SkypeService.ISkypeService {
        
        public SkypeServiceClient() {
        }
        
        public SkypeServiceClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public SkypeServiceClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public SkypeServiceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public SkypeServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto AddLocationPolicy(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeServerSettingsPDto skypeSettingsPDto, BRARENEX.Common.Provisioning.Dtos.Skype.LocationPolicyPDto inputPDto) {
            return base.Channel.AddLocationPolicy(skypeSettingsPDto, inputPDto);
        }
        
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> AddLocationPolicyAsync(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeServerSettingsPDto skypeSettingsPDto, BRARENEX.Common.Provisioning.Dtos.Skype.LocationPolicyPDto inputPDto) {
            return base.Channel.AddLocationPolicyAsync(skypeSettingsPDto, inputPDto);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto UpdateLocationPolicy(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeServerSettingsPDto skypeSettingsPDto, BRARENEX.Common.Provisioning.Dtos.Skype.LocationPolicyPDto inputPDto) {
            return base.Channel.UpdateLocationPolicy(skypeSettingsPDto, inputPDto);
        }
        
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> UpdateLocationPolicyAsync(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeServerSettingsPDto skypeSettingsPDto, BRARENEX.Common.Provisioning.Dtos.Skype.LocationPolicyPDto inputPDto) {
            return base.Channel.UpdateLocationPolicyAsync(skypeSettingsPDto, inputPDto);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto RemoveLocationPolicy(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeServerSettingsPDto skypeSettingsPDto, string name) {
            return base.Channel.RemoveLocationPolicy(skypeSettingsPDto, name);
        }
        
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> RemoveLocationPolicyAsync(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeServerSettingsPDto skypeSettingsPDto, string name) {
            return base.Channel.RemoveLocationPolicyAsync(skypeSettingsPDto, name);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.Skype.ExternalAccessPolicyListPDto GetAllExternalAccessPolicies(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeServerSettingsPDto skypeSettingsPDto) {
            return base.Channel.GetAllExternalAccessPolicies(skypeSettingsPDto);
        }
        
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.Skype.ExternalAccessPolicyListPDto> GetAllExternalAccessPoliciesAsync(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeServerSettingsPDto skypeSettingsPDto) {
            return base.Channel.GetAllExternalAccessPoliciesAsync(skypeSettingsPDto);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto AddExternalAccessPolicy(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeServerSettingsPDto skypeSettingsPDto, BRARENEX.Common.Provisioning.Dtos.Skype.ExternalAccessPolicyPDto inputPDto) {
            return base.Channel.AddExternalAccessPolicy(skypeSettingsPDto, inputPDto);
        }
        
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> AddExternalAccessPolicyAsync(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeServerSettingsPDto skypeSettingsPDto, BRARENEX.Common.Provisioning.Dtos.Skype.ExternalAccessPolicyPDto inputPDto) {
            return base.Channel.AddExternalAccessPolicyAsync(skypeSettingsPDto, inputPDto);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto UpdateExternalAccessPolicy(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeServerSettingsPDto skypeSettingsPDto, BRARENEX.Common.Provisioning.Dtos.Skype.ExternalAccessPolicyPDto inputPDto) {
            return base.Channel.UpdateExternalAccessPolicy(skypeSettingsPDto, inputPDto);
        }
        
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> UpdateExternalAccessPolicyAsync(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeServerSettingsPDto skypeSettingsPDto, BRARENEX.Common.Provisioning.Dtos.Skype.ExternalAccessPolicyPDto inputPDto) {
            return base.Channel.UpdateExternalAccessPolicyAsync(skypeSettingsPDto, inputPDto);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto RemoveExternalAccessPolicy(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeServerSettingsPDto skypeSettingsPDto, string name) {
            return base.Channel.RemoveExternalAccessPolicy(skypeSettingsPDto, name);
        }
        
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> RemoveExternalAccessPolicyAsync(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeServerSettingsPDto skypeSettingsPDto, string name) {
            return base.Channel.RemoveExternalAccessPolicyAsync(skypeSettingsPDto, name);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.Skype.VoicePolicyListPDto GetAllVoicePolicies(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeServerSettingsPDto skypeSettingsPDto) {
            return base.Channel.GetAllVoicePolicies(skypeSettingsPDto);
        }
        
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.Skype.VoicePolicyListPDto> GetAllVoicePoliciesAsync(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeServerSettingsPDto skypeSettingsPDto) {
            return base.Channel.GetAllVoicePoliciesAsync(skypeSettingsPDto);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto AddVoicePolicy(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeServerSettingsPDto skypeSettingsPDto, BRARENEX.Common.Provisioning.Dtos.Skype.VoicePolicyPDto inputPDto) {
            return base.Channel.AddVoicePolicy(skypeSettingsPDto, inputPDto);
        }
        
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> AddVoicePolicyAsync(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeServerSettingsPDto skypeSettingsPDto, BRARENEX.Common.Provisioning.Dtos.Skype.VoicePolicyPDto inputPDto) {
            return base.Channel.AddVoicePolicyAsync(skypeSettingsPDto, inputPDto);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto UpdateVoicePolicy(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeServerSettingsPDto skypeSettingsPDto, BRARENEX.Common.Provisioning.Dtos.Skype.VoicePolicyPDto inputPDto) {
            return base.Channel.UpdateVoicePolicy(skypeSettingsPDto, inputPDto);
        }
        
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> UpdateVoicePolicyAsync(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeServerSettingsPDto skypeSettingsPDto, BRARENEX.Common.Provisioning.Dtos.Skype.VoicePolicyPDto inputPDto) {
            return base.Channel.UpdateVoicePolicyAsync(skypeSettingsPDto, inputPDto);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto RemoveVoicePolicy(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeServerSettingsPDto skypeSettingsPDto, string name) {
            return base.Channel.RemoveVoicePolicy(skypeSettingsPDto, name);
        }
        
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> RemoveVoicePolicyAsync(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeServerSettingsPDto skypeSettingsPDto, string name) {
            return base.Channel.RemoveVoicePolicyAsync(skypeSettingsPDto, name);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.Skype.SkypeRegistrarPoolSitePDto GetRegistrarPoolSite(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeServerSettingsPDto skypeSettingsPDto, string poolName) {
            return base.Channel.GetRegistrarPoolSite(skypeSettingsPDto, poolName);
        }
        
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.Skype.SkypeRegistrarPoolSitePDto> GetRegistrarPoolSiteAsync(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeServerSettingsPDto skypeSettingsPDto, string poolName) {
            return base.Channel.GetRegistrarPoolSiteAsync(skypeSettingsPDto, poolName);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto UpdateWorkflowWelcomeMessageSettings(BRARENEX.Common.Provisioning.Dtos.Skype.WelcomeMessageSettingsPDto workflow) {
            return base.Channel.UpdateWorkflowWelcomeMessageSettings(workflow);
        }
        
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> UpdateWorkflowWelcomeMessageSettingsAsync(BRARENEX.Common.Provisioning.Dtos.Skype.WelcomeMessageSettingsPDto workflow) {
            return base.Channel.UpdateWorkflowWelcomeMessageSettingsAsync(workflow);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.Skype.WelcomeMessageSettingsPDto GetWorkflowWelcomeMessageSettings(BRARENEX.Common.Provisioning.Dtos.Skype.WelcomeMessageSettingsPDto workflow) {
            return base.Channel.GetWorkflowWelcomeMessageSettings(workflow);
        }
        
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.Skype.WelcomeMessageSettingsPDto> GetWorkflowWelcomeMessageSettingsAsync(BRARENEX.Common.Provisioning.Dtos.Skype.WelcomeMessageSettingsPDto workflow) {
            return base.Channel.GetWorkflowWelcomeMessageSettingsAsync(workflow);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto CheckConnectivity(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeServerSettingsPDto skypeSettingsPDto) {
            return base.Channel.CheckConnectivity(skypeSettingsPDto);
        }
        
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> CheckConnectivityAsync(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeServerSettingsPDto skypeSettingsPDto) {
            return base.Channel.CheckConnectivityAsync(skypeSettingsPDto);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.Skype.SkypeRegistrarPoolListPDto GetRegistrarPools(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeServerSettingsPDto skypeSettingsPDto) {
            return base.Channel.GetRegistrarPools(skypeSettingsPDto);
        }
        
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.Skype.SkypeRegistrarPoolListPDto> GetRegistrarPoolsAsync(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeServerSettingsPDto skypeSettingsPDto) {
            return base.Channel.GetRegistrarPoolsAsync(skypeSettingsPDto);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto AddFederatedSipDomain(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeFederatedDomainPDto domain) {
            return base.Channel.AddFederatedSipDomain(domain);
        }
        
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> AddFederatedSipDomainAsync(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeFederatedDomainPDto domain) {
            return base.Channel.AddFederatedSipDomainAsync(domain);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto DeleteFederatedSipDomain(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeFederatedDomainPDto domain) {
            return base.Channel.DeleteFederatedSipDomain(domain);
        }
        
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> DeleteFederatedSipDomainAsync(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeFederatedDomainPDto domain) {
            return base.Channel.DeleteFederatedSipDomainAsync(domain);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.Skype.SkypeFederatedDomainListPDto GetFederatedSipDomains(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeServerSettingsPDto skypeSettingsPDto) {
            return base.Channel.GetFederatedSipDomains(skypeSettingsPDto);
        }
        
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.Skype.SkypeFederatedDomainListPDto> GetFederatedSipDomainsAsync(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeServerSettingsPDto skypeSettingsPDto) {
            return base.Channel.GetFederatedSipDomainsAsync(skypeSettingsPDto);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto AddSipDomain(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeSipDomainPDto domain) {
            return base.Channel.AddSipDomain(domain);
        }
        
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> AddSipDomainAsync(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeSipDomainPDto domain) {
            return base.Channel.AddSipDomainAsync(domain);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto AddSimpleUrl(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeSipDomainPDto domain) {
            return base.Channel.AddSimpleUrl(domain);
        }
        
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> AddSimpleUrlAsync(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeSipDomainPDto domain) {
            return base.Channel.AddSimpleUrlAsync(domain);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto RemoveSimpleUrl(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeSipDomainPDto domain) {
            return base.Channel.RemoveSimpleUrl(domain);
        }
        
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> RemoveSimpleUrlAsync(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeSipDomainPDto domain) {
            return base.Channel.RemoveSimpleUrlAsync(domain);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto DeleteSipDomain(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeSipDomainPDto domain) {
            return base.Channel.DeleteSipDomain(domain);
        }
        
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> DeleteSipDomainAsync(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeSipDomainPDto domain) {
            return base.Channel.DeleteSipDomainAsync(domain);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.Skype.SkypeUserPoliciesListPDto GetSkypeUserPolicies(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeServerSettingsPDto skypeSettingsPDto) {
            return base.Channel.GetSkypeUserPolicies(skypeSettingsPDto);
        }
        
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.Skype.SkypeUserPoliciesListPDto> GetSkypeUserPoliciesAsync(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeServerSettingsPDto skypeSettingsPDto) {
            return base.Channel.GetSkypeUserPoliciesAsync(skypeSettingsPDto);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto AddSkypeUser(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeUserAdvancedSettingsPDto user) {
            return base.Channel.AddSkypeUser(user);
        }
        
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> AddSkypeUserAsync(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeUserAdvancedSettingsPDto user) {
            return base.Channel.AddSkypeUserAsync(user);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto UpdateSkypeUserAdvancedSettings(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeUserAdvancedSettingsPDto user) {
            return base.Channel.UpdateSkypeUserAdvancedSettings(user);
        }
        
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> UpdateSkypeUserAdvancedSettingsAsync(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeUserAdvancedSettingsPDto user) {
            return base.Channel.UpdateSkypeUserAdvancedSettingsAsync(user);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto DeleteSkypeUser(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeUserPDto user) {
            return base.Channel.DeleteSkypeUser(user);
        }
        
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> DeleteSkypeUserAsync(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeUserPDto user) {
            return base.Channel.DeleteSkypeUserAsync(user);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto UpdateSkypeUserForwardingSettings(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeUserForwardingSettingsPDto user) {
            return base.Channel.UpdateSkypeUserForwardingSettings(user);
        }
        
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> UpdateSkypeUserForwardingSettingsAsync(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeUserForwardingSettingsPDto user) {
            return base.Channel.UpdateSkypeUserForwardingSettingsAsync(user);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto UpdateSkypeUserStatus(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeUserStatusPDto user) {
            return base.Channel.UpdateSkypeUserStatus(user);
        }
        
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> UpdateSkypeUserStatusAsync(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeUserStatusPDto user) {
            return base.Channel.UpdateSkypeUserStatusAsync(user);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto UpdateSkypeUserPin(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeUserPinSettingPDto userPinSetting) {
            return base.Channel.UpdateSkypeUserPin(userPinSetting);
        }
        
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> UpdateSkypeUserPinAsync(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeUserPinSettingPDto userPinSetting) {
            return base.Channel.UpdateSkypeUserPinAsync(userPinSetting);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.Skype.SkypeUserPinSettingPDto GetSkypeUserPinSettings(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeServerSettingsPDto serverSettingsPDto, string user) {
            return base.Channel.GetSkypeUserPinSettings(serverSettingsPDto, user);
        }
        
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.Skype.SkypeUserPinSettingPDto> GetSkypeUserPinSettingsAsync(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeServerSettingsPDto serverSettingsPDto, string user) {
            return base.Channel.GetSkypeUserPinSettingsAsync(serverSettingsPDto, user);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.Skype.SkypeUserAdvancedSettingsPDto GetSkypeUserAdvancedSettings(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeUserPDto user) {
            return base.Channel.GetSkypeUserAdvancedSettings(user);
        }
        
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.Skype.SkypeUserAdvancedSettingsPDto> GetSkypeUserAdvancedSettingsAsync(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeUserPDto user) {
            return base.Channel.GetSkypeUserAdvancedSettingsAsync(user);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.Skype.SkypeUserForwardingSettingsPDto GetSkypeUserForwardingSettings(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeUserPDto user) {
            return base.Channel.GetSkypeUserForwardingSettings(user);
        }
        
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.Skype.SkypeUserForwardingSettingsPDto> GetSkypeUserForwardingSettingsAsync(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeUserPDto user) {
            return base.Channel.GetSkypeUserForwardingSettingsAsync(user);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.Skype.SkypeUserForwardingSettingsPDto AddSkypeUserDelegate(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeUserDelegatePDto delegateMember) {
            return base.Channel.AddSkypeUserDelegate(delegateMember);
        }
        
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.Skype.SkypeUserForwardingSettingsPDto> AddSkypeUserDelegateAsync(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeUserDelegatePDto delegateMember) {
            return base.Channel.AddSkypeUserDelegateAsync(delegateMember);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.Skype.SkypeUserForwardingSettingsPDto RemoveSkypeUserDelegate(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeUserDelegatePDto delegateMember) {
            return base.Channel.RemoveSkypeUserDelegate(delegateMember);
        }
        
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.Skype.SkypeUserForwardingSettingsPDto> RemoveSkypeUserDelegateAsync(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeUserDelegatePDto delegateMember) {
            return base.Channel.RemoveSkypeUserDelegateAsync(delegateMember);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.Skype.SkypeUserForwardingSettingsPDto AddSkypeUserTeamMember(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeUserTeamPDto teamMember) {
            return base.Channel.AddSkypeUserTeamMember(teamMember);
        }
        
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.Skype.SkypeUserForwardingSettingsPDto> AddSkypeUserTeamMemberAsync(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeUserTeamPDto teamMember) {
            return base.Channel.AddSkypeUserTeamMemberAsync(teamMember);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.Skype.SkypeUserForwardingSettingsPDto RemoveSkypeUserTeamMember(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeUserTeamPDto teamMember) {
            return base.Channel.RemoveSkypeUserTeamMember(teamMember);
        }
        
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.Skype.SkypeUserForwardingSettingsPDto> RemoveSkypeUserTeamMemberAsync(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeUserTeamPDto teamMember) {
            return base.Channel.RemoveSkypeUserTeamMemberAsync(teamMember);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.Skype.SkypeBulkUsersListPDto GetBulkUserCreationFeasibility(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeBulkUsersListPDto bulkUsers) {
            return base.Channel.GetBulkUserCreationFeasibility(bulkUsers);
        }
        
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.Skype.SkypeBulkUsersListPDto> GetBulkUserCreationFeasibilityAsync(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeBulkUsersListPDto bulkUsers) {
            return base.Channel.GetBulkUserCreationFeasibilityAsync(bulkUsers);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.Skype.SkypeBulkUsersListPDto CreateBulkUsers(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeBulkUsersListPDto bulkUsers) {
            return base.Channel.CreateBulkUsers(bulkUsers);
        }
        
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.Skype.SkypeBulkUsersListPDto> CreateBulkUsersAsync(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeBulkUsersListPDto bulkUsers) {
            return base.Channel.CreateBulkUsersAsync(bulkUsers);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto AddResponseGroup(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeResponseGroupPDto group) {
            return base.Channel.AddResponseGroup(group);
        }
        
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> AddResponseGroupAsync(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeResponseGroupPDto group) {
            return base.Channel.AddResponseGroupAsync(group);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto DeleteResponseGroup(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeResponseGroupPDto group) {
            return base.Channel.DeleteResponseGroup(group);
        }
        
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> DeleteResponseGroupAsync(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeResponseGroupPDto group) {
            return base.Channel.DeleteResponseGroupAsync(group);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto UpdateResponseGroup(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeResponseGroupPDto group) {
            return base.Channel.UpdateResponseGroup(group);
        }
        
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> UpdateResponseGroupAsync(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeResponseGroupPDto group) {
            return base.Channel.UpdateResponseGroupAsync(group);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.Skype.SkypeResponseGroupPDto GetResponseGroup(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeResponseGroupPDto group) {
            return base.Channel.GetResponseGroup(group);
        }
        
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.Skype.SkypeResponseGroupPDto> GetResponseGroupAsync(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeResponseGroupPDto group) {
            return base.Channel.GetResponseGroupAsync(group);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.Skype.SkypeApplicationServiceListPDto GetApplicationServices(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeServerSettingsPDto skypeSettingsPDto) {
            return base.Channel.GetApplicationServices(skypeSettingsPDto);
        }
        
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.Skype.SkypeApplicationServiceListPDto> GetApplicationServicesAsync(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeServerSettingsPDto skypeSettingsPDto) {
            return base.Channel.GetApplicationServicesAsync(skypeSettingsPDto);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto AddResponseQueue(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeResponseQueuePDto queue) {
            return base.Channel.AddResponseQueue(queue);
        }
        
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> AddResponseQueueAsync(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeResponseQueuePDto queue) {
            return base.Channel.AddResponseQueueAsync(queue);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto DeleteResponseQueue(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeResponseQueuePDto queue) {
            return base.Channel.DeleteResponseQueue(queue);
        }
        
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> DeleteResponseQueueAsync(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeResponseQueuePDto queue) {
            return base.Channel.DeleteResponseQueueAsync(queue);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto UpdateResponseQueue(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeResponseQueuePDto queue) {
            return base.Channel.UpdateResponseQueue(queue);
        }
        
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> UpdateResponseQueueAsync(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeResponseQueuePDto queue) {
            return base.Channel.UpdateResponseQueueAsync(queue);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.Skype.SkypeResponseQueuePDto GetResponseQueue(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeResponseQueuePDto queue) {
            return base.Channel.GetResponseQueue(queue);
        }
        
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.Skype.SkypeResponseQueuePDto> GetResponseQueueAsync(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeResponseQueuePDto queue) {
            return base.Channel.GetResponseQueueAsync(queue);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.Skype.SkypeTimeZoneListPDto GetTimeZones(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeServerSettingsPDto skypeSettingsPDto) {
            return base.Channel.GetTimeZones(skypeSettingsPDto);
        }
        
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.Skype.SkypeTimeZoneListPDto> GetTimeZonesAsync(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeServerSettingsPDto skypeSettingsPDto) {
            return base.Channel.GetTimeZonesAsync(skypeSettingsPDto);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto CreateWorkflow(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeCreateWorkflowPDto workflow) {
            return base.Channel.CreateWorkflow(workflow);
        }
        
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> CreateWorkflowAsync(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeCreateWorkflowPDto workflow) {
            return base.Channel.CreateWorkflowAsync(workflow);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.Skype.SkypeWorkflowDetailsPDto GetWorkflowDetails(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeWorkflowDetailsPDto workflow) {
            return base.Channel.GetWorkflowDetails(workflow);
        }
        
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.Skype.SkypeWorkflowDetailsPDto> GetWorkflowDetailsAsync(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeWorkflowDetailsPDto workflow) {
            return base.Channel.GetWorkflowDetailsAsync(workflow);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto UpdateWorkflowStatus(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeWorkflowStatusPDto workflow) {
            return base.Channel.UpdateWorkflowStatus(workflow);
        }
        
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> UpdateWorkflowStatusAsync(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeWorkflowStatusPDto workflow) {
            return base.Channel.UpdateWorkflowStatusAsync(workflow);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto UpdateWorkflowAnonymityStatus(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeWorkflowStatusPDto workflow) {
            return base.Channel.UpdateWorkflowAnonymityStatus(workflow);
        }
        
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> UpdateWorkflowAnonymityStatusAsync(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeWorkflowStatusPDto workflow) {
            return base.Channel.UpdateWorkflowAnonymityStatusAsync(workflow);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto UpdateWorkflowFederationStatus(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeWorkflowStatusPDto workflow) {
            return base.Channel.UpdateWorkflowFederationStatus(workflow);
        }
        
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> UpdateWorkflowFederationStatusAsync(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeWorkflowStatusPDto workflow) {
            return base.Channel.UpdateWorkflowFederationStatusAsync(workflow);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto UpdateSkypeUserTelephonySettings(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeUserTelephonySettingsPDto user) {
            return base.Channel.UpdateSkypeUserTelephonySettings(user);
        }
        
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> UpdateSkypeUserTelephonySettingsAsync(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeUserTelephonySettingsPDto user) {
            return base.Channel.UpdateSkypeUserTelephonySettingsAsync(user);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto UpdateSkypeUserPolicySettings(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeUserPolicySettingsPDto user) {
            return base.Channel.UpdateSkypeUserPolicySettings(user);
        }
        
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> UpdateSkypeUserPolicySettingsAsync(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeUserPolicySettingsPDto user) {
            return base.Channel.UpdateSkypeUserPolicySettingsAsync(user);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto UpdateWorkflowIvrSettings(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeWorkflowIvrSettingsPDto workflow) {
            return base.Channel.UpdateWorkflowIvrSettings(workflow);
        }
        
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> UpdateWorkflowIvrSettingsAsync(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeWorkflowIvrSettingsPDto workflow) {
            return base.Channel.UpdateWorkflowIvrSettingsAsync(workflow);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.Skype.SkypeWorkflowIvrSettingsPDto GetWorkflowIvrSettings(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeWorkflowIvrSettingsPDto workflow) {
            return base.Channel.GetWorkflowIvrSettings(workflow);
        }
        
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.Skype.SkypeWorkflowIvrSettingsPDto> GetWorkflowIvrSettingsAsync(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeWorkflowIvrSettingsPDto workflow) {
            return base.Channel.GetWorkflowIvrSettingsAsync(workflow);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto UpdateWorkflowManager(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeWorkflowManagersSettingsPDto workflow) {
            return base.Channel.UpdateWorkflowManager(workflow);
        }
        
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> UpdateWorkflowManagerAsync(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeWorkflowManagersSettingsPDto workflow) {
            return base.Channel.UpdateWorkflowManagerAsync(workflow);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto UpdateWorkflowGeneralSettings(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeWorkflowGeneralSettingsPDto workflow) {
            return base.Channel.UpdateWorkflowGeneralSettings(workflow);
        }
        
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> UpdateWorkflowGeneralSettingsAsync(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeWorkflowGeneralSettingsPDto workflow) {
            return base.Channel.UpdateWorkflowGeneralSettingsAsync(workflow);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto UpdateWorkflowMusicOnHoldSettings(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeWorkflowMusicOnHoldSettingsPDto workflow) {
            return base.Channel.UpdateWorkflowMusicOnHoldSettings(workflow);
        }
        
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> UpdateWorkflowMusicOnHoldSettingsAsync(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeWorkflowMusicOnHoldSettingsPDto workflow) {
            return base.Channel.UpdateWorkflowMusicOnHoldSettingsAsync(workflow);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto DeleteWorkflow(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeWorkflowDeletePDto workflow) {
            return base.Channel.DeleteWorkflow(workflow);
        }
        
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> DeleteWorkflowAsync(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeWorkflowDeletePDto workflow) {
            return base.Channel.DeleteWorkflowAsync(workflow);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.Skype.SkypeAdvancedUsersListPDto GetSipDomainUsers(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeSipDomainPDto domain) {
            return base.Channel.GetSipDomainUsers(domain);
        }
        
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.Skype.SkypeAdvancedUsersListPDto> GetSipDomainUsersAsync(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeSipDomainPDto domain) {
            return base.Channel.GetSipDomainUsersAsync(domain);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto AddXmppFederatedDomain(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeXmppFederatedDomainPDto domain) {
            return base.Channel.AddXmppFederatedDomain(domain);
        }
        
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> AddXmppFederatedDomainAsync(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeXmppFederatedDomainPDto domain) {
            return base.Channel.AddXmppFederatedDomainAsync(domain);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto UpdateXmppFederatedDomain(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeXmppFederatedDomainPDto domain) {
            return base.Channel.UpdateXmppFederatedDomain(domain);
        }
        
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> UpdateXmppFederatedDomainAsync(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeXmppFederatedDomainPDto domain) {
            return base.Channel.UpdateXmppFederatedDomainAsync(domain);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto DeleteXmppFederatedDomain(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeServerSettingsPDto skypeSettingsPDto, string domain) {
            return base.Channel.DeleteXmppFederatedDomain(skypeSettingsPDto, domain);
        }
        
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> DeleteXmppFederatedDomainAsync(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeServerSettingsPDto skypeSettingsPDto, string domain) {
            return base.Channel.DeleteXmppFederatedDomainAsync(skypeSettingsPDto, domain);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.Skype.SkypeXmppFederatedDomainListPDto GetXmppFederatedDomains(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeServerSettingsPDto skypeSettingsPDto) {
            return base.Channel.GetXmppFederatedDomains(skypeSettingsPDto);
        }
        
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.Skype.SkypeXmppFederatedDomainListPDto> GetXmppFederatedDomainsAsync(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeServerSettingsPDto skypeSettingsPDto) {
            return base.Channel.GetXmppFederatedDomainsAsync(skypeSettingsPDto);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto AddMeetingConfiguration(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeServerSettingsPDto skypeSettingsPDto, BRARENEX.Common.Provisioning.Dtos.Skype.MeetingConfigurationPDto inputPDto) {
            return base.Channel.AddMeetingConfiguration(skypeSettingsPDto, inputPDto);
        }
        
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> AddMeetingConfigurationAsync(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeServerSettingsPDto skypeSettingsPDto, BRARENEX.Common.Provisioning.Dtos.Skype.MeetingConfigurationPDto inputPDto) {
            return base.Channel.AddMeetingConfigurationAsync(skypeSettingsPDto, inputPDto);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto UpdateMeetingConfiguration(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeServerSettingsPDto skypeSettingsPDto, BRARENEX.Common.Provisioning.Dtos.Skype.MeetingConfigurationPDto inputPDto) {
            return base.Channel.UpdateMeetingConfiguration(skypeSettingsPDto, inputPDto);
        }
        
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> UpdateMeetingConfigurationAsync(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeServerSettingsPDto skypeSettingsPDto, BRARENEX.Common.Provisioning.Dtos.Skype.MeetingConfigurationPDto inputPDto) {
            return base.Channel.UpdateMeetingConfigurationAsync(skypeSettingsPDto, inputPDto);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto RemoveMeetingConfiguration(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeServerSettingsPDto skypeSettingsPDto, string siteName) {
            return base.Channel.RemoveMeetingConfiguration(skypeSettingsPDto, siteName);
        }
        
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> RemoveMeetingConfigurationAsync(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeServerSettingsPDto skypeSettingsPDto, string siteName) {
            return base.Channel.RemoveMeetingConfigurationAsync(skypeSettingsPDto, siteName);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.Skype.MeetingConfigurationListPDto GetMeetingConfigurations(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeServerSettingsPDto skypeSettingsPDto) {
            return base.Channel.GetMeetingConfigurations(skypeSettingsPDto);
        }
        
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.Skype.MeetingConfigurationListPDto> GetMeetingConfigurationsAsync(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeServerSettingsPDto skypeSettingsPDto) {
            return base.Channel.GetMeetingConfigurationsAsync(skypeSettingsPDto);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.Skype.DialPlanPolicyListPDto GetAllDialPlanPolicies(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeServerSettingsPDto skypeSettingsPDto) {
            return base.Channel.GetAllDialPlanPolicies(skypeSettingsPDto);
        }
        
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.Skype.DialPlanPolicyListPDto> GetAllDialPlanPoliciesAsync(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeServerSettingsPDto skypeSettingsPDto) {
            return base.Channel.GetAllDialPlanPoliciesAsync(skypeSettingsPDto);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto AddDialPlanPolicy(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeServerSettingsPDto skypeSettingsPDto, BRARENEX.Common.Provisioning.Dtos.Skype.DialPlanPolicyPDto inputPDto) {
            return base.Channel.AddDialPlanPolicy(skypeSettingsPDto, inputPDto);
        }
        
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> AddDialPlanPolicyAsync(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeServerSettingsPDto skypeSettingsPDto, BRARENEX.Common.Provisioning.Dtos.Skype.DialPlanPolicyPDto inputPDto) {
            return base.Channel.AddDialPlanPolicyAsync(skypeSettingsPDto, inputPDto);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto UpdateDialPlanPolicy(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeServerSettingsPDto skypeSettingsPDto, BRARENEX.Common.Provisioning.Dtos.Skype.DialPlanPolicyPDto inputPDto) {
            return base.Channel.UpdateDialPlanPolicy(skypeSettingsPDto, inputPDto);
        }
        
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> UpdateDialPlanPolicyAsync(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeServerSettingsPDto skypeSettingsPDto, BRARENEX.Common.Provisioning.Dtos.Skype.DialPlanPolicyPDto inputPDto) {
            return base.Channel.UpdateDialPlanPolicyAsync(skypeSettingsPDto, inputPDto);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto RemoveDialPlanPolicy(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeServerSettingsPDto skypeSettingsPDto, string name) {
            return base.Channel.RemoveDialPlanPolicy(skypeSettingsPDto, name);
        }
        
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> RemoveDialPlanPolicyAsync(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeServerSettingsPDto skypeSettingsPDto, string name) {
            return base.Channel.RemoveDialPlanPolicyAsync(skypeSettingsPDto, name);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.Skype.NormalizationRulesListPDto GetDialPlanPolicyNormalizationRules(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeServerSettingsPDto skypeSettingsPDto, string dialplanName) {
            return base.Channel.GetDialPlanPolicyNormalizationRules(skypeSettingsPDto, dialplanName);
        }
        
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.Skype.NormalizationRulesListPDto> GetDialPlanPolicyNormalizationRulesAsync(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeServerSettingsPDto skypeSettingsPDto, string dialplanName) {
            return base.Channel.GetDialPlanPolicyNormalizationRulesAsync(skypeSettingsPDto, dialplanName);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto UpdateDialPlanNormalizationRule(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeServerSettingsPDto skypeSettingsPDto, BRARENEX.Common.Provisioning.Dtos.Skype.NormalizationRulesPDto inputPDto) {
            return base.Channel.UpdateDialPlanNormalizationRule(skypeSettingsPDto, inputPDto);
        }
        
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> UpdateDialPlanNormalizationRuleAsync(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeServerSettingsPDto skypeSettingsPDto, BRARENEX.Common.Provisioning.Dtos.Skype.NormalizationRulesPDto inputPDto) {
            return base.Channel.UpdateDialPlanNormalizationRuleAsync(skypeSettingsPDto, inputPDto);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.Skype.MobilityPolicyListPDto GetAllMobilityPolicies(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeServerSettingsPDto skypeSettingsPDto) {
            return base.Channel.GetAllMobilityPolicies(skypeSettingsPDto);
        }
        
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.Skype.MobilityPolicyListPDto> GetAllMobilityPoliciesAsync(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeServerSettingsPDto skypeSettingsPDto) {
            return base.Channel.GetAllMobilityPoliciesAsync(skypeSettingsPDto);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto AddMobilityPolicy(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeServerSettingsPDto skypeSettingsPDto, BRARENEX.Common.Provisioning.Dtos.Skype.MobilityPolicyPDto inputPDto) {
            return base.Channel.AddMobilityPolicy(skypeSettingsPDto, inputPDto);
        }
        
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> AddMobilityPolicyAsync(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeServerSettingsPDto skypeSettingsPDto, BRARENEX.Common.Provisioning.Dtos.Skype.MobilityPolicyPDto inputPDto) {
            return base.Channel.AddMobilityPolicyAsync(skypeSettingsPDto, inputPDto);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto UpdateMobilityPolicy(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeServerSettingsPDto skypeSettingsPDto, BRARENEX.Common.Provisioning.Dtos.Skype.MobilityPolicyPDto inputPDto) {
            return base.Channel.UpdateMobilityPolicy(skypeSettingsPDto, inputPDto);
        }
        
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> UpdateMobilityPolicyAsync(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeServerSettingsPDto skypeSettingsPDto, BRARENEX.Common.Provisioning.Dtos.Skype.MobilityPolicyPDto inputPDto) {
            return base.Channel.UpdateMobilityPolicyAsync(skypeSettingsPDto, inputPDto);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto RemoveMobilityPolicy(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeServerSettingsPDto skypeSettingsPDto, string name) {
            return base.Channel.RemoveMobilityPolicy(skypeSettingsPDto, name);
        }
        
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> RemoveMobilityPolicyAsync(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeServerSettingsPDto skypeSettingsPDto, string name) {
            return base.Channel.RemoveMobilityPolicyAsync(skypeSettingsPDto, name);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.Skype.ConferencingPolicyListPDto GetAllConferencingPolicies(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeServerSettingsPDto skypeSettingsPDto) {
            return base.Channel.GetAllConferencingPolicies(skypeSettingsPDto);
        }
        
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.Skype.ConferencingPolicyListPDto> GetAllConferencingPoliciesAsync(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeServerSettingsPDto skypeSettingsPDto) {
            return base.Channel.GetAllConferencingPoliciesAsync(skypeSettingsPDto);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto AddConferencingPolicy(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeServerSettingsPDto skypeSettingsPDto, BRARENEX.Common.Provisioning.Dtos.Skype.ConferencingPolicyPDto inputPDto) {
            return base.Channel.AddConferencingPolicy(skypeSettingsPDto, inputPDto);
        }
        
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> AddConferencingPolicyAsync(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeServerSettingsPDto skypeSettingsPDto, BRARENEX.Common.Provisioning.Dtos.Skype.ConferencingPolicyPDto inputPDto) {
            return base.Channel.AddConferencingPolicyAsync(skypeSettingsPDto, inputPDto);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto UpdateConferencingPolicy(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeServerSettingsPDto skypeSettingsPDto, BRARENEX.Common.Provisioning.Dtos.Skype.ConferencingPolicyPDto inputPDto) {
            return base.Channel.UpdateConferencingPolicy(skypeSettingsPDto, inputPDto);
        }
        
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> UpdateConferencingPolicyAsync(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeServerSettingsPDto skypeSettingsPDto, BRARENEX.Common.Provisioning.Dtos.Skype.ConferencingPolicyPDto inputPDto) {
            return base.Channel.UpdateConferencingPolicyAsync(skypeSettingsPDto, inputPDto);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto RemoveConferencingPolicy(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeServerSettingsPDto skypeSettingsPDto, string name) {
            return base.Channel.RemoveConferencingPolicy(skypeSettingsPDto, name);
        }
        
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> RemoveConferencingPolicyAsync(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeServerSettingsPDto skypeSettingsPDto, string name) {
            return base.Channel.RemoveConferencingPolicyAsync(skypeSettingsPDto, name);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.Skype.PersistentChatPolicyListPDto GetAllPersistentChatPolicies(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeServerSettingsPDto skypeSettingsPDto) {
            return base.Channel.GetAllPersistentChatPolicies(skypeSettingsPDto);
        }
        
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.Skype.PersistentChatPolicyListPDto> GetAllPersistentChatPoliciesAsync(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeServerSettingsPDto skypeSettingsPDto) {
            return base.Channel.GetAllPersistentChatPoliciesAsync(skypeSettingsPDto);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto AddPersistentChatPolicy(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeServerSettingsPDto skypeSettingsPDto, BRARENEX.Common.Provisioning.Dtos.Skype.PersistentChatPolicyPDto inputPDto) {
            return base.Channel.AddPersistentChatPolicy(skypeSettingsPDto, inputPDto);
        }
        
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> AddPersistentChatPolicyAsync(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeServerSettingsPDto skypeSettingsPDto, BRARENEX.Common.Provisioning.Dtos.Skype.PersistentChatPolicyPDto inputPDto) {
            return base.Channel.AddPersistentChatPolicyAsync(skypeSettingsPDto, inputPDto);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto UpdatePersistentChatPolicy(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeServerSettingsPDto skypeSettingsPDto, BRARENEX.Common.Provisioning.Dtos.Skype.PersistentChatPolicyPDto inputPDto) {
            return base.Channel.UpdatePersistentChatPolicy(skypeSettingsPDto, inputPDto);
        }
        
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> UpdatePersistentChatPolicyAsync(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeServerSettingsPDto skypeSettingsPDto, BRARENEX.Common.Provisioning.Dtos.Skype.PersistentChatPolicyPDto inputPDto) {
            return base.Channel.UpdatePersistentChatPolicyAsync(skypeSettingsPDto, inputPDto);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto RemovePersistentChatPolicy(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeServerSettingsPDto skypeSettingsPDto, string name) {
            return base.Channel.RemovePersistentChatPolicy(skypeSettingsPDto, name);
        }
        
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> RemovePersistentChatPolicyAsync(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeServerSettingsPDto skypeSettingsPDto, string name) {
            return base.Channel.RemovePersistentChatPolicyAsync(skypeSettingsPDto, name);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.Skype.ArchivingPolicyListPDto GetAllArchivingPolicies(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeServerSettingsPDto skypeSettingsPDto) {
            return base.Channel.GetAllArchivingPolicies(skypeSettingsPDto);
        }
        
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.Skype.ArchivingPolicyListPDto> GetAllArchivingPoliciesAsync(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeServerSettingsPDto skypeSettingsPDto) {
            return base.Channel.GetAllArchivingPoliciesAsync(skypeSettingsPDto);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto AddArchivingPolicy(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeServerSettingsPDto skypeSettingsPDto, BRARENEX.Common.Provisioning.Dtos.Skype.ArchivingPolicyPDto inputPDto) {
            return base.Channel.AddArchivingPolicy(skypeSettingsPDto, inputPDto);
        }
        
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> AddArchivingPolicyAsync(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeServerSettingsPDto skypeSettingsPDto, BRARENEX.Common.Provisioning.Dtos.Skype.ArchivingPolicyPDto inputPDto) {
            return base.Channel.AddArchivingPolicyAsync(skypeSettingsPDto, inputPDto);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto UpdateArchivingPolicy(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeServerSettingsPDto skypeSettingsPDto, BRARENEX.Common.Provisioning.Dtos.Skype.ArchivingPolicyPDto inputPDto) {
            return base.Channel.UpdateArchivingPolicy(skypeSettingsPDto, inputPDto);
        }
        
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> UpdateArchivingPolicyAsync(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeServerSettingsPDto skypeSettingsPDto, BRARENEX.Common.Provisioning.Dtos.Skype.ArchivingPolicyPDto inputPDto) {
            return base.Channel.UpdateArchivingPolicyAsync(skypeSettingsPDto, inputPDto);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto RemoveArchivingPolicy(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeServerSettingsPDto skypeSettingsPDto, string name) {
            return base.Channel.RemoveArchivingPolicy(skypeSettingsPDto, name);
        }
        
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> RemoveArchivingPolicyAsync(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeServerSettingsPDto skypeSettingsPDto, string name) {
            return base.Channel.RemoveArchivingPolicyAsync(skypeSettingsPDto, name);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.Skype.PinPolicyListPDto GetAllPinPolicies(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeServerSettingsPDto skypeSettingsPDto) {
            return base.Channel.GetAllPinPolicies(skypeSettingsPDto);
        }
        
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.Skype.PinPolicyListPDto> GetAllPinPoliciesAsync(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeServerSettingsPDto skypeSettingsPDto) {
            return base.Channel.GetAllPinPoliciesAsync(skypeSettingsPDto);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto AddPinPolicy(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeServerSettingsPDto skypeSettingsPDto, BRARENEX.Common.Provisioning.Dtos.Skype.PinPolicyPDto inputPDto) {
            return base.Channel.AddPinPolicy(skypeSettingsPDto, inputPDto);
        }
        
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> AddPinPolicyAsync(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeServerSettingsPDto skypeSettingsPDto, BRARENEX.Common.Provisioning.Dtos.Skype.PinPolicyPDto inputPDto) {
            return base.Channel.AddPinPolicyAsync(skypeSettingsPDto, inputPDto);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto UpdatePinPolicy(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeServerSettingsPDto skypeSettingsPDto, BRARENEX.Common.Provisioning.Dtos.Skype.PinPolicyPDto inputPDto) {
            return base.Channel.UpdatePinPolicy(skypeSettingsPDto, inputPDto);
        }
        
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> UpdatePinPolicyAsync(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeServerSettingsPDto skypeSettingsPDto, BRARENEX.Common.Provisioning.Dtos.Skype.PinPolicyPDto inputPDto) {
            return base.Channel.UpdatePinPolicyAsync(skypeSettingsPDto, inputPDto);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto RemovePinPolicy(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeServerSettingsPDto skypeSettingsPDto, string name) {
            return base.Channel.RemovePinPolicy(skypeSettingsPDto, name);
        }
        
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> RemovePinPolicyAsync(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeServerSettingsPDto skypeSettingsPDto, string name) {
            return base.Channel.RemovePinPolicyAsync(skypeSettingsPDto, name);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.Skype.PstnUsageListPDto GetPstnUsage(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeServerSettingsPDto skypeSettingsPDto) {
            return base.Channel.GetPstnUsage(skypeSettingsPDto);
        }
        
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.Skype.PstnUsageListPDto> GetPstnUsageAsync(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeServerSettingsPDto skypeSettingsPDto) {
            return base.Channel.GetPstnUsageAsync(skypeSettingsPDto);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.Skype.LocationPolicyListPDto GetAllLocationPolicies(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeServerSettingsPDto skypeSettingsPDto) {
            return base.Channel.GetAllLocationPolicies(skypeSettingsPDto);
        }
        
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.Skype.LocationPolicyListPDto> GetAllLocationPoliciesAsync(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeServerSettingsPDto skypeSettingsPDto) {
            return base.Channel.GetAllLocationPoliciesAsync(skypeSettingsPDto);
        }
    }
}
