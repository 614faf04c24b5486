// Rebuilt from the operations of SkypeServiceClient (the generated contract was not in the first commit): same signatures, svcutil's tempuri Action names.

namespace BRARENEX.Provisioning.Endpoints.SkypeService {
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="SkypeService.ISkypeService")]
    public interface ISkypeService {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISkypeService/AddLocationPolicy", ReplyAction="http://tempuri.org/ISkypeService/AddLocationPolicyResponse")]
        BRARENEX.Common.Provisioning.Dtos.StatusPDto AddLocationPolicy(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeServerSettingsPDto skypeSettingsPDto, BRARENEX.Common.Provisioning.Dtos.Skype.LocationPolicyPDto inputPDto);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISkypeService/AddLocationPolicy", ReplyAction="http://tempuri.org/ISkypeService/AddLocationPolicyResponse")]
        System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> AddLocationPolicyAsync(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeServerSettingsPDto skypeSettingsPDto, BRARENEX.Common.Provisioning.Dtos.Skype.LocationPolicyPDto inputPDto);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISkypeService/UpdateLocationPolicy", ReplyAction="http://tempuri.org/ISkypeService/UpdateLocationPolicyResponse")]
        BRARENEX.Common.Provisioning.Dtos.StatusPDto UpdateLocationPolicy(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeServerSettingsPDto skypeSettingsPDto, BRARENEX.Common.Provisioning.Dtos.Skype.LocationPolicyPDto inputPDto);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISkypeService/UpdateLocationPolicy", ReplyAction="http://tempuri.org/ISkypeService/UpdateLocationPolicyResponse")]
        System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> UpdateLocationPolicyAsync(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeServerSettingsPDto skypeSettingsPDto, BRARENEX.Common.Provisioning.Dtos.Skype.LocationPolicyPDto inputPDto);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISkypeService/RemoveLocationPolicy", ReplyAction="http://tempuri.org/ISkypeService/RemoveLocationPolicyResponse")]
        BRARENEX.Common.Provisioning.Dtos.StatusPDto RemoveLocationPolicy(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeServerSettingsPDto skypeSettingsPDto, string name);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISkypeService/RemoveLocationPolicy", ReplyAction="http://tempuri.org/ISkypeService/RemoveLocationPolicyResponse")]
        System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> RemoveLocationPolicyAsync(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeServerSettingsPDto skypeSettingsPDto, string name);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISkypeService/GetAllExternalAccessPolicies", ReplyAction="http://tempuri.org/ISkypeService/GetAllExternalAccessPoliciesResponse")]
        BRARENEX.Common.Provisioning.Dtos.Skype.ExternalAccessPolicyListPDto GetAllExternalAccessPolicies(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeServerSettingsPDto skypeSettingsPDto);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISkypeService/GetAllExternalAccessPolicies", ReplyAction="http://tempuri.org/ISkypeService/GetAllExternalAccessPoliciesResponse")]
        System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.Skype.ExternalAccessPolicyListPDto> GetAllExternalAccessPoliciesAsync(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeServerSettingsPDto skypeSettingsPDto);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISkypeService/AddExternalAccessPolicy", ReplyAction="http://tempuri.org/ISkypeService/AddExternalAccessPolicyResponse")]
        BRARENEX.Common.Provisioning.Dtos.StatusPDto AddExternalAccessPolicy(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeServerSettingsPDto skypeSettingsPDto, BRARENEX.Common.Provisioning.Dtos.Skype.ExternalAccessPolicyPDto inputPDto);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISkypeService/AddExternalAccessPolicy", ReplyAction="http://tempuri.org/ISkypeService/AddExternalAccessPolicyResponse")]
        System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> AddExternalAccessPolicyAsync(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeServerSettingsPDto skypeSettingsPDto, BRARENEX.Common.Provisioning.Dtos.Skype.ExternalAccessPolicyPDto inputPDto);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISkypeService/UpdateExternalAccessPolicy", ReplyAction="http://tempuri.org/ISkypeService/UpdateExternalAccessPolicyResponse")]
        BRARENEX.Common.Provisioning.Dtos.StatusPDto UpdateExternalAccessPolicy(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeServerSettingsPDto skypeSettingsPDto, BRARENEX.Common.Provisioning.Dtos.Skype.ExternalAccessPolicyPDto inputPDto);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISkypeService/UpdateExternalAccessPolicy", ReplyAction="http://tempuri.org/ISkypeService/UpdateExternalAccessPolicyResponse")]
        System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> UpdateExternalAccessPolicyAsync(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeServerSettingsPDto skypeSettingsPDto, BRARENEX.Common.Provisioning.Dtos.Skype.ExternalAccessPolicyPDto inputPDto);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISkypeService/RemoveExternalAccessPolicy", ReplyAction="http://tempuri.org/ISkypeService/RemoveExternalAccessPolicyResponse")]
        BRARENEX.Common.Provisioning.Dtos.StatusPDto RemoveExternalAccessPolicy(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeServerSettingsPDto skypeSettingsPDto, string name);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISkypeService/RemoveExternalAccessPolicy", ReplyAction="http://tempuri.org/ISkypeService/RemoveExternalAccessPolicyResponse")]
        System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> RemoveExternalAccessPolicyAsync(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeServerSettingsPDto skypeSettingsPDto, string name);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISkypeService/GetAllVoicePolicies", ReplyAction="http://tempuri.org/ISkypeService/GetAllVoicePoliciesResponse")]
        BRARENEX.Common.Provisioning.Dtos.Skype.VoicePolicyListPDto GetAllVoicePolicies(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeServerSettingsPDto skypeSettingsPDto);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISkypeService/GetAllVoicePolicies", ReplyAction="http://tempuri.org/ISkypeService/GetAllVoicePoliciesResponse")]
        System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.Skype.VoicePolicyListPDto> GetAllVoicePoliciesAsync(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeServerSettingsPDto skypeSettingsPDto);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISkypeService/AddVoicePolicy", ReplyAction="http://tempuri.org/ISkypeService/AddVoicePolicyResponse")]
        BRARENEX.Common.Provisioning.Dtos.StatusPDto AddVoicePolicy(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeServerSettingsPDto skypeSettingsPDto, BRARENEX.Common.Provisioning.Dtos.Skype.VoicePolicyPDto inputPDto);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISkypeService/AddVoicePolicy", ReplyAction="http://tempuri.org/ISkypeService/AddVoicePolicyResponse")]
        System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> AddVoicePolicyAsync(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeServerSettingsPDto skypeSettingsPDto, BRARENEX.Common.Provisioning.Dtos.Skype.VoicePolicyPDto inputPDto);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISkypeService/UpdateVoicePolicy", ReplyAction="http://tempuri.org/ISkypeService/UpdateVoicePolicyResponse")]
        BRARENEX.Common.Provisioning.Dtos.StatusPDto UpdateVoicePolicy(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeServerSettingsPDto skypeSettingsPDto, BRARENEX.Common.Provisioning.Dtos.Skype.VoicePolicyPDto inputPDto);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISkypeService/UpdateVoicePolicy", ReplyAction="http://tempuri.org/ISkypeService/UpdateVoicePolicyResponse")]
        System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> UpdateVoicePolicyAsync(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeServerSettingsPDto skypeSettingsPDto, BRARENEX.Common.Provisioning.Dtos.Skype.VoicePolicyPDto inputPDto);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISkypeService/RemoveVoicePolicy", ReplyAction="http://tempuri.org/ISkypeService/RemoveVoicePolicyResponse")]
        BRARENEX.Common.Provisioning.Dtos.StatusPDto RemoveVoicePolicy(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeServerSettingsPDto skypeSettingsPDto, string name);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISkypeService/RemoveVoicePolicy", ReplyAction="http://tempuri.org/ISkypeService/RemoveVoicePolicyResponse")]
        System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> RemoveVoicePolicyAsync(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeServerSettingsPDto skypeSettingsPDto, string name);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISkypeService/GetRegistrarPoolSite", ReplyAction="http://tempuri.org/ISkypeService/GetRegistrarPoolSiteResponse")]
        BRARENEX.Common.Provisioning.Dtos.Skype.SkypeRegistrarPoolSitePDto GetRegistrarPoolSite(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeServerSettingsPDto skypeSettingsPDto, string poolName);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISkypeService/GetRegistrarPoolSite", ReplyAction="http://tempuri.org/ISkypeService/GetRegistrarPoolSiteResponse")]
        System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.Skype.SkypeRegistrarPoolSitePDto> GetRegistrarPoolSiteAsync(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeServerSettingsPDto skypeSettingsPDto, string poolName);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISkypeService/UpdateWorkflowWelcomeMessageSettings", ReplyAction="http://tempuri.org/ISkypeService/UpdateWorkflowWelcomeMessageSettingsResponse")]
        BRARENEX.Common.Provisioning.Dtos.StatusPDto UpdateWorkflowWelcomeMessageSettings(BRARENEX.Common.Provisioning.Dtos.Skype.WelcomeMessageSettingsPDto workflow);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISkypeService/UpdateWorkflowWelcomeMessageSettings", ReplyAction="http://tempuri.org/ISkypeService/UpdateWorkflowWelcomeMessageSettingsResponse")]
        System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> UpdateWorkflowWelcomeMessageSettingsAsync(BRARENEX.Common.Provisioning.Dtos.Skype.WelcomeMessageSettingsPDto workflow);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISkypeService/GetWorkflowWelcomeMessageSettings", ReplyAction="http://tempuri.org/ISkypeService/GetWorkflowWelcomeMessageSettingsResponse")]
        BRARENEX.Common.Provisioning.Dtos.Skype.WelcomeMessageSettingsPDto GetWorkflowWelcomeMessageSettings(BRARENEX.Common.Provisioning.Dtos.Skype.WelcomeMessageSettingsPDto workflow);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISkypeService/GetWorkflowWelcomeMessageSettings", ReplyAction="http://tempuri.org/ISkypeService/GetWorkflowWelcomeMessageSettingsResponse")]
        System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.Skype.WelcomeMessageSettingsPDto> GetWorkflowWelcomeMessageSettingsAsync(BRARENEX.Common.Provisioning.Dtos.Skype.WelcomeMessageSettingsPDto workflow);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISkypeService/CheckConnectivity", ReplyAction="http://tempuri.org/ISkypeService/CheckConnectivityResponse")]
        BRARENEX.Common.Provisioning.Dtos.StatusPDto CheckConnectivity(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeServerSettingsPDto skypeSettingsPDto);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISkypeService/CheckConnectivity", ReplyAction="http://tempuri.org/ISkypeService/CheckConnectivityResponse")]
        System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> CheckConnectivityAsync(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeServerSettingsPDto skypeSettingsPDto);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISkypeService/GetRegistrarPools", ReplyAction="http://tempuri.org/ISkypeService/GetRegistrarPoolsResponse")]
        BRARENEX.Common.Provisioning.Dtos.Skype.SkypeRegistrarPoolListPDto GetRegistrarPools(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeServerSettingsPDto skypeSettingsPDto);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISkypeService/GetRegistrarPools", ReplyAction="http://tempuri.org/ISkypeService/GetRegistrarPoolsResponse")]
        System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.Skype.SkypeRegistrarPoolListPDto> GetRegistrarPoolsAsync(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeServerSettingsPDto skypeSettingsPDto);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISkypeService/AddFederatedSipDomain", ReplyAction="http://tempuri.org/ISkypeService/AddFederatedSipDomainResponse")]
        BRARENEX.Common.Provisioning.Dtos.StatusPDto AddFederatedSipDomain(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeFederatedDomainPDto domain);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISkypeService/AddFederatedSipDomain", ReplyAction="http://tempuri.org/ISkypeService/AddFederatedSipDomainResponse")]
        System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> AddFederatedSipDomainAsync(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeFederatedDomainPDto domain);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISkypeService/DeleteFederatedSipDomain", ReplyAction="http://tempuri.org/ISkypeService/DeleteFederatedSipDomainResponse")]
        BRARENEX.Common.Provisioning.Dtos.StatusPDto DeleteFederatedSipDomain(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeFederatedDomainPDto domain);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISkypeService/DeleteFederatedSipDomain", ReplyAction="http://tempuri.org/ISkypeService/DeleteFederatedSipDomainResponse")]
        System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> DeleteFederatedSipDomainAsync(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeFederatedDomainPDto domain);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISkypeService/GetFederatedSipDomains", ReplyAction="http://tempuri.org/ISkypeService/GetFederatedSipDomainsResponse")]
        BRARENEX.Common.Provisioning.Dtos.Skype.SkypeFederatedDomainListPDto GetFederatedSipDomains(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeServerSettingsPDto skypeSettingsPDto);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISkypeService/GetFederatedSipDomains", ReplyAction="http://tempuri.org/ISkypeService/GetFederatedSipDomainsResponse")]
        System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.Skype.SkypeFederatedDomainListPDto> GetFederatedSipDomainsAsync(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeServerSettingsPDto skypeSettingsPDto);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISkypeService/AddSipDomain", ReplyAction="http://tempuri.org/ISkypeService/AddSipDomainResponse")]
        BRARENEX.Common.Provisioning.Dtos.StatusPDto AddSipDomain(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeSipDomainPDto domain);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISkypeService/AddSipDomain", ReplyAction="http://tempuri.org/ISkypeService/AddSipDomainResponse")]
        System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> AddSipDomainAsync(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeSipDomainPDto domain);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISkypeService/AddSimpleUrl", ReplyAction="http://tempuri.org/ISkypeService/AddSimpleUrlResponse")]
        BRARENEX.Common.Provisioning.Dtos.StatusPDto AddSimpleUrl(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeSipDomainPDto domain);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISkypeService/AddSimpleUrl", ReplyAction="http://tempuri.org/ISkypeService/AddSimpleUrlResponse")]
        System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> AddSimpleUrlAsync(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeSipDomainPDto domain);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISkypeService/RemoveSimpleUrl", ReplyAction="http://tempuri.org/ISkypeService/RemoveSimpleUrlResponse")]
        BRARENEX.Common.Provisioning.Dtos.StatusPDto RemoveSimpleUrl(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeSipDomainPDto domain);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISkypeService/RemoveSimpleUrl", ReplyAction="http://tempuri.org/ISkypeService/RemoveSimpleUrlResponse")]
        System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> RemoveSimpleUrlAsync(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeSipDomainPDto domain);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISkypeService/DeleteSipDomain", ReplyAction="http://tempuri.org/ISkypeService/DeleteSipDomainResponse")]
        BRARENEX.Common.Provisioning.Dtos.StatusPDto DeleteSipDomain(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeSipDomainPDto domain);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISkypeService/DeleteSipDomain", ReplyAction="http://tempuri.org/ISkypeService/DeleteSipDomainResponse")]
        System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> DeleteSipDomainAsync(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeSipDomainPDto domain);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISkypeService/GetSkypeUserPolicies", ReplyAction="http://tempuri.org/ISkypeService/GetSkypeUserPoliciesResponse")]
        BRARENEX.Common.Provisioning.Dtos.Skype.SkypeUserPoliciesListPDto GetSkypeUserPolicies(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeServerSettingsPDto skypeSettingsPDto);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISkypeService/GetSkypeUserPolicies", ReplyAction="http://tempuri.org/ISkypeService/GetSkypeUserPoliciesResponse")]
        System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.Skype.SkypeUserPoliciesListPDto> GetSkypeUserPoliciesAsync(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeServerSettingsPDto skypeSettingsPDto);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISkypeService/AddSkypeUser", ReplyAction="http://tempuri.org/ISkypeService/AddSkypeUserResponse")]
        BRARENEX.Common.Provisioning.Dtos.StatusPDto AddSkypeUser(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeUserAdvancedSettingsPDto user);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISkypeService/AddSkypeUser", ReplyAction="http://tempuri.org/ISkypeService/AddSkypeUserResponse")]
        System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> AddSkypeUserAsync(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeUserAdvancedSettingsPDto user);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISkypeService/UpdateSkypeUserAdvancedSettings", ReplyAction="http://tempuri.org/ISkypeService/UpdateSkypeUserAdvancedSettingsResponse")]
        BRARENEX.Common.Provisioning.Dtos.StatusPDto UpdateSkypeUserAdvancedSettings(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeUserAdvancedSettingsPDto user);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISkypeService/UpdateSkypeUserAdvancedSettings", ReplyAction="http://tempuri.org/ISkypeService/UpdateSkypeUserAdvancedSettingsResponse")]
        System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> UpdateSkypeUserAdvancedSettingsAsync(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeUserAdvancedSettingsPDto user);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISkypeService/DeleteSkypeUser", ReplyAction="http://tempuri.org/ISkypeService/DeleteSkypeUserResponse")]
        BRARENEX.Common.Provisioning.Dtos.StatusPDto DeleteSkypeUser(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeUserPDto user);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISkypeService/DeleteSkypeUser", ReplyAction="http://tempuri.org/ISkypeService/DeleteSkypeUserResponse")]
        System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> DeleteSkypeUserAsync(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeUserPDto user);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISkypeService/UpdateSkypeUserForwardingSettings", ReplyAction="http://tempuri.org/ISkypeService/UpdateSkypeUserForwardingSettingsResponse")]
        BRARENEX.Common.Provisioning.Dtos.StatusPDto UpdateSkypeUserForwardingSettings(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeUserForwardingSettingsPDto user);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISkypeService/UpdateSkypeUserForwardingSettings", ReplyAction="http://tempuri.org/ISkypeService/UpdateSkypeUserForwardingSettingsResponse")]
        System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> UpdateSkypeUserForwardingSettingsAsync(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeUserForwardingSettingsPDto user);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISkypeService/UpdateSkypeUserStatus", ReplyAction="http://tempuri.org/ISkypeService/UpdateSkypeUserStatusResponse")]
        BRARENEX.Common.Provisioning.Dtos.StatusPDto UpdateSkypeUserStatus(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeUserStatusPDto user);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISkypeService/UpdateSkypeUserStatus", ReplyAction="http://tempuri.org/ISkypeService/UpdateSkypeUserStatusResponse")]
        System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> UpdateSkypeUserStatusAsync(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeUserStatusPDto user);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISkypeService/UpdateSkypeUserPin", ReplyAction="http://tempuri.org/ISkypeService/UpdateSkypeUserPinResponse")]
        BRARENEX.Common.Provisioning.Dtos.StatusPDto UpdateSkypeUserPin(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeUserPinSettingPDto userPinSetting);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISkypeService/UpdateSkypeUserPin", ReplyAction="http://tempuri.org/ISkypeService/UpdateSkypeUserPinResponse")]
        System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> UpdateSkypeUserPinAsync(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeUserPinSettingPDto userPinSetting);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISkypeService/GetSkypeUserPinSettings", ReplyAction="http://tempuri.org/ISkypeService/GetSkypeUserPinSettingsResponse")]
        BRARENEX.Common.Provisioning.Dtos.Skype.SkypeUserPinSettingPDto GetSkypeUserPinSettings(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeServerSettingsPDto serverSettingsPDto, string user);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISkypeService/GetSkypeUserPinSettings", ReplyAction="http://tempuri.org/ISkypeService/GetSkypeUserPinSettingsResponse")]
        System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.Skype.SkypeUserPinSettingPDto> GetSkypeUserPinSettingsAsync(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeServerSettingsPDto serverSettingsPDto, string user);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISkypeService/GetSkypeUserAdvancedSettings", ReplyAction="http://tempuri.org/ISkypeService/GetSkypeUserAdvancedSettingsResponse")]
        BRARENEX.Common.Provisioning.Dtos.Skype.SkypeUserAdvancedSettingsPDto GetSkypeUserAdvancedSettings(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeUserPDto user);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISkypeService/GetSkypeUserAdvancedSettings", ReplyAction="http://tempuri.org/ISkypeService/GetSkypeUserAdvancedSettingsResponse")]
        System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.Skype.SkypeUserAdvancedSettingsPDto> GetSkypeUserAdvancedSettingsAsync(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeUserPDto user);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISkypeService/GetSkypeUserForwardingSettings", ReplyAction="http://tempuri.org/ISkypeService/GetSkypeUserForwardingSettingsResponse")]
        BRARENEX.Common.Provisioning.Dtos.Skype.SkypeUserForwardingSettingsPDto GetSkypeUserForwardingSettings(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeUserPDto user);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISkypeService/GetSkypeUserForwardingSettings", ReplyAction="http://tempuri.org/ISkypeService/GetSkypeUserForwardingSettingsResponse")]
        System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.Skype.SkypeUserForwardingSettingsPDto> GetSkypeUserForwardingSettingsAsync(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeUserPDto user);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISkypeService/AddSkypeUserDelegate", ReplyAction="http://tempuri.org/ISkypeService/AddSkypeUserDelegateResponse")]
        BRARENEX.Common.Provisioning.Dtos.Skype.SkypeUserForwardingSettingsPDto AddSkypeUserDelegate(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeUserDelegatePDto delegateMember);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISkypeService/AddSkypeUserDelegate", ReplyAction="http://tempuri.org/ISkypeService/AddSkypeUserDelegateResponse")]
        System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.Skype.SkypeUserForwardingSettingsPDto> AddSkypeUserDelegateAsync(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeUserDelegatePDto delegateMember);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISkypeService/RemoveSkypeUserDelegate", ReplyAction="http://tempuri.org/ISkypeService/RemoveSkypeUserDelegateResponse")]
        BRARENEX.Common.Provisioning.Dtos.Skype.SkypeUserForwardingSettingsPDto RemoveSkypeUserDelegate(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeUserDelegatePDto delegateMember);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISkypeService/RemoveSkypeUserDelegate", ReplyAction="http://tempuri.org/ISkypeService/RemoveSkypeUserDelegateResponse")]
        System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.Skype.SkypeUserForwardingSettingsPDto> RemoveSkypeUserDelegateAsync(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeUserDelegatePDto delegateMember);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISkypeService/AddSkypeUserTeamMember", ReplyAction="http://tempuri.org/ISkypeService/AddSkypeUserTeamMemberResponse")]
        BRARENEX.Common.Provisioning.Dtos.Skype.SkypeUserForwardingSettingsPDto AddSkypeUserTeamMember(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeUserTeamPDto teamMember);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISkypeService/AddSkypeUserTeamMember", ReplyAction="http://tempuri.org/ISkypeService/AddSkypeUserTeamMemberResponse")]
        System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.Skype.SkypeUserForwardingSettingsPDto> AddSkypeUserTeamMemberAsync(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeUserTeamPDto teamMember);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISkypeService/RemoveSkypeUserTeamMember", ReplyAction="http://tempuri.org/ISkypeService/RemoveSkypeUserTeamMemberResponse")]
        BRARENEX.Common.Provisioning.Dtos.Skype.SkypeUserForwardingSettingsPDto RemoveSkypeUserTeamMember(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeUserTeamPDto teamMember);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISkypeService/RemoveSkypeUserTeamMember", ReplyAction="http://tempuri.org/ISkypeService/RemoveSkypeUserTeamMemberResponse")]
        System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.Skype.SkypeUserForwardingSettingsPDto> RemoveSkypeUserTeamMemberAsync(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeUserTeamPDto teamMember);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISkypeService/GetBulkUserCreationFeasibility", ReplyAction="http://tempuri.org/ISkypeService/GetBulkUserCreationFeasibilityResponse")]
        BRARENEX.Common.Provisioning.Dtos.Skype.SkypeBulkUsersListPDto GetBulkUserCreationFeasibility(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeBulkUsersListPDto bulkUsers);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISkypeService/GetBulkUserCreationFeasibility", ReplyAction="http://tempuri.org/ISkypeService/GetBulkUserCreationFeasibilityResponse")]
        System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.Skype.SkypeBulkUsersListPDto> GetBulkUserCreationFeasibilityAsync(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeBulkUsersListPDto bulkUsers);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISkypeService/CreateBulkUsers", ReplyAction="http://tempuri.org/ISkypeService/CreateBulkUsersResponse")]
        BRARENEX.Common.Provisioning.Dtos.Skype.SkypeBulkUsersListPDto CreateBulkUsers(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeBulkUsersListPDto bulkUsers);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISkypeService/CreateBulkUsers", ReplyAction="http://tempuri.org/ISkypeService/CreateBulkUsersResponse")]
        System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.Skype.SkypeBulkUsersListPDto> CreateBulkUsersAsync(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeBulkUsersListPDto bulkUsers);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISkypeService/AddResponseGroup", ReplyAction="http://tempuri.org/ISkypeService/AddResponseGroupResponse")]
        BRARENEX.Common.Provisioning.Dtos.StatusPDto AddResponseGroup(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeResponseGroupPDto group);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISkypeService/AddResponseGroup", ReplyAction="http://tempuri.org/ISkypeService/AddResponseGroupResponse")]
        System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> AddResponseGroupAsync(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeResponseGroupPDto group);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISkypeService/DeleteResponseGroup", ReplyAction="http://tempuri.org/ISkypeService/DeleteResponseGroupResponse")]
        BRARENEX.Common.Provisioning.Dtos.StatusPDto DeleteResponseGroup(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeResponseGroupPDto group);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISkypeService/DeleteResponseGroup", ReplyAction="http://tempuri.org/ISkypeService/DeleteResponseGroupResponse")]
        System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> DeleteResponseGroupAsync(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeResponseGroupPDto group);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISkypeService/UpdateResponseGroup", ReplyAction="http://tempuri.org/ISkypeService/UpdateResponseGroupResponse")]
        BRARENEX.Common.Provisioning.Dtos.StatusPDto UpdateResponseGroup(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeResponseGroupPDto group);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISkypeService/UpdateResponseGroup", ReplyAction="http://tempuri.org/ISkypeService/UpdateResponseGroupResponse")]
        System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> UpdateResponseGroupAsync(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeResponseGroupPDto group);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISkypeService/GetResponseGroup", ReplyAction="http://tempuri.org/ISkypeService/GetResponseGroupResponse")]
        BRARENEX.Common.Provisioning.Dtos.Skype.SkypeResponseGroupPDto GetResponseGroup(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeResponseGroupPDto group);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISkypeService/GetResponseGroup", ReplyAction="http://tempuri.org/ISkypeService/GetResponseGroupResponse")]
        System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.Skype.SkypeResponseGroupPDto> GetResponseGroupAsync(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeResponseGroupPDto group);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISkypeService/GetApplicationServices", ReplyAction="http://tempuri.org/ISkypeService/GetApplicationServicesResponse")]
        BRARENEX.Common.Provisioning.Dtos.Skype.SkypeApplicationServiceListPDto GetApplicationServices(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeServerSettingsPDto skypeSettingsPDto);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISkypeService/GetApplicationServices", ReplyAction="http://tempuri.org/ISkypeService/GetApplicationServicesResponse")]
        System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.Skype.SkypeApplicationServiceListPDto> GetApplicationServicesAsync(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeServerSettingsPDto skypeSettingsPDto);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISkypeService/AddResponseQueue", ReplyAction="http://tempuri.org/ISkypeService/AddResponseQueueResponse")]
        BRARENEX.Common.Provisioning.Dtos.StatusPDto AddResponseQueue(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeResponseQueuePDto queue);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISkypeService/AddResponseQueue", ReplyAction="http://tempuri.org/ISkypeService/AddResponseQueueResponse")]
        System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> AddResponseQueueAsync(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeResponseQueuePDto queue);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISkypeService/DeleteResponseQueue", ReplyAction="http://tempuri.org/ISkypeService/DeleteResponseQueueResponse")]
        BRARENEX.Common.Provisioning.Dtos.StatusPDto DeleteResponseQueue(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeResponseQueuePDto queue);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISkypeService/DeleteResponseQueue", ReplyAction="http://tempuri.org/ISkypeService/DeleteResponseQueueResponse")]
        System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> DeleteResponseQueueAsync(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeResponseQueuePDto queue);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISkypeService/UpdateResponseQueue", ReplyAction="http://tempuri.org/ISkypeService/UpdateResponseQueueResponse")]
        BRARENEX.Common.Provisioning.Dtos.StatusPDto UpdateResponseQueue(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeResponseQueuePDto queue);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISkypeService/UpdateResponseQueue", ReplyAction="http://tempuri.org/ISkypeService/UpdateResponseQueueResponse")]
        System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> UpdateResponseQueueAsync(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeResponseQueuePDto queue);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISkypeService/GetResponseQueue", ReplyAction="http://tempuri.org/ISkypeService/GetResponseQueueResponse")]
        BRARENEX.Common.Provisioning.Dtos.Skype.SkypeResponseQueuePDto GetResponseQueue(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeResponseQueuePDto queue);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISkypeService/GetResponseQueue", ReplyAction="http://tempuri.org/ISkypeService/GetResponseQueueResponse")]
        System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.Skype.SkypeResponseQueuePDto> GetResponseQueueAsync(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeResponseQueuePDto queue);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISkypeService/GetTimeZones", ReplyAction="http://tempuri.org/ISkypeService/GetTimeZonesResponse")]
        BRARENEX.Common.Provisioning.Dtos.Skype.SkypeTimeZoneListPDto GetTimeZones(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeServerSettingsPDto skypeSettingsPDto);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISkypeService/GetTimeZones", ReplyAction="http://tempuri.org/ISkypeService/GetTimeZonesResponse")]
        System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.Skype.SkypeTimeZoneListPDto> GetTimeZonesAsync(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeServerSettingsPDto skypeSettingsPDto);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISkypeService/CreateWorkflow", ReplyAction="http://tempuri.org/ISkypeService/CreateWorkflowResponse")]
        BRARENEX.Common.Provisioning.Dtos.StatusPDto CreateWorkflow(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeCreateWorkflowPDto workflow);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISkypeService/CreateWorkflow", ReplyAction="http://tempuri.org/ISkypeService/CreateWorkflowResponse")]
        System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> CreateWorkflowAsync(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeCreateWorkflowPDto workflow);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISkypeService/GetWorkflowDetails", ReplyAction="http://tempuri.org/ISkypeService/GetWorkflowDetailsResponse")]
        BRARENEX.Common.Provisioning.Dtos.Skype.SkypeWorkflowDetailsPDto GetWorkflowDetails(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeWorkflowDetailsPDto workflow);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISkypeService/GetWorkflowDetails", ReplyAction="http://tempuri.org/ISkypeService/GetWorkflowDetailsResponse")]
        System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.Skype.SkypeWorkflowDetailsPDto> GetWorkflowDetailsAsync(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeWorkflowDetailsPDto workflow);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISkypeService/UpdateWorkflowStatus", ReplyAction="http://tempuri.org/ISkypeService/UpdateWorkflowStatusResponse")]
        BRARENEX.Common.Provisioning.Dtos.StatusPDto UpdateWorkflowStatus(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeWorkflowStatusPDto workflow);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISkypeService/UpdateWorkflowStatus", ReplyAction="http://tempuri.org/ISkypeService/UpdateWorkflowStatusResponse")]
        System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> UpdateWorkflowStatusAsync(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeWorkflowStatusPDto workflow);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISkypeService/UpdateWorkflowAnonymityStatus", ReplyAction="http://tempuri.org/ISkypeService/UpdateWorkflowAnonymityStatusResponse")]
        BRARENEX.Common.Provisioning.Dtos.StatusPDto UpdateWorkflowAnonymityStatus(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeWorkflowStatusPDto workflow);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISkypeService/UpdateWorkflowAnonymityStatus", ReplyAction="http://tempuri.org/ISkypeService/UpdateWorkflowAnonymityStatusResponse")]
        System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> UpdateWorkflowAnonymityStatusAsync(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeWorkflowStatusPDto workflow);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISkypeService/UpdateWorkflowFederationStatus", ReplyAction="http://tempuri.org/ISkypeService/UpdateWorkflowFederationStatusResponse")]
        BRARENEX.Common.Provisioning.Dtos.StatusPDto UpdateWorkflowFederationStatus(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeWorkflowStatusPDto workflow);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISkypeService/UpdateWorkflowFederationStatus", ReplyAction="http://tempuri.org/ISkypeService/UpdateWorkflowFederationStatusResponse")]
        System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> UpdateWorkflowFederationStatusAsync(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeWorkflowStatusPDto workflow);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISkypeService/UpdateSkypeUserTelephonySettings", ReplyAction="http://tempuri.org/ISkypeService/UpdateSkypeUserTelephonySettingsResponse")]
        BRARENEX.Common.Provisioning.Dtos.StatusPDto UpdateSkypeUserTelephonySettings(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeUserTelephonySettingsPDto user);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISkypeService/UpdateSkypeUserTelephonySettings", ReplyAction="http://tempuri.org/ISkypeService/UpdateSkypeUserTelephonySettingsResponse")]
        System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> UpdateSkypeUserTelephonySettingsAsync(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeUserTelephonySettingsPDto user);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISkypeService/UpdateSkypeUserPolicySettings", ReplyAction="http://tempuri.org/ISkypeService/UpdateSkypeUserPolicySettingsResponse")]
        BRARENEX.Common.Provisioning.Dtos.StatusPDto UpdateSkypeUserPolicySettings(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeUserPolicySettingsPDto user);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISkypeService/UpdateSkypeUserPolicySettings", ReplyAction="http://tempuri.org/ISkypeService/UpdateSkypeUserPolicySettingsResponse")]
        System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> UpdateSkypeUserPolicySettingsAsync(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeUserPolicySettingsPDto user);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISkypeService/UpdateWorkflowIvrSettings", ReplyAction="http://tempuri.org/ISkypeService/UpdateWorkflowIvrSettingsResponse")]
        BRARENEX.Common.Provisioning.Dtos.StatusPDto UpdateWorkflowIvrSettings(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeWorkflowIvrSettingsPDto workflow);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISkypeService/UpdateWorkflowIvrSettings", ReplyAction="http://tempuri.org/ISkypeService/UpdateWorkflowIvrSettingsResponse")]
        System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> UpdateWorkflowIvrSettingsAsync(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeWorkflowIvrSettingsPDto workflow);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISkypeService/GetWorkflowIvrSettings", ReplyAction="http://tempuri.org/ISkypeService/GetWorkflowIvrSettingsResponse")]
        BRARENEX.Common.Provisioning.Dtos.Skype.SkypeWorkflowIvrSettingsPDto GetWorkflowIvrSettings(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeWorkflowIvrSettingsPDto workflow);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISkypeService/GetWorkflowIvrSettings", ReplyAction="http://tempuri.org/ISkypeService/GetWorkflowIvrSettingsResponse")]
        System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.Skype.SkypeWorkflowIvrSettingsPDto> GetWorkflowIvrSettingsAsync(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeWorkflowIvrSettingsPDto workflow);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISkypeService/UpdateWorkflowManager", ReplyAction="http://tempuri.org/ISkypeService/UpdateWorkflowManagerResponse")]
        BRARENEX.Common.Provisioning.Dtos.StatusPDto UpdateWorkflowManager(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeWorkflowManagersSettingsPDto workflow);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISkypeService/UpdateWorkflowManager", ReplyAction="http://tempuri.org/ISkypeService/UpdateWorkflowManagerResponse")]
        System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> UpdateWorkflowManagerAsync(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeWorkflowManagersSettingsPDto workflow);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISkypeService/UpdateWorkflowGeneralSettings", ReplyAction="http://tempuri.org/ISkypeService/UpdateWorkflowGeneralSettingsResponse")]
        BRARENEX.Common.Provisioning.Dtos.StatusPDto UpdateWorkflowGeneralSettings(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeWorkflowGeneralSettingsPDto workflow);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISkypeService/UpdateWorkflowGeneralSettings", ReplyAction="http://tempuri.org/ISkypeService/UpdateWorkflowGeneralSettingsResponse")]
        System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> UpdateWorkflowGeneralSettingsAsync(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeWorkflowGeneralSettingsPDto workflow);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISkypeService/UpdateWorkflowMusicOnHoldSettings", ReplyAction="http://tempuri.org/ISkypeService/UpdateWorkflowMusicOnHoldSettingsResponse")]
        BRARENEX.Common.Provisioning.Dtos.StatusPDto UpdateWorkflowMusicOnHoldSettings(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeWorkflowMusicOnHoldSettingsPDto workflow);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISkypeService/UpdateWorkflowMusicOnHoldSettings", ReplyAction="http://tempuri.org/ISkypeService/UpdateWorkflowMusicOnHoldSettingsResponse")]
        System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> UpdateWorkflowMusicOnHoldSettingsAsync(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeWorkflowMusicOnHoldSettingsPDto workflow);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISkypeService/DeleteWorkflow", ReplyAction="http://tempuri.org/ISkypeService/DeleteWorkflowResponse")]
        BRARENEX.Common.Provisioning.Dtos.StatusPDto DeleteWorkflow(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeWorkflowDeletePDto workflow);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISkypeService/DeleteWorkflow", ReplyAction="http://tempuri.org/ISkypeService/DeleteWorkflowResponse")]
        System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> DeleteWorkflowAsync(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeWorkflowDeletePDto workflow);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISkypeService/GetSipDomainUsers", ReplyAction="http://tempuri.org/ISkypeService/GetSipDomainUsersResponse")]
        BRARENEX.Common.Provisioning.Dtos.Skype.SkypeAdvancedUsersListPDto GetSipDomainUsers(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeSipDomainPDto domain);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISkypeService/GetSipDomainUsers", ReplyAction="http://tempuri.org/ISkypeService/GetSipDomainUsersResponse")]
        System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.Skype.SkypeAdvancedUsersListPDto> GetSipDomainUsersAsync(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeSipDomainPDto domain);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISkypeService/AddXmppFederatedDomain", ReplyAction="http://tempuri.org/ISkypeService/AddXmppFederatedDomainResponse")]
        BRARENEX.Common.Provisioning.Dtos.StatusPDto AddXmppFederatedDomain(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeXmppFederatedDomainPDto domain);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISkypeService/AddXmppFederatedDomain", ReplyAction="http://tempuri.org/ISkypeService/AddXmppFederatedDomainResponse")]
        System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> AddXmppFederatedDomainAsync(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeXmppFederatedDomainPDto domain);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISkypeService/UpdateXmppFederatedDomain", ReplyAction="http://tempuri.org/ISkypeService/UpdateXmppFederatedDomainResponse")]
        BRARENEX.Common.Provisioning.Dtos.StatusPDto UpdateXmppFederatedDomain(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeXmppFederatedDomainPDto domain);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISkypeService/UpdateXmppFederatedDomain", ReplyAction="http://tempuri.org/ISkypeService/UpdateXmppFederatedDomainResponse")]
        System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> UpdateXmppFederatedDomainAsync(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeXmppFederatedDomainPDto domain);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISkypeService/DeleteXmppFederatedDomain", ReplyAction="http://tempuri.org/ISkypeService/DeleteXmppFederatedDomainResponse")]
        BRARENEX.Common.Provisioning.Dtos.StatusPDto DeleteXmppFederatedDomain(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeServerSettingsPDto skypeSettingsPDto, string domain);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISkypeService/DeleteXmppFederatedDomain", ReplyAction="http://tempuri.org/ISkypeService/DeleteXmppFederatedDomainResponse")]
        System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> DeleteXmppFederatedDomainAsync(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeServerSettingsPDto skypeSettingsPDto, string domain);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISkypeService/GetXmppFederatedDomains", ReplyAction="http://tempuri.org/ISkypeService/GetXmppFederatedDomainsResponse")]
        BRARENEX.Common.Provisioning.Dtos.Skype.SkypeXmppFederatedDomainListPDto GetXmppFederatedDomains(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeServerSettingsPDto skypeSettingsPDto);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISkypeService/GetXmppFederatedDomains", ReplyAction="http://tempuri.org/ISkypeService/GetXmppFederatedDomainsResponse")]
        System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.Skype.SkypeXmppFederatedDomainListPDto> GetXmppFederatedDomainsAsync(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeServerSettingsPDto skypeSettingsPDto);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISkypeService/AddMeetingConfiguration", ReplyAction="http://tempuri.org/ISkypeService/AddMeetingConfigurationResponse")]
        BRARENEX.Common.Provisioning.Dtos.StatusPDto AddMeetingConfiguration(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeServerSettingsPDto skypeSettingsPDto, BRARENEX.Common.Provisioning.Dtos.Skype.MeetingConfigurationPDto inputPDto);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISkypeService/AddMeetingConfiguration", ReplyAction="http://tempuri.org/ISkypeService/AddMeetingConfigurationResponse")]
        System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> AddMeetingConfigurationAsync(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeServerSettingsPDto skypeSettingsPDto, BRARENEX.Common.Provisioning.Dtos.Skype.MeetingConfigurationPDto inputPDto);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISkypeService/UpdateMeetingConfiguration", ReplyAction="http://tempuri.org/ISkypeService/UpdateMeetingConfigurationResponse")]
        BRARENEX.Common.Provisioning.Dtos.StatusPDto UpdateMeetingConfiguration(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeServerSettingsPDto skypeSettingsPDto, BRARENEX.Common.Provisioning.Dtos.Skype.MeetingConfigurationPDto inputPDto);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISkypeService/UpdateMeetingConfiguration", ReplyAction="http://tempuri.org/ISkypeService/UpdateMeetingConfigurationResponse")]
        System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> UpdateMeetingConfigurationAsync(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeServerSettingsPDto skypeSettingsPDto, BRARENEX.Common.Provisioning.Dtos.Skype.MeetingConfigurationPDto inputPDto);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISkypeService/RemoveMeetingConfiguration", ReplyAction="http://tempuri.org/ISkypeService/RemoveMeetingConfigurationResponse")]
        BRARENEX.Common.Provisioning.Dtos.StatusPDto RemoveMeetingConfiguration(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeServerSettingsPDto skypeSettingsPDto, string siteName);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISkypeService/RemoveMeetingConfiguration", ReplyAction="http://tempuri.org/ISkypeService/RemoveMeetingConfigurationResponse")]
        System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> RemoveMeetingConfigurationAsync(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeServerSettingsPDto skypeSettingsPDto, string siteName);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISkypeService/GetMeetingConfigurations", ReplyAction="http://tempuri.org/ISkypeService/GetMeetingConfigurationsResponse")]
        BRARENEX.Common.Provisioning.Dtos.Skype.MeetingConfigurationListPDto GetMeetingConfigurations(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeServerSettingsPDto skypeSettingsPDto);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISkypeService/GetMeetingConfigurations", ReplyAction="http://tempuri.org/ISkypeService/GetMeetingConfigurationsResponse")]
        System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.Skype.MeetingConfigurationListPDto> GetMeetingConfigurationsAsync(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeServerSettingsPDto skypeSettingsPDto);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISkypeService/GetAllDialPlanPolicies", ReplyAction="http://tempuri.org/ISkypeService/GetAllDialPlanPoliciesResponse")]
        BRARENEX.Common.Provisioning.Dtos.Skype.DialPlanPolicyListPDto GetAllDialPlanPolicies(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeServerSettingsPDto skypeSettingsPDto);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISkypeService/GetAllDialPlanPolicies", ReplyAction="http://tempuri.org/ISkypeService/GetAllDialPlanPoliciesResponse")]
        System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.Skype.DialPlanPolicyListPDto> GetAllDialPlanPoliciesAsync(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeServerSettingsPDto skypeSettingsPDto);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISkypeService/AddDialPlanPolicy", ReplyAction="http://tempuri.org/ISkypeService/AddDialPlanPolicyResponse")]
        BRARENEX.Common.Provisioning.Dtos.StatusPDto AddDialPlanPolicy(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeServerSettingsPDto skypeSettingsPDto, BRARENEX.Common.Provisioning.Dtos.Skype.DialPlanPolicyPDto inputPDto);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISkypeService/AddDialPlanPolicy", ReplyAction="http://tempuri.org/ISkypeService/AddDialPlanPolicyResponse")]
        System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> AddDialPlanPolicyAsync(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeServerSettingsPDto skypeSettingsPDto, BRARENEX.Common.Provisioning.Dtos.Skype.DialPlanPolicyPDto inputPDto);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISkypeService/UpdateDialPlanPolicy", ReplyAction="http://tempuri.org/ISkypeService/UpdateDialPlanPolicyResponse")]
        BRARENEX.Common.Provisioning.Dtos.StatusPDto UpdateDialPlanPolicy(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeServerSettingsPDto skypeSettingsPDto, BRARENEX.Common.Provisioning.Dtos.Skype.DialPlanPolicyPDto inputPDto);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISkypeService/UpdateDialPlanPolicy", ReplyAction="http://tempuri.org/ISkypeService/UpdateDialPlanPolicyResponse")]
        System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> UpdateDialPlanPolicyAsync(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeServerSettingsPDto skypeSettingsPDto, BRARENEX.Common.Provisioning.Dtos.Skype.DialPlanPolicyPDto inputPDto);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISkypeService/RemoveDialPlanPolicy", ReplyAction="http://tempuri.org/ISkypeService/RemoveDialPlanPolicyResponse")]
        BRARENEX.Common.Provisioning.Dtos.StatusPDto RemoveDialPlanPolicy(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeServerSettingsPDto skypeSettingsPDto, string name);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISkypeService/RemoveDialPlanPolicy", ReplyAction="http://tempuri.org/ISkypeService/RemoveDialPlanPolicyResponse")]
        System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> RemoveDialPlanPolicyAsync(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeServerSettingsPDto skypeSettingsPDto, string name);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISkypeService/GetDialPlanPolicyNormalizationRules", ReplyAction="http://tempuri.org/ISkypeService/GetDialPlanPolicyNormalizationRulesResponse")]
        BRARENEX.Common.Provisioning.Dtos.Skype.NormalizationRulesListPDto GetDialPlanPolicyNormalizationRules(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeServerSettingsPDto skypeSettingsPDto, string dialplanName);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISkypeService/GetDialPlanPolicyNormalizationRules", ReplyAction="http://tempuri.org/ISkypeService/GetDialPlanPolicyNormalizationRulesResponse")]
        System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.Skype.NormalizationRulesListPDto> GetDialPlanPolicyNormalizationRulesAsync(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeServerSettingsPDto skypeSettingsPDto, string dialplanName);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISkypeService/UpdateDialPlanNormalizationRule", ReplyAction="http://tempuri.org/ISkypeService/UpdateDialPlanNormalizationRuleResponse")]
        BRARENEX.Common.Provisioning.Dtos.StatusPDto UpdateDialPlanNormalizationRule(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeServerSettingsPDto skypeSettingsPDto, BRARENEX.Common.Provisioning.Dtos.Skype.NormalizationRulesPDto inputPDto);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISkypeService/UpdateDialPlanNormalizationRule", ReplyAction="http://tempuri.org/ISkypeService/UpdateDialPlanNormalizationRuleResponse")]
        System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> UpdateDialPlanNormalizationRuleAsync(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeServerSettingsPDto skypeSettingsPDto, BRARENEX.Common.Provisioning.Dtos.Skype.NormalizationRulesPDto inputPDto);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISkypeService/GetAllMobilityPolicies", ReplyAction="http://tempuri.org/ISkypeService/GetAllMobilityPoliciesResponse")]
        BRARENEX.Common.Provisioning.Dtos.Skype.MobilityPolicyListPDto GetAllMobilityPolicies(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeServerSettingsPDto skypeSettingsPDto);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISkypeService/GetAllMobilityPolicies", ReplyAction="http://tempuri.org/ISkypeService/GetAllMobilityPoliciesResponse")]
        System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.Skype.MobilityPolicyListPDto> GetAllMobilityPoliciesAsync(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeServerSettingsPDto skypeSettingsPDto);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISkypeService/AddMobilityPolicy", ReplyAction="http://tempuri.org/ISkypeService/AddMobilityPolicyResponse")]
        BRARENEX.Common.Provisioning.Dtos.StatusPDto AddMobilityPolicy(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeServerSettingsPDto skypeSettingsPDto, BRARENEX.Common.Provisioning.Dtos.Skype.MobilityPolicyPDto inputPDto);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISkypeService/AddMobilityPolicy", ReplyAction="http://tempuri.org/ISkypeService/AddMobilityPolicyResponse")]
        System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> AddMobilityPolicyAsync(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeServerSettingsPDto skypeSettingsPDto, BRARENEX.Common.Provisioning.Dtos.Skype.MobilityPolicyPDto inputPDto);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISkypeService/UpdateMobilityPolicy", ReplyAction="http://tempuri.org/ISkypeService/UpdateMobilityPolicyResponse")]
        BRARENEX.Common.Provisioning.Dtos.StatusPDto UpdateMobilityPolicy(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeServerSettingsPDto skypeSettingsPDto, BRARENEX.Common.Provisioning.Dtos.Skype.MobilityPolicyPDto inputPDto);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISkypeService/UpdateMobilityPolicy", ReplyAction="http://tempuri.org/ISkypeService/UpdateMobilityPolicyResponse")]
        System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> UpdateMobilityPolicyAsync(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeServerSettingsPDto skypeSettingsPDto, BRARENEX.Common.Provisioning.Dtos.Skype.MobilityPolicyPDto inputPDto);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISkypeService/RemoveMobilityPolicy", ReplyAction="http://tempuri.org/ISkypeService/RemoveMobilityPolicyResponse")]
        BRARENEX.Common.Provisioning.Dtos.StatusPDto RemoveMobilityPolicy(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeServerSettingsPDto skypeSettingsPDto, string name);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISkypeService/RemoveMobilityPolicy", ReplyAction="http://tempuri.org/ISkypeService/RemoveMobilityPolicyResponse")]
        System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> RemoveMobilityPolicyAsync(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeServerSettingsPDto skypeSettingsPDto, string name);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISkypeService/GetAllConferencingPolicies", ReplyAction="http://tempuri.org/ISkypeService/GetAllConferencingPoliciesResponse")]
        BRARENEX.Common.Provisioning.Dtos.Skype.ConferencingPolicyListPDto GetAllConferencingPolicies(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeServerSettingsPDto skypeSettingsPDto);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISkypeService/GetAllConferencingPolicies", ReplyAction="http://tempuri.org/ISkypeService/GetAllConferencingPoliciesResponse")]
        System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.Skype.ConferencingPolicyListPDto> GetAllConferencingPoliciesAsync(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeServerSettingsPDto skypeSettingsPDto);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISkypeService/AddConferencingPolicy", ReplyAction="http://tempuri.org/ISkypeService/AddConferencingPolicyResponse")]
        BRARENEX.Common.Provisioning.Dtos.StatusPDto AddConferencingPolicy(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeServerSettingsPDto skypeSettingsPDto, BRARENEX.Common.Provisioning.Dtos.Skype.ConferencingPolicyPDto inputPDto);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISkypeService/AddConferencingPolicy", ReplyAction="http://tempuri.org/ISkypeService/AddConferencingPolicyResponse")]
        System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> AddConferencingPolicyAsync(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeServerSettingsPDto skypeSettingsPDto, BRARENEX.Common.Provisioning.Dtos.Skype.ConferencingPolicyPDto inputPDto);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISkypeService/UpdateConferencingPolicy", ReplyAction="http://tempuri.org/ISkypeService/UpdateConferencingPolicyResponse")]
        BRARENEX.Common.Provisioning.Dtos.StatusPDto UpdateConferencingPolicy(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeServerSettingsPDto skypeSettingsPDto, BRARENEX.Common.Provisioning.Dtos.Skype.ConferencingPolicyPDto inputPDto);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISkypeService/UpdateConferencingPolicy", ReplyAction="http://tempuri.org/ISkypeService/UpdateConferencingPolicyResponse")]
        System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> UpdateConferencingPolicyAsync(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeServerSettingsPDto skypeSettingsPDto, BRARENEX.Common.Provisioning.Dtos.Skype.ConferencingPolicyPDto inputPDto);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISkypeService/RemoveConferencingPolicy", ReplyAction="http://tempuri.org/ISkypeService/RemoveConferencingPolicyResponse")]
        BRARENEX.Common.Provisioning.Dtos.StatusPDto RemoveConferencingPolicy(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeServerSettingsPDto skypeSettingsPDto, string name);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISkypeService/RemoveConferencingPolicy", ReplyAction="http://tempuri.org/ISkypeService/RemoveConferencingPolicyResponse")]
        System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> RemoveConferencingPolicyAsync(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeServerSettingsPDto skypeSettingsPDto, string name);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISkypeService/GetAllPersistentChatPolicies", ReplyAction="http://tempuri.org/ISkypeService/GetAllPersistentChatPoliciesResponse")]
        BRARENEX.Common.Provisioning.Dtos.Skype.PersistentChatPolicyListPDto GetAllPersistentChatPolicies(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeServerSettingsPDto skypeSettingsPDto);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISkypeService/GetAllPersistentChatPolicies", ReplyAction="http://tempuri.org/ISkypeService/GetAllPersistentChatPoliciesResponse")]
        System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.Skype.PersistentChatPolicyListPDto> GetAllPersistentChatPoliciesAsync(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeServerSettingsPDto skypeSettingsPDto);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISkypeService/AddPersistentChatPolicy", ReplyAction="http://tempuri.org/ISkypeService/AddPersistentChatPolicyResponse")]
        BRARENEX.Common.Provisioning.Dtos.StatusPDto AddPersistentChatPolicy(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeServerSettingsPDto skypeSettingsPDto, BRARENEX.Common.Provisioning.Dtos.Skype.PersistentChatPolicyPDto inputPDto);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISkypeService/AddPersistentChatPolicy", ReplyAction="http://tempuri.org/ISkypeService/AddPersistentChatPolicyResponse")]
        System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> AddPersistentChatPolicyAsync(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeServerSettingsPDto skypeSettingsPDto, BRARENEX.Common.Provisioning.Dtos.Skype.PersistentChatPolicyPDto inputPDto);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISkypeService/UpdatePersistentChatPolicy", ReplyAction="http://tempuri.org/ISkypeService/UpdatePersistentChatPolicyResponse")]
        BRARENEX.Common.Provisioning.Dtos.StatusPDto UpdatePersistentChatPolicy(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeServerSettingsPDto skypeSettingsPDto, BRARENEX.Common.Provisioning.Dtos.Skype.PersistentChatPolicyPDto inputPDto);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISkypeService/UpdatePersistentChatPolicy", ReplyAction="http://tempuri.org/ISkypeService/UpdatePersistentChatPolicyResponse")]
        System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> UpdatePersistentChatPolicyAsync(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeServerSettingsPDto skypeSettingsPDto, BRARENEX.Common.Provisioning.Dtos.Skype.PersistentChatPolicyPDto inputPDto);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISkypeService/RemovePersistentChatPolicy", ReplyAction="http://tempuri.org/ISkypeService/RemovePersistentChatPolicyResponse")]
        BRARENEX.Common.Provisioning.Dtos.StatusPDto RemovePersistentChatPolicy(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeServerSettingsPDto skypeSettingsPDto, string name);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISkypeService/RemovePersistentChatPolicy", ReplyAction="http://tempuri.org/ISkypeService/RemovePersistentChatPolicyResponse")]
        System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> RemovePersistentChatPolicyAsync(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeServerSettingsPDto skypeSettingsPDto, string name);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISkypeService/GetAllArchivingPolicies", ReplyAction="http://tempuri.org/ISkypeService/GetAllArchivingPoliciesResponse")]
        BRARENEX.Common.Provisioning.Dtos.Skype.ArchivingPolicyListPDto GetAllArchivingPolicies(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeServerSettingsPDto skypeSettingsPDto);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISkypeService/GetAllArchivingPolicies", ReplyAction="http://tempuri.org/ISkypeService/GetAllArchivingPoliciesResponse")]
        System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.Skype.ArchivingPolicyListPDto> GetAllArchivingPoliciesAsync(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeServerSettingsPDto skypeSettingsPDto);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISkypeService/AddArchivingPolicy", ReplyAction="http://tempuri.org/ISkypeService/AddArchivingPolicyResponse")]
        BRARENEX.Common.Provisioning.Dtos.StatusPDto AddArchivingPolicy(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeServerSettingsPDto skypeSettingsPDto, BRARENEX.Common.Provisioning.Dtos.Skype.ArchivingPolicyPDto inputPDto);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISkypeService/AddArchivingPolicy", ReplyAction="http://tempuri.org/ISkypeService/AddArchivingPolicyResponse")]
        System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> AddArchivingPolicyAsync(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeServerSettingsPDto skypeSettingsPDto, BRARENEX.Common.Provisioning.Dtos.Skype.ArchivingPolicyPDto inputPDto);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISkypeService/UpdateArchivingPolicy", ReplyAction="http://tempuri.org/ISkypeService/UpdateArchivingPolicyResponse")]
        BRARENEX.Common.Provisioning.Dtos.StatusPDto UpdateArchivingPolicy(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeServerSettingsPDto skypeSettingsPDto, BRARENEX.Common.Provisioning.Dtos.Skype.ArchivingPolicyPDto inputPDto);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISkypeService/UpdateArchivingPolicy", ReplyAction="http://tempuri.org/ISkypeService/UpdateArchivingPolicyResponse")]
        System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> UpdateArchivingPolicyAsync(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeServerSettingsPDto skypeSettingsPDto, BRARENEX.Common.Provisioning.Dtos.Skype.ArchivingPolicyPDto inputPDto);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISkypeService/RemoveArchivingPolicy", ReplyAction="http://tempuri.org/ISkypeService/RemoveArchivingPolicyResponse")]
        BRARENEX.Common.Provisioning.Dtos.StatusPDto RemoveArchivingPolicy(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeServerSettingsPDto skypeSettingsPDto, string name);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISkypeService/RemoveArchivingPolicy", ReplyAction="http://tempuri.org/ISkypeService/RemoveArchivingPolicyResponse")]
        System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> RemoveArchivingPolicyAsync(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeServerSettingsPDto skypeSettingsPDto, string name);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISkypeService/GetAllPinPolicies", ReplyAction="http://tempuri.org/ISkypeService/GetAllPinPoliciesResponse")]
        BRARENEX.Common.Provisioning.Dtos.Skype.PinPolicyListPDto GetAllPinPolicies(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeServerSettingsPDto skypeSettingsPDto);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISkypeService/GetAllPinPolicies", ReplyAction="http://tempuri.org/ISkypeService/GetAllPinPoliciesResponse")]
        System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.Skype.PinPolicyListPDto> GetAllPinPoliciesAsync(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeServerSettingsPDto skypeSettingsPDto);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISkypeService/AddPinPolicy", ReplyAction="http://tempuri.org/ISkypeService/AddPinPolicyResponse")]
        BRARENEX.Common.Provisioning.Dtos.StatusPDto AddPinPolicy(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeServerSettingsPDto skypeSettingsPDto, BRARENEX.Common.Provisioning.Dtos.Skype.PinPolicyPDto inputPDto);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISkypeService/AddPinPolicy", ReplyAction="http://tempuri.org/ISkypeService/AddPinPolicyResponse")]
        System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> AddPinPolicyAsync(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeServerSettingsPDto skypeSettingsPDto, BRARENEX.Common.Provisioning.Dtos.Skype.PinPolicyPDto inputPDto);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISkypeService/UpdatePinPolicy", ReplyAction="http://tempuri.org/ISkypeService/UpdatePinPolicyResponse")]
        BRARENEX.Common.Provisioning.Dtos.StatusPDto UpdatePinPolicy(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeServerSettingsPDto skypeSettingsPDto, BRARENEX.Common.Provisioning.Dtos.Skype.PinPolicyPDto inputPDto);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISkypeService/UpdatePinPolicy", ReplyAction="http://tempuri.org/ISkypeService/UpdatePinPolicyResponse")]
        System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> UpdatePinPolicyAsync(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeServerSettingsPDto skypeSettingsPDto, BRARENEX.Common.Provisioning.Dtos.Skype.PinPolicyPDto inputPDto);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISkypeService/RemovePinPolicy", ReplyAction="http://tempuri.org/ISkypeService/RemovePinPolicyResponse")]
        BRARENEX.Common.Provisioning.Dtos.StatusPDto RemovePinPolicy(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeServerSettingsPDto skypeSettingsPDto, string name);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISkypeService/RemovePinPolicy", ReplyAction="http://tempuri.org/ISkypeService/RemovePinPolicyResponse")]
        System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> RemovePinPolicyAsync(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeServerSettingsPDto skypeSettingsPDto, string name);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISkypeService/GetPstnUsage", ReplyAction="http://tempuri.org/ISkypeService/GetPstnUsageResponse")]
        BRARENEX.Common.Provisioning.Dtos.Skype.PstnUsageListPDto GetPstnUsage(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeServerSettingsPDto skypeSettingsPDto);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISkypeService/GetPstnUsage", ReplyAction="http://tempuri.org/ISkypeService/GetPstnUsageResponse")]
        System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.Skype.PstnUsageListPDto> GetPstnUsageAsync(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeServerSettingsPDto skypeSettingsPDto);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISkypeService/GetAllLocationPolicies", ReplyAction="http://tempuri.org/ISkypeService/GetAllLocationPoliciesResponse")]
        BRARENEX.Common.Provisioning.Dtos.Skype.LocationPolicyListPDto GetAllLocationPolicies(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeServerSettingsPDto skypeSettingsPDto);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISkypeService/GetAllLocationPolicies", ReplyAction="http://tempuri.org/ISkypeService/GetAllLocationPoliciesResponse")]
        System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.Skype.LocationPolicyListPDto> GetAllLocationPoliciesAsync(BRARENEX.Common.Provisioning.Dtos.Skype.SkypeServerSettingsPDto skypeSettingsPDto);
    }
}
