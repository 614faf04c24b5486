// Rebuilt from the operations of ExchangeServerServiceClient (the generated contract was not in the first commit): same signatures, svcutil's tempuri Action names.
using BRARENEX.Common.Provisioning.Dtos;
using BRARENEX.Common.Provisioning.Dtos.ActiveDirectory;
using BRARENEX.Common.Provisioning.Dtos.Exchange;

namespace BRARENEX.Provisioning.Endpoints.ExchangeServerService {
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="ExchangeServerService.IExchangeServerService")]
    public partial interface IExchangeServerService {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/UpdateBulkUserOWAPolicySettings", ReplyAction="http://tempuri.org/IExchangeServerService/UpdateBulkUserOWAPolicySettingsResponse")]
        BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeBulkUpdateUserListPDto UpdateBulkUserOWAPolicySettings(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeBulkUpdateUserListPDto mailboxInfo);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/UpdateBulkUserOWAPolicySettings", ReplyAction="http://tempuri.org/IExchangeServerService/UpdateBulkUserOWAPolicySettingsResponse")]
        System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeBulkUpdateUserListPDto> UpdateBulkUserOWAPolicySettingsAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeBulkUpdateUserListPDto mailboxInfo);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/GetOWAPolicySetting", ReplyAction="http://tempuri.org/IExchangeServerService/GetOWAPolicySettingResponse")]
        BRARENEX.Common.Provisioning.Dtos.Exchange.OWAMailboxPolicyPDto GetOWAPolicySetting(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangePolicySettingPDto policyPDto);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/GetOWAPolicySetting", ReplyAction="http://tempuri.org/IExchangeServerService/GetOWAPolicySettingResponse")]
        System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.Exchange.OWAMailboxPolicyPDto> GetOWAPolicySettingAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangePolicySettingPDto policyPDto);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/UpdateBulkUserASyncPolicySettings", ReplyAction="http://tempuri.org/IExchangeServerService/UpdateBulkUserASyncPolicySettingsResponse")]
        BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeBulkUpdateUserListPDto UpdateBulkUserASyncPolicySettings(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeBulkUpdateUserListPDto mailboxInfo);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/UpdateBulkUserASyncPolicySettings", ReplyAction="http://tempuri.org/IExchangeServerService/UpdateBulkUserASyncPolicySettingsResponse")]
        System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeBulkUpdateUserListPDto> UpdateBulkUserASyncPolicySettingsAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeBulkUpdateUserListPDto mailboxInfo);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/CreateMailflowRule", ReplyAction="http://tempuri.org/IExchangeServerService/CreateMailflowRuleResponse")]
        BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailflowPDto CreateMailflowRule(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailflowPDto mailflowRule);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/CreateMailflowRule", ReplyAction="http://tempuri.org/IExchangeServerService/CreateMailflowRuleResponse")]
        System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailflowPDto> CreateMailflowRuleAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailflowPDto mailflowRule);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/GetMailflowRule", ReplyAction="http://tempuri.org/IExchangeServerService/GetMailflowRuleResponse")]
        BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailflowPDto GetMailflowRule(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailflowPDto mailflowRule);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/GetMailflowRule", ReplyAction="http://tempuri.org/IExchangeServerService/GetMailflowRuleResponse")]
        System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailflowPDto> GetMailflowRuleAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailflowPDto mailflowRule);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/DeleteMailflowRule", ReplyAction="http://tempuri.org/IExchangeServerService/DeleteMailflowRuleResponse")]
        BRARENEX.Common.Provisioning.Dtos.StatusPDto DeleteMailflowRule(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailflowPDto mailflowRule);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/DeleteMailflowRule", ReplyAction="http://tempuri.org/IExchangeServerService/DeleteMailflowRuleResponse")]
        System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> DeleteMailflowRuleAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailflowPDto mailflowRule);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/EnableDisableMailFlowRule", ReplyAction="http://tempuri.org/IExchangeServerService/EnableDisableMailFlowRuleResponse")]
        BRARENEX.Common.Provisioning.Dtos.StatusPDto EnableDisableMailFlowRule(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailflowPDto mailflowRule);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/EnableDisableMailFlowRule", ReplyAction="http://tempuri.org/IExchangeServerService/EnableDisableMailFlowRuleResponse")]
        System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> EnableDisableMailFlowRuleAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailflowPDto mailflowRule);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/CheckDisabledMbxExists", ReplyAction="http://tempuri.org/IExchangeServerService/CheckDisabledMbxExistsResponse")]
        BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailboxDetailsPDto CheckDisabledMbxExists(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailboxSettingsPDto mailboxPDto);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/CheckDisabledMbxExists", ReplyAction="http://tempuri.org/IExchangeServerService/CheckDisabledMbxExistsResponse")]
        System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailboxDetailsPDto> CheckDisabledMbxExistsAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailboxSettingsPDto mailboxPDto);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/RemoveDelegatesForResourceMailbox", ReplyAction="http://tempuri.org/IExchangeServerService/RemoveDelegatesForResourceMailboxResponse")]
        BRARENEX.Common.Provisioning.Dtos.StatusPDto RemoveDelegatesForResourceMailbox(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailboxSettingsPDto exgMbxMailboxSettingsPDto, BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeRecipientListPDto toUsers);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/RemoveDelegatesForResourceMailbox", ReplyAction="http://tempuri.org/IExchangeServerService/RemoveDelegatesForResourceMailboxResponse")]
        System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> RemoveDelegatesForResourceMailboxAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailboxSettingsPDto exgMbxMailboxSettingsPDto, BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeRecipientListPDto toUsers);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/AddResourceMailboxBookInPolicyRequest", ReplyAction="http://tempuri.org/IExchangeServerService/AddResourceMailboxBookInPolicyRequestResponse")]
        BRARENEX.Common.Provisioning.Dtos.StatusPDto AddResourceMailboxBookInPolicyRequest(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailboxSettingsPDto mbxSettingsPDto, BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeRecipientListPDto toUsers);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/AddResourceMailboxBookInPolicyRequest", ReplyAction="http://tempuri.org/IExchangeServerService/AddResourceMailboxBookInPolicyRequestResponse")]
        System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> AddResourceMailboxBookInPolicyRequestAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailboxSettingsPDto mbxSettingsPDto, BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeRecipientListPDto toUsers);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/GetResourceMailboxBookInPolicyUsers", ReplyAction="http://tempuri.org/IExchangeServerService/GetResourceMailboxBookInPolicyUsersResponse")]
        BRARENEX.Common.Provisioning.Dtos.Exchange.PolicyUserListPDto GetResourceMailboxBookInPolicyUsers(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailboxSettingsPDto mbxSettingsPDto);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/GetResourceMailboxBookInPolicyUsers", ReplyAction="http://tempuri.org/IExchangeServerService/GetResourceMailboxBookInPolicyUsersResponse")]
        System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.Exchange.PolicyUserListPDto> GetResourceMailboxBookInPolicyUsersAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailboxSettingsPDto mbxSettingsPDto);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/RemoveResourceMailboxBookInPolicyUsers", ReplyAction="http://tempuri.org/IExchangeServerService/RemoveResourceMailboxBookInPolicyUsersResponse")]
        BRARENEX.Common.Provisioning.Dtos.StatusPDto RemoveResourceMailboxBookInPolicyUsers(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailboxSettingsPDto mbxSettingsPDto, BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeRecipientListPDto toUsers);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/RemoveResourceMailboxBookInPolicyUsers", ReplyAction="http://tempuri.org/IExchangeServerService/RemoveResourceMailboxBookInPolicyUsersResponse")]
        System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> RemoveResourceMailboxBookInPolicyUsersAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailboxSettingsPDto mbxSettingsPDto, BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeRecipientListPDto toUsers);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/AddResourceMailboxRequestInPolicyUsers", ReplyAction="http://tempuri.org/IExchangeServerService/AddResourceMailboxRequestInPolicyUsersResponse")]
        BRARENEX.Common.Provisioning.Dtos.StatusPDto AddResourceMailboxRequestInPolicyUsers(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailboxSettingsPDto mbxSettingsPDto, BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeRecipientListPDto toUsers);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/AddResourceMailboxRequestInPolicyUsers", ReplyAction="http://tempuri.org/IExchangeServerService/AddResourceMailboxRequestInPolicyUsersResponse")]
        System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> AddResourceMailboxRequestInPolicyUsersAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailboxSettingsPDto mbxSettingsPDto, BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeRecipientListPDto toUsers);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/GetResourceMailboxRequestInPolicyUsers", ReplyAction="http://tempuri.org/IExchangeServerService/GetResourceMailboxRequestInPolicyUsersResponse")]
        BRARENEX.Common.Provisioning.Dtos.Exchange.PolicyUserListPDto GetResourceMailboxRequestInPolicyUsers(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailboxSettingsPDto mbxSettingsPDto);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/GetResourceMailboxRequestInPolicyUsers", ReplyAction="http://tempuri.org/IExchangeServerService/GetResourceMailboxRequestInPolicyUsersResponse")]
        System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.Exchange.PolicyUserListPDto> GetResourceMailboxRequestInPolicyUsersAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailboxSettingsPDto mbxSettingsPDto);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/RemoveResourceMailboxRequestInPolicyUsers", ReplyAction="http://tempuri.org/IExchangeServerService/RemoveResourceMailboxRequestInPolicyUsersResponse")]
        BRARENEX.Common.Provisioning.Dtos.StatusPDto RemoveResourceMailboxRequestInPolicyUsers(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailboxSettingsPDto mbxSettingsPDto, BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeRecipientListPDto toUsers);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/RemoveResourceMailboxRequestInPolicyUsers", ReplyAction="http://tempuri.org/IExchangeServerService/RemoveResourceMailboxRequestInPolicyUsersResponse")]
        System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> RemoveResourceMailboxRequestInPolicyUsersAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailboxSettingsPDto mbxSettingsPDto, BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeRecipientListPDto toUsers);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/AddResourceMailboxOutPolicyUsers", ReplyAction="http://tempuri.org/IExchangeServerService/AddResourceMailboxOutPolicyUsersResponse")]
        BRARENEX.Common.Provisioning.Dtos.StatusPDto AddResourceMailboxOutPolicyUsers(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailboxSettingsPDto mbxSettingsPDto, BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeRecipientListPDto toUsers);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/AddResourceMailboxOutPolicyUsers", ReplyAction="http://tempuri.org/IExchangeServerService/AddResourceMailboxOutPolicyUsersResponse")]
        System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> AddResourceMailboxOutPolicyUsersAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailboxSettingsPDto mbxSettingsPDto, BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeRecipientListPDto toUsers);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/GetResourceMailboxOutPolicyUsers", ReplyAction="http://tempuri.org/IExchangeServerService/GetResourceMailboxOutPolicyUsersResponse")]
        BRARENEX.Common.Provisioning.Dtos.Exchange.PolicyUserListPDto GetResourceMailboxOutPolicyUsers(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailboxSettingsPDto mbxSettingsPDto);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/GetResourceMailboxOutPolicyUsers", ReplyAction="http://tempuri.org/IExchangeServerService/GetResourceMailboxOutPolicyUsersResponse")]
        System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.Exchange.PolicyUserListPDto> GetResourceMailboxOutPolicyUsersAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailboxSettingsPDto mbxSettingsPDto);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/RemoveResourceMailboxOutPolicyUsers", ReplyAction="http://tempuri.org/IExchangeServerService/RemoveResourceMailboxOutPolicyUsersResponse")]
        BRARENEX.Common.Provisioning.Dtos.StatusPDto RemoveResourceMailboxOutPolicyUsers(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailboxSettingsPDto mbxSettingsPDto, BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeRecipientListPDto toUsers);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/RemoveResourceMailboxOutPolicyUsers", ReplyAction="http://tempuri.org/IExchangeServerService/RemoveResourceMailboxOutPolicyUsersResponse")]
        System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> RemoveResourceMailboxOutPolicyUsersAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailboxSettingsPDto mbxSettingsPDto, BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeRecipientListPDto toUsers);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/UpdateResourceMaiboxPolicySettings", ReplyAction="http://tempuri.org/IExchangeServerService/UpdateResourceMaiboxPolicySettingsResponse")]
        BRARENEX.Common.Provisioning.Dtos.StatusPDto UpdateResourceMaiboxPolicySettings(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailboxSettingsPDto exgMbxMailboxSettingsPDto, BRARENEX.Common.Provisioning.Dtos.Exchange.ResourceMailboxPropertiesPDto oProperties);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/UpdateResourceMaiboxPolicySettings", ReplyAction="http://tempuri.org/IExchangeServerService/UpdateResourceMaiboxPolicySettingsResponse")]
        System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> UpdateResourceMaiboxPolicySettingsAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailboxSettingsPDto exgMbxMailboxSettingsPDto, BRARENEX.Common.Provisioning.Dtos.Exchange.ResourceMailboxPropertiesPDto oProperties);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/GetResourceMaiboxPolicySettings", ReplyAction="http://tempuri.org/IExchangeServerService/GetResourceMaiboxPolicySettingsResponse")]
        BRARENEX.Common.Provisioning.Dtos.Exchange.ResourceMailboxPropertiesPDto GetResourceMaiboxPolicySettings(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailboxSettingsPDto exgMbxMailboxSettingsPDto);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/GetResourceMaiboxPolicySettings", ReplyAction="http://tempuri.org/IExchangeServerService/GetResourceMaiboxPolicySettingsResponse")]
        System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.Exchange.ResourceMailboxPropertiesPDto> GetResourceMaiboxPolicySettingsAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailboxSettingsPDto exgMbxMailboxSettingsPDto);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/CreateExchangeDatabaseEx", ReplyAction="http://tempuri.org/IExchangeServerService/CreateExchangeDatabaseExResponse")]
        BRARENEX.Common.Provisioning.Dtos.StatusPDto CreateExchangeDatabaseEx(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeDatabasePDto mbxDatbasePDto);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/CreateExchangeDatabaseEx", ReplyAction="http://tempuri.org/IExchangeServerService/CreateExchangeDatabaseExResponse")]
        System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> CreateExchangeDatabaseExAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeDatabasePDto mbxDatbasePDto);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/DeleteExchangeDatabase", ReplyAction="http://tempuri.org/IExchangeServerService/DeleteExchangeDatabaseResponse")]
        BRARENEX.Common.Provisioning.Dtos.StatusPDto DeleteExchangeDatabase(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeDatabasePDto mbxDatbasePDto);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/DeleteExchangeDatabase", ReplyAction="http://tempuri.org/IExchangeServerService/DeleteExchangeDatabaseResponse")]
        System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> DeleteExchangeDatabaseAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeDatabasePDto mbxDatbasePDto);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/MountExchangeDatabase", ReplyAction="http://tempuri.org/IExchangeServerService/MountExchangeDatabaseResponse")]
        BRARENEX.Common.Provisioning.Dtos.StatusPDto MountExchangeDatabase(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeDatabasePDto mbxDatbasePDto);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/MountExchangeDatabase", ReplyAction="http://tempuri.org/IExchangeServerService/MountExchangeDatabaseResponse")]
        System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> MountExchangeDatabaseAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeDatabasePDto mbxDatbasePDto);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/DismountExchangeDatabase", ReplyAction="http://tempuri.org/IExchangeServerService/DismountExchangeDatabaseResponse")]
        BRARENEX.Common.Provisioning.Dtos.StatusPDto DismountExchangeDatabase(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeDatabasePDto mbxDatbasePDto);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/DismountExchangeDatabase", ReplyAction="http://tempuri.org/IExchangeServerService/DismountExchangeDatabaseResponse")]
        System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> DismountExchangeDatabaseAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeDatabasePDto mbxDatbasePDto);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/SyncOrgMailboxDatabase", ReplyAction="http://tempuri.org/IExchangeServerService/SyncOrgMailboxDatabaseResponse")]
        BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeOrganizationListPDto SyncOrgMailboxDatabase(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeOrganizationListPDto orgLis);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/SyncOrgMailboxDatabase", ReplyAction="http://tempuri.org/IExchangeServerService/SyncOrgMailboxDatabaseResponse")]
        System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeOrganizationListPDto> SyncOrgMailboxDatabaseAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeOrganizationListPDto orgLis);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/CreateGenericReport", ReplyAction="http://tempuri.org/IExchangeServerService/CreateGenericReportResponse")]
        BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeGenericReportListPDto CreateGenericReport(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeGenericReportInputPDto exgGenericReportPDto);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/CreateGenericReport", ReplyAction="http://tempuri.org/IExchangeServerService/CreateGenericReportResponse")]
        System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeGenericReportListPDto> CreateGenericReportAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeGenericReportInputPDto exgGenericReportPDto);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/GetUserListWithProtocolDetails", ReplyAction="http://tempuri.org/IExchangeServerService/GetUserListWithProtocolDetailsResponse")]
        BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailboxesProtocolListPDto GetUserListWithProtocolDetails(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeOrganizationPDto orgDetails);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/GetUserListWithProtocolDetails", ReplyAction="http://tempuri.org/IExchangeServerService/GetUserListWithProtocolDetailsResponse")]
        System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailboxesProtocolListPDto> GetUserListWithProtocolDetailsAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeOrganizationPDto orgDetails);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/GetUserWithProtocolDetails", ReplyAction="http://tempuri.org/IExchangeServerService/GetUserWithProtocolDetailsResponse")]
        BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailboxProtocolPDto GetUserWithProtocolDetails(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeOrganizationPDto orgDetails);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/GetUserWithProtocolDetails", ReplyAction="http://tempuri.org/IExchangeServerService/GetUserWithProtocolDetailsResponse")]
        System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailboxProtocolPDto> GetUserWithProtocolDetailsAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeOrganizationPDto orgDetails);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/GetMessageTrackingReport", ReplyAction="http://tempuri.org/IExchangeServerService/GetMessageTrackingReportResponse")]
        BRARENEX.Common.Provisioning.Dtos.Exchange.MessageTrackingListPdto GetMessageTrackingReport(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMessageTraceReportsSearchPDto messageTraceReportSearchDetails);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/GetMessageTrackingReport", ReplyAction="http://tempuri.org/IExchangeServerService/GetMessageTrackingReportResponse")]
        System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.Exchange.MessageTrackingListPdto> GetMessageTrackingReportAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMessageTraceReportsSearchPDto messageTraceReportSearchDetails);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/GetMessageTracking", ReplyAction="http://tempuri.org/IExchangeServerService/GetMessageTrackingResponse")]
        BRARENEX.Common.Provisioning.Dtos.Exchange.TrackingEventListPDto GetMessageTracking(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMessageTraceSearchPDto messageTraceSearchDetails);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/GetMessageTracking", ReplyAction="http://tempuri.org/IExchangeServerService/GetMessageTrackingResponse")]
        System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.Exchange.TrackingEventListPDto> GetMessageTrackingAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMessageTraceSearchPDto messageTraceSearchDetails);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/UpdateOutlookAnywhere", ReplyAction="http://tempuri.org/IExchangeServerService/UpdateOutlookAnywhereResponse")]
        BRARENEX.Common.Provisioning.Dtos.StatusPDto UpdateOutlookAnywhere(BRARENEX.Common.Provisioning.Dtos.Exchange.OutlookAnywhrPDto outLookPDto);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/UpdateOutlookAnywhere", ReplyAction="http://tempuri.org/IExchangeServerService/UpdateOutlookAnywhereResponse")]
        System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> UpdateOutlookAnywhereAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.OutlookAnywhrPDto outLookPDto);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/GetOutlookAnywhereServers", ReplyAction="http://tempuri.org/IExchangeServerService/GetOutlookAnywhereServersResponse")]
        BRARENEX.Common.Provisioning.Dtos.Exchange.OutlookAnywhrListPDto GetOutlookAnywhereServers(BRARENEX.Common.Provisioning.Dtos.Exchange.OutlookAnywhrPDto outlookAnywhrPDto);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/GetOutlookAnywhereServers", ReplyAction="http://tempuri.org/IExchangeServerService/GetOutlookAnywhereServersResponse")]
        System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.Exchange.OutlookAnywhrListPDto> GetOutlookAnywhereServersAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.OutlookAnywhrPDto outlookAnywhrPDto);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/SetPublicFolderPermissionsForUser", ReplyAction="http://tempuri.org/IExchangeServerService/SetPublicFolderPermissionsForUserResponse")]
        BRARENEX.Common.Provisioning.Dtos.StatusPDto SetPublicFolderPermissionsForUser(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailboxSettingsPDto mbxSettingsPDto);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/SetPublicFolderPermissionsForUser", ReplyAction="http://tempuri.org/IExchangeServerService/SetPublicFolderPermissionsForUserResponse")]
        System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> SetPublicFolderPermissionsForUserAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailboxSettingsPDto mbxSettingsPDto);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/SetPFPermissionForDomainUsers", ReplyAction="http://tempuri.org/IExchangeServerService/SetPFPermissionForDomainUsersResponse")]
        BRARENEX.Common.Provisioning.Dtos.StatusPDto SetPFPermissionForDomainUsers(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangePFSettingPDto pfInfo);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/SetPFPermissionForDomainUsers", ReplyAction="http://tempuri.org/IExchangeServerService/SetPFPermissionForDomainUsersResponse")]
        System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> SetPFPermissionForDomainUsersAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangePFSettingPDto pfInfo);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/AddUsersToJournalDistributionGroup", ReplyAction="http://tempuri.org/IExchangeServerService/AddUsersToJournalDistributionGroupResponse")]
        BRARENEX.Common.Provisioning.Dtos.StatusPDto AddUsersToJournalDistributionGroup(BRARENEX.Common.Provisioning.Dtos.Exchange.JournalRulePDto journalRulePDto);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/AddUsersToJournalDistributionGroup", ReplyAction="http://tempuri.org/IExchangeServerService/AddUsersToJournalDistributionGroupResponse")]
        System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> AddUsersToJournalDistributionGroupAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.JournalRulePDto journalRulePDto);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/AddUsersInBlockedDomainsRuleDG", ReplyAction="http://tempuri.org/IExchangeServerService/AddUsersInBlockedDomainsRuleDGResponse")]
        BRARENEX.Common.Provisioning.Dtos.StatusPDto AddUsersInBlockedDomainsRuleDG(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeOrganizationPDto orgPdto);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/AddUsersInBlockedDomainsRuleDG", ReplyAction="http://tempuri.org/IExchangeServerService/AddUsersInBlockedDomainsRuleDGResponse")]
        System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> AddUsersInBlockedDomainsRuleDGAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeOrganizationPDto orgPdto);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/AddDynamicListAcceptedSenders", ReplyAction="http://tempuri.org/IExchangeServerService/AddDynamicListAcceptedSendersResponse")]
        BRARENEX.Common.Provisioning.Dtos.StatusPDto AddDynamicListAcceptedSenders(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeGroupSettingPDto groupInfo, BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeRecipientListPDto toUsers);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/AddDynamicListAcceptedSenders", ReplyAction="http://tempuri.org/IExchangeServerService/AddDynamicListAcceptedSendersResponse")]
        System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> AddDynamicListAcceptedSendersAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeGroupSettingPDto groupInfo, BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeRecipientListPDto toUsers);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/GetDynamicListRejectedSenders", ReplyAction="http://tempuri.org/IExchangeServerService/GetDynamicListRejectedSendersResponse")]
        BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeRecipientListPDto GetDynamicListRejectedSenders(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeGroupSettingPDto groupInfo);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/GetDynamicListRejectedSenders", ReplyAction="http://tempuri.org/IExchangeServerService/GetDynamicListRejectedSendersResponse")]
        System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeRecipientListPDto> GetDynamicListRejectedSendersAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeGroupSettingPDto groupInfo);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/AddDynamicListRejectedSenders", ReplyAction="http://tempuri.org/IExchangeServerService/AddDynamicListRejectedSendersResponse")]
        BRARENEX.Common.Provisioning.Dtos.StatusPDto AddDynamicListRejectedSenders(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeGroupSettingPDto groupInfo, BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeRecipientListPDto toUsers);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/AddDynamicListRejectedSenders", ReplyAction="http://tempuri.org/IExchangeServerService/AddDynamicListRejectedSendersResponse")]
        System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> AddDynamicListRejectedSendersAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeGroupSettingPDto groupInfo, BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeRecipientListPDto toUsers);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/RemoveDynamicListRejectedSenders", ReplyAction="http://tempuri.org/IExchangeServerService/RemoveDynamicListRejectedSendersResponse")]
        BRARENEX.Common.Provisioning.Dtos.StatusPDto RemoveDynamicListRejectedSenders(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeGroupSettingPDto groupInfo, BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeRecipientListPDto toUsers);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/RemoveDynamicListRejectedSenders", ReplyAction="http://tempuri.org/IExchangeServerService/RemoveDynamicListRejectedSendersResponse")]
        System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> RemoveDynamicListRejectedSendersAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeGroupSettingPDto groupInfo, BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeRecipientListPDto toUsers);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/GetDynamicListsSendOnBehalfUsers", ReplyAction="http://tempuri.org/IExchangeServerService/GetDynamicListsSendOnBehalfUsersResponse")]
        BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeRecipientListPDto GetDynamicListsSendOnBehalfUsers(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeGroupSettingPDto groupInfo);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/GetDynamicListsSendOnBehalfUsers", ReplyAction="http://tempuri.org/IExchangeServerService/GetDynamicListsSendOnBehalfUsersResponse")]
        System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeRecipientListPDto> GetDynamicListsSendOnBehalfUsersAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeGroupSettingPDto groupInfo);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/AddDynamicListSendOnBehalfUsers", ReplyAction="http://tempuri.org/IExchangeServerService/AddDynamicListSendOnBehalfUsersResponse")]
        BRARENEX.Common.Provisioning.Dtos.StatusPDto AddDynamicListSendOnBehalfUsers(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeGroupSettingPDto groupInfo, BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeRecipientListPDto toUsers);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/AddDynamicListSendOnBehalfUsers", ReplyAction="http://tempuri.org/IExchangeServerService/AddDynamicListSendOnBehalfUsersResponse")]
        System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> AddDynamicListSendOnBehalfUsersAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeGroupSettingPDto groupInfo, BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeRecipientListPDto toUsers);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/RemoveDynamicListSendOnBehalfUsers", ReplyAction="http://tempuri.org/IExchangeServerService/RemoveDynamicListSendOnBehalfUsersResponse")]
        BRARENEX.Common.Provisioning.Dtos.StatusPDto RemoveDynamicListSendOnBehalfUsers(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeGroupSettingPDto groupInfo, BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeRecipientListPDto toUsers);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/RemoveDynamicListSendOnBehalfUsers", ReplyAction="http://tempuri.org/IExchangeServerService/RemoveDynamicListSendOnBehalfUsersResponse")]
        System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> RemoveDynamicListSendOnBehalfUsersAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeGroupSettingPDto groupInfo, BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeRecipientListPDto toUsers);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/RemoveDynamicListAcceptedSenders", ReplyAction="http://tempuri.org/IExchangeServerService/RemoveDynamicListAcceptedSendersResponse")]
        BRARENEX.Common.Provisioning.Dtos.StatusPDto RemoveDynamicListAcceptedSenders(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeGroupSettingPDto groupInfo, BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeRecipientListPDto toUsers);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/RemoveDynamicListAcceptedSenders", ReplyAction="http://tempuri.org/IExchangeServerService/RemoveDynamicListAcceptedSendersResponse")]
        System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> RemoveDynamicListAcceptedSendersAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeGroupSettingPDto groupInfo, BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeRecipientListPDto toUsers);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/AddDynamicListSendAsPermission", ReplyAction="http://tempuri.org/IExchangeServerService/AddDynamicListSendAsPermissionResponse")]
        BRARENEX.Common.Provisioning.Dtos.StatusPDto AddDynamicListSendAsPermission(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeGroupSettingPDto groupInfo, BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeRecipientListPDto permissionUsers);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/AddDynamicListSendAsPermission", ReplyAction="http://tempuri.org/IExchangeServerService/AddDynamicListSendAsPermissionResponse")]
        System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> AddDynamicListSendAsPermissionAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeGroupSettingPDto groupInfo, BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeRecipientListPDto permissionUsers);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/RemoveDynamicListSendAsPermission", ReplyAction="http://tempuri.org/IExchangeServerService/RemoveDynamicListSendAsPermissionResponse")]
        BRARENEX.Common.Provisioning.Dtos.StatusPDto RemoveDynamicListSendAsPermission(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeGroupSettingPDto groupInfo, BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeRecipientListPDto permissionUsers);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/RemoveDynamicListSendAsPermission", ReplyAction="http://tempuri.org/IExchangeServerService/RemoveDynamicListSendAsPermissionResponse")]
        System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> RemoveDynamicListSendAsPermissionAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeGroupSettingPDto groupInfo, BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeRecipientListPDto permissionUsers);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/GetDynamicListSendAsPermission", ReplyAction="http://tempuri.org/IExchangeServerService/GetDynamicListSendAsPermissionResponse")]
        BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangePermissionUserListPDto GetDynamicListSendAsPermission(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeGroupSettingPDto groupInfo);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/GetDynamicListSendAsPermission", ReplyAction="http://tempuri.org/IExchangeServerService/GetDynamicListSendAsPermissionResponse")]
        System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangePermissionUserListPDto> GetDynamicListSendAsPermissionAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeGroupSettingPDto groupInfo);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/GetAllDynamicLists", ReplyAction="http://tempuri.org/IExchangeServerService/GetAllDynamicListsResponse")]
        BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeDistributionGroupListPDto GetAllDynamicLists(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeGroupSettingPDto groupInfo);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/GetAllDynamicLists", ReplyAction="http://tempuri.org/IExchangeServerService/GetAllDynamicListsResponse")]
        System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeDistributionGroupListPDto> GetAllDynamicListsAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeGroupSettingPDto groupInfo);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/RemoveDynamicList", ReplyAction="http://tempuri.org/IExchangeServerService/RemoveDynamicListResponse")]
        BRARENEX.Common.Provisioning.Dtos.StatusPDto RemoveDynamicList(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeDynamicGroupSettingPDto groupInfo);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/RemoveDynamicList", ReplyAction="http://tempuri.org/IExchangeServerService/RemoveDynamicListResponse")]
        System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> RemoveDynamicListAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeDynamicGroupSettingPDto groupInfo);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/SetContentFilteringSettings", ReplyAction="http://tempuri.org/IExchangeServerService/SetContentFilteringSettingsResponse")]
        BRARENEX.Common.Provisioning.Dtos.StatusPDto SetContentFilteringSettings(BRARENEX.Common.Provisioning.Dtos.Exchange.ContentFilterPDto filterPDto);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/SetContentFilteringSettings", ReplyAction="http://tempuri.org/IExchangeServerService/SetContentFilteringSettingsResponse")]
        System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> SetContentFilteringSettingsAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ContentFilterPDto filterPDto);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/CheckOrganizationExist", ReplyAction="http://tempuri.org/IExchangeServerService/CheckOrganizationExistResponse")]
        BRARENEX.Common.Provisioning.Dtos.StatusPDto CheckOrganizationExist(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeOrganizationPDto orgInfo);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/CheckOrganizationExist", ReplyAction="http://tempuri.org/IExchangeServerService/CheckOrganizationExistResponse")]
        System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> CheckOrganizationExistAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeOrganizationPDto orgInfo);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/UpdateOrganizationAddressLists", ReplyAction="http://tempuri.org/IExchangeServerService/UpdateOrganizationAddressListsResponse")]
        void UpdateOrganizationAddressLists(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeSettingsPDto orgDrtails, string orgName);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/UpdateOrganizationAddressLists", ReplyAction="http://tempuri.org/IExchangeServerService/UpdateOrganizationAddressListsResponse")]
        System.Threading.Tasks.Task UpdateOrganizationAddressListsAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeSettingsPDto orgDrtails, string orgName);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/UpdateMailboxOWAPolicy", ReplyAction="http://tempuri.org/IExchangeServerService/UpdateMailboxOWAPolicyResponse")]
        BRARENEX.Common.Provisioning.Dtos.StatusPDto UpdateMailboxOWAPolicy(BRARENEX.Common.Provisioning.Dtos.Exchange.MailboxOWAPolicySettingsPDto owaSettingsPDto);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/UpdateMailboxOWAPolicy", ReplyAction="http://tempuri.org/IExchangeServerService/UpdateMailboxOWAPolicyResponse")]
        System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> UpdateMailboxOWAPolicyAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.MailboxOWAPolicySettingsPDto owaSettingsPDto);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/GetUserOWASettings", ReplyAction="http://tempuri.org/IExchangeServerService/GetUserOWASettingsResponse")]
        BRARENEX.Common.Provisioning.Dtos.Exchange.MailboxOWAPolicySettingsPDto GetUserOWASettings(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailboxSettingsPDto mbxSettingsPDto);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/GetUserOWASettings", ReplyAction="http://tempuri.org/IExchangeServerService/GetUserOWASettingsResponse")]
        System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.Exchange.MailboxOWAPolicySettingsPDto> GetUserOWASettingsAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailboxSettingsPDto mbxSettingsPDto);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/GetAllOWAMailboxPolicies", ReplyAction="http://tempuri.org/IExchangeServerService/GetAllOWAMailboxPoliciesResponse")]
        BRARENEX.Common.Provisioning.Dtos.Exchange.OWAMailboxPolicyListPDto GetAllOWAMailboxPolicies(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeSettingsPDto exchangeSettingsPDto);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/GetAllOWAMailboxPolicies", ReplyAction="http://tempuri.org/IExchangeServerService/GetAllOWAMailboxPoliciesResponse")]
        System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.Exchange.OWAMailboxPolicyListPDto> GetAllOWAMailboxPoliciesAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeSettingsPDto exchangeSettingsPDto);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/GetOWAMailboxPolicies", ReplyAction="http://tempuri.org/IExchangeServerService/GetOWAMailboxPoliciesResponse")]
        BRARENEX.Common.Provisioning.Dtos.Exchange.OWAMailboxPolicyListPDto GetOWAMailboxPolicies(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeSettingsPDto exchangeSettingsPDto);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/GetOWAMailboxPolicies", ReplyAction="http://tempuri.org/IExchangeServerService/GetOWAMailboxPoliciesResponse")]
        System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.Exchange.OWAMailboxPolicyListPDto> GetOWAMailboxPoliciesAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeSettingsPDto exchangeSettingsPDto);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/RemoveListAcceptedSenders", ReplyAction="http://tempuri.org/IExchangeServerService/RemoveListAcceptedSendersResponse")]
        BRARENEX.Common.Provisioning.Dtos.StatusPDto RemoveListAcceptedSenders(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeGroupSettingPDto groupInfo, BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeRecipientListPDto toUsers);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/RemoveListAcceptedSenders", ReplyAction="http://tempuri.org/IExchangeServerService/RemoveListAcceptedSendersResponse")]
        System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> RemoveListAcceptedSendersAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeGroupSettingPDto groupInfo, BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeRecipientListPDto toUsers);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/GetListRejectedSenders", ReplyAction="http://tempuri.org/IExchangeServerService/GetListRejectedSendersResponse")]
        BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeRecipientListPDto GetListRejectedSenders(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeGroupSettingPDto groupInfo);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/GetListRejectedSenders", ReplyAction="http://tempuri.org/IExchangeServerService/GetListRejectedSendersResponse")]
        System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeRecipientListPDto> GetListRejectedSendersAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeGroupSettingPDto groupInfo);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/AddListRejectedSenders", ReplyAction="http://tempuri.org/IExchangeServerService/AddListRejectedSendersResponse")]
        BRARENEX.Common.Provisioning.Dtos.StatusPDto AddListRejectedSenders(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeGroupSettingPDto groupInfo, BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeRecipientListPDto toUsers);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/AddListRejectedSenders", ReplyAction="http://tempuri.org/IExchangeServerService/AddListRejectedSendersResponse")]
        System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> AddListRejectedSendersAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeGroupSettingPDto groupInfo, BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeRecipientListPDto toUsers);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/RemoveListRejectedSenders", ReplyAction="http://tempuri.org/IExchangeServerService/RemoveListRejectedSendersResponse")]
        BRARENEX.Common.Provisioning.Dtos.StatusPDto RemoveListRejectedSenders(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeGroupSettingPDto groupInfo, BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeRecipientListPDto toUsers);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/RemoveListRejectedSenders", ReplyAction="http://tempuri.org/IExchangeServerService/RemoveListRejectedSendersResponse")]
        System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> RemoveListRejectedSendersAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeGroupSettingPDto groupInfo, BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeRecipientListPDto toUsers);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/GetListsSendOnBehalfUsers", ReplyAction="http://tempuri.org/IExchangeServerService/GetListsSendOnBehalfUsersResponse")]
        BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeRecipientListPDto GetListsSendOnBehalfUsers(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeGroupSettingPDto groupInfo);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/GetListsSendOnBehalfUsers", ReplyAction="http://tempuri.org/IExchangeServerService/GetListsSendOnBehalfUsersResponse")]
        System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeRecipientListPDto> GetListsSendOnBehalfUsersAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeGroupSettingPDto groupInfo);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/AddListSendOnBehalfUsers", ReplyAction="http://tempuri.org/IExchangeServerService/AddListSendOnBehalfUsersResponse")]
        BRARENEX.Common.Provisioning.Dtos.StatusPDto AddListSendOnBehalfUsers(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeGroupSettingPDto groupInfo, BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeRecipientListPDto toUsers);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/AddListSendOnBehalfUsers", ReplyAction="http://tempuri.org/IExchangeServerService/AddListSendOnBehalfUsersResponse")]
        System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> AddListSendOnBehalfUsersAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeGroupSettingPDto groupInfo, BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeRecipientListPDto toUsers);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/RemoveListSendOnBehalfUsers", ReplyAction="http://tempuri.org/IExchangeServerService/RemoveListSendOnBehalfUsersResponse")]
        BRARENEX.Common.Provisioning.Dtos.StatusPDto RemoveListSendOnBehalfUsers(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeGroupSettingPDto groupInfo, BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeRecipientListPDto toUsers);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/RemoveListSendOnBehalfUsers", ReplyAction="http://tempuri.org/IExchangeServerService/RemoveListSendOnBehalfUsersResponse")]
        System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> RemoveListSendOnBehalfUsersAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeGroupSettingPDto groupInfo, BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeRecipientListPDto toUsers);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/AddListSendAsPermission", ReplyAction="http://tempuri.org/IExchangeServerService/AddListSendAsPermissionResponse")]
        BRARENEX.Common.Provisioning.Dtos.StatusPDto AddListSendAsPermission(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeGroupSettingPDto groupInfo, BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeRecipientListPDto permissionUsers);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/AddListSendAsPermission", ReplyAction="http://tempuri.org/IExchangeServerService/AddListSendAsPermissionResponse")]
        System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> AddListSendAsPermissionAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeGroupSettingPDto groupInfo, BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeRecipientListPDto permissionUsers);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/RemoveListSendAsPermission", ReplyAction="http://tempuri.org/IExchangeServerService/RemoveListSendAsPermissionResponse")]
        BRARENEX.Common.Provisioning.Dtos.StatusPDto RemoveListSendAsPermission(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeGroupSettingPDto groupInfo, BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeRecipientListPDto permissionUsers);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/RemoveListSendAsPermission", ReplyAction="http://tempuri.org/IExchangeServerService/RemoveListSendAsPermissionResponse")]
        System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> RemoveListSendAsPermissionAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeGroupSettingPDto groupInfo, BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeRecipientListPDto permissionUsers);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/GetListSendAsPermission", ReplyAction="http://tempuri.org/IExchangeServerService/GetListSendAsPermissionResponse")]
        BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangePermissionUserListPDto GetListSendAsPermission(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeGroupSettingPDto groupInfo);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/GetListSendAsPermission", ReplyAction="http://tempuri.org/IExchangeServerService/GetListSendAsPermissionResponse")]
        System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangePermissionUserListPDto> GetListSendAsPermissionAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeGroupSettingPDto groupInfo);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/CreateContact", ReplyAction="http://tempuri.org/IExchangeServerService/CreateContactResponse")]
        BRARENEX.Common.Provisioning.Dtos.Exchange.ExchGeneralPropertiesPDto CreateContact(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeContactSettingPDto contactInfo);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/CreateContact", ReplyAction="http://tempuri.org/IExchangeServerService/CreateContactResponse")]
        System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.Exchange.ExchGeneralPropertiesPDto> CreateContactAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeContactSettingPDto contactInfo);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/DeleteContact", ReplyAction="http://tempuri.org/IExchangeServerService/DeleteContactResponse")]
        BRARENEX.Common.Provisioning.Dtos.StatusPDto DeleteContact(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeContactSettingPDto contactInfo);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/DeleteContact", ReplyAction="http://tempuri.org/IExchangeServerService/DeleteContactResponse")]
        System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> DeleteContactAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeContactSettingPDto contactInfo);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/DisableContact", ReplyAction="http://tempuri.org/IExchangeServerService/DisableContactResponse")]
        BRARENEX.Common.Provisioning.Dtos.StatusPDto DisableContact(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeContactSettingPDto contactInfo);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/DisableContact", ReplyAction="http://tempuri.org/IExchangeServerService/DisableContactResponse")]
        System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> DisableContactAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeContactSettingPDto contactInfo);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/EnableContact", ReplyAction="http://tempuri.org/IExchangeServerService/EnableContactResponse")]
        BRARENEX.Common.Provisioning.Dtos.StatusPDto EnableContact(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeContactSettingPDto contactInfo);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/EnableContact", ReplyAction="http://tempuri.org/IExchangeServerService/EnableContactResponse")]
        System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> EnableContactAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeContactSettingPDto contactInfo);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/UpdateContactAdvancedSettings", ReplyAction="http://tempuri.org/IExchangeServerService/UpdateContactAdvancedSettingsResponse")]
        BRARENEX.Common.Provisioning.Dtos.StatusPDto UpdateContactAdvancedSettings(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeContactSettingPDto contactInfo, BRARENEX.Common.Provisioning.Dtos.Exchange.ExchAdvancePropertiesPDto oProperties);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/UpdateContactAdvancedSettings", ReplyAction="http://tempuri.org/IExchangeServerService/UpdateContactAdvancedSettingsResponse")]
        System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> UpdateContactAdvancedSettingsAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeContactSettingPDto contactInfo, BRARENEX.Common.Provisioning.Dtos.Exchange.ExchAdvancePropertiesPDto oProperties);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/GetContactAdvancedSettings", ReplyAction="http://tempuri.org/IExchangeServerService/GetContactAdvancedSettingsResponse")]
        BRARENEX.Common.Provisioning.Dtos.Exchange.ExchAdvancePropertiesPDto GetContactAdvancedSettings(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeContactSettingPDto contactInfo);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/GetContactAdvancedSettings", ReplyAction="http://tempuri.org/IExchangeServerService/GetContactAdvancedSettingsResponse")]
        System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.Exchange.ExchAdvancePropertiesPDto> GetContactAdvancedSettingsAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeContactSettingPDto contactInfo);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/UpdateContactGeneralSettings", ReplyAction="http://tempuri.org/IExchangeServerService/UpdateContactGeneralSettingsResponse")]
        BRARENEX.Common.Provisioning.Dtos.StatusPDto UpdateContactGeneralSettings(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeContactSettingPDto contactInfo, BRARENEX.Common.Provisioning.Dtos.Exchange.ExchGeneralPropertiesPDto oProperties);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/UpdateContactGeneralSettings", ReplyAction="http://tempuri.org/IExchangeServerService/UpdateContactGeneralSettingsResponse")]
        System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> UpdateContactGeneralSettingsAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeContactSettingPDto contactInfo, BRARENEX.Common.Provisioning.Dtos.Exchange.ExchGeneralPropertiesPDto oProperties);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/GetContactGeneralSettings", ReplyAction="http://tempuri.org/IExchangeServerService/GetContactGeneralSettingsResponse")]
        BRARENEX.Common.Provisioning.Dtos.Exchange.ExchGeneralPropertiesPDto GetContactGeneralSettings(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeContactSettingPDto contactInfo);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/GetContactGeneralSettings", ReplyAction="http://tempuri.org/IExchangeServerService/GetContactGeneralSettingsResponse")]
        System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.Exchange.ExchGeneralPropertiesPDto> GetContactGeneralSettingsAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeContactSettingPDto contactInfo);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/AddContactAcceptedSenders", ReplyAction="http://tempuri.org/IExchangeServerService/AddContactAcceptedSendersResponse")]
        BRARENEX.Common.Provisioning.Dtos.StatusPDto AddContactAcceptedSenders(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeContactSettingPDto contactInfo, BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeRecipientListPDto szSenders);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/AddContactAcceptedSenders", ReplyAction="http://tempuri.org/IExchangeServerService/AddContactAcceptedSendersResponse")]
        System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> AddContactAcceptedSendersAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeContactSettingPDto contactInfo, BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeRecipientListPDto szSenders);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/RemoveContactAcceptedSenders", ReplyAction="http://tempuri.org/IExchangeServerService/RemoveContactAcceptedSendersResponse")]
        BRARENEX.Common.Provisioning.Dtos.StatusPDto RemoveContactAcceptedSenders(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeContactSettingPDto contactInfo, BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeRecipientListPDto szSenders);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/RemoveContactAcceptedSenders", ReplyAction="http://tempuri.org/IExchangeServerService/RemoveContactAcceptedSendersResponse")]
        System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> RemoveContactAcceptedSendersAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeContactSettingPDto contactInfo, BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeRecipientListPDto szSenders);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/GetMailContactAcceptedSenders", ReplyAction="http://tempuri.org/IExchangeServerService/GetMailContactAcceptedSendersResponse")]
        BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeRecipientListPDto GetMailContactAcceptedSenders(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeContactSettingPDto contactInfo);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/GetMailContactAcceptedSenders", ReplyAction="http://tempuri.org/IExchangeServerService/GetMailContactAcceptedSendersResponse")]
        System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeRecipientListPDto> GetMailContactAcceptedSendersAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeContactSettingPDto contactInfo);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/AddContactRejectedSenders", ReplyAction="http://tempuri.org/IExchangeServerService/AddContactRejectedSendersResponse")]
        BRARENEX.Common.Provisioning.Dtos.StatusPDto AddContactRejectedSenders(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeContactSettingPDto contactInfo, BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeRecipientListPDto szSenders);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/AddContactRejectedSenders", ReplyAction="http://tempuri.org/IExchangeServerService/AddContactRejectedSendersResponse")]
        System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> AddContactRejectedSendersAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeContactSettingPDto contactInfo, BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeRecipientListPDto szSenders);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/RemoveContactRejectedSenders", ReplyAction="http://tempuri.org/IExchangeServerService/RemoveContactRejectedSendersResponse")]
        BRARENEX.Common.Provisioning.Dtos.StatusPDto RemoveContactRejectedSenders(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeContactSettingPDto contactInfo, BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeRecipientListPDto szSenders);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/RemoveContactRejectedSenders", ReplyAction="http://tempuri.org/IExchangeServerService/RemoveContactRejectedSendersResponse")]
        System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> RemoveContactRejectedSendersAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeContactSettingPDto contactInfo, BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeRecipientListPDto szSenders);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/GetMailContactRejectedSenders", ReplyAction="http://tempuri.org/IExchangeServerService/GetMailContactRejectedSendersResponse")]
        BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeRecipientListPDto GetMailContactRejectedSenders(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeContactSettingPDto contactInfo);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/GetMailContactRejectedSenders", ReplyAction="http://tempuri.org/IExchangeServerService/GetMailContactRejectedSendersResponse")]
        System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeRecipientListPDto> GetMailContactRejectedSendersAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeContactSettingPDto contactInfo);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/GetContacts", ReplyAction="http://tempuri.org/IExchangeServerService/GetContactsResponse")]
        BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeContactsListPDto GetContacts(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeContactSettingPDto contactInfo);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/GetContacts", ReplyAction="http://tempuri.org/IExchangeServerService/GetContactsResponse")]
        System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeContactsListPDto> GetContactsAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeContactSettingPDto contactInfo);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/GetBulkMailContactFeasibility", ReplyAction="http://tempuri.org/IExchangeServerService/GetBulkMailContactFeasibilityResponse")]
        BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeBulkMailContactListPDto GetBulkMailContactFeasibility(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeSettingsPDto settingsPDto, BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeBulkMailContactListPDto bulkUsers);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/GetBulkMailContactFeasibility", ReplyAction="http://tempuri.org/IExchangeServerService/GetBulkMailContactFeasibilityResponse")]
        System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeBulkMailContactListPDto> GetBulkMailContactFeasibilityAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeSettingsPDto settingsPDto, BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeBulkMailContactListPDto bulkUsers);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/GetBulkDistributionListCreationFeasibility", ReplyAction="http://tempuri.org/IExchangeServerService/GetBulkDistributionListCreationFeasibilityResponse")]
        BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeBulkDistributionGroupListPDto GetBulkDistributionListCreationFeasibility(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeSettingsPDto settingsPDto, BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeBulkDistributionGroupListPDto bulkUsers);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/GetBulkDistributionListCreationFeasibility", ReplyAction="http://tempuri.org/IExchangeServerService/GetBulkDistributionListCreationFeasibilityResponse")]
        System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeBulkDistributionGroupListPDto> GetBulkDistributionListCreationFeasibilityAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeSettingsPDto settingsPDto, BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeBulkDistributionGroupListPDto bulkUsers);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/GetContactEmailAddresses", ReplyAction="http://tempuri.org/IExchangeServerService/GetContactEmailAddressesResponse")]
        BRARENEX.Common.Provisioning.Dtos.Exchange.EmailAddressListPDto GetContactEmailAddresses(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeContactSettingPDto contactInfo);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/GetContactEmailAddresses", ReplyAction="http://tempuri.org/IExchangeServerService/GetContactEmailAddressesResponse")]
        System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.Exchange.EmailAddressListPDto> GetContactEmailAddressesAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeContactSettingPDto contactInfo);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/AddContactEmailAddress", ReplyAction="http://tempuri.org/IExchangeServerService/AddContactEmailAddressResponse")]
        BRARENEX.Common.Provisioning.Dtos.StatusPDto AddContactEmailAddress(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeContactSettingPDto contactInfo);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/AddContactEmailAddress", ReplyAction="http://tempuri.org/IExchangeServerService/AddContactEmailAddressResponse")]
        System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> AddContactEmailAddressAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeContactSettingPDto contactInfo);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/RemoveContactEmailAddress", ReplyAction="http://tempuri.org/IExchangeServerService/RemoveContactEmailAddressResponse")]
        BRARENEX.Common.Provisioning.Dtos.StatusPDto RemoveContactEmailAddress(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeContactSettingPDto contactInfo);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/RemoveContactEmailAddress", ReplyAction="http://tempuri.org/IExchangeServerService/RemoveContactEmailAddressResponse")]
        System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> RemoveContactEmailAddressAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeContactSettingPDto contactInfo);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/SetContactPrimaryEmailAddress", ReplyAction="http://tempuri.org/IExchangeServerService/SetContactPrimaryEmailAddressResponse")]
        BRARENEX.Common.Provisioning.Dtos.StatusPDto SetContactPrimaryEmailAddress(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeContactSettingPDto contactInfo);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/SetContactPrimaryEmailAddress", ReplyAction="http://tempuri.org/IExchangeServerService/SetContactPrimaryEmailAddressResponse")]
        System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> SetContactPrimaryEmailAddressAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeContactSettingPDto contactInfo);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/SetupOrganizationJournalRule", ReplyAction="http://tempuri.org/IExchangeServerService/SetupOrganizationJournalRuleResponse")]
        BRARENEX.Common.Provisioning.Dtos.Exchange.MailboxStatusPDto SetupOrganizationJournalRule(BRARENEX.Common.Provisioning.Dtos.Exchange.JournalRulePDto journalRulePDto);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/SetupOrganizationJournalRule", ReplyAction="http://tempuri.org/IExchangeServerService/SetupOrganizationJournalRuleResponse")]
        System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.Exchange.MailboxStatusPDto> SetupOrganizationJournalRuleAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.JournalRulePDto journalRulePDto);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/RemoveOrganizationJournalRule", ReplyAction="http://tempuri.org/IExchangeServerService/RemoveOrganizationJournalRuleResponse")]
        BRARENEX.Common.Provisioning.Dtos.StatusPDto RemoveOrganizationJournalRule(BRARENEX.Common.Provisioning.Dtos.Exchange.JournalRulePDto journalRulePDto);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/RemoveOrganizationJournalRule", ReplyAction="http://tempuri.org/IExchangeServerService/RemoveOrganizationJournalRuleResponse")]
        System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> RemoveOrganizationJournalRuleAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.JournalRulePDto journalRulePDto);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/UpdateOrganizationJournalRule", ReplyAction="http://tempuri.org/IExchangeServerService/UpdateOrganizationJournalRuleResponse")]
        BRARENEX.Common.Provisioning.Dtos.StatusPDto UpdateOrganizationJournalRule(BRARENEX.Common.Provisioning.Dtos.Exchange.JournalRulePDto journalRulePDto);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/UpdateOrganizationJournalRule", ReplyAction="http://tempuri.org/IExchangeServerService/UpdateOrganizationJournalRuleResponse")]
        System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> UpdateOrganizationJournalRuleAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.JournalRulePDto journalRulePDto);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/GetOrganizationJournalRule", ReplyAction="http://tempuri.org/IExchangeServerService/GetOrganizationJournalRuleResponse")]
        BRARENEX.Common.Provisioning.Dtos.Exchange.JournalRulePDto GetOrganizationJournalRule(BRARENEX.Common.Provisioning.Dtos.Exchange.JournalRulePDto journalRulePDto);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/GetOrganizationJournalRule", ReplyAction="http://tempuri.org/IExchangeServerService/GetOrganizationJournalRuleResponse")]
        System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.Exchange.JournalRulePDto> GetOrganizationJournalRuleAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.JournalRulePDto journalRulePDto);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/AddOrganizationDisclaimer", ReplyAction="http://tempuri.org/IExchangeServerService/AddOrganizationDisclaimerResponse")]
        BRARENEX.Common.Provisioning.Dtos.StatusPDto AddOrganizationDisclaimer(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailDisclaimerPDto mailDisclaimerPDto);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/AddOrganizationDisclaimer", ReplyAction="http://tempuri.org/IExchangeServerService/AddOrganizationDisclaimerResponse")]
        System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> AddOrganizationDisclaimerAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailDisclaimerPDto mailDisclaimerPDto);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/RemoveOrganizationDisclaimer", ReplyAction="http://tempuri.org/IExchangeServerService/RemoveOrganizationDisclaimerResponse")]
        BRARENEX.Common.Provisioning.Dtos.StatusPDto RemoveOrganizationDisclaimer(BRARENEX.Common.Provisioning.Dtos.Exchange.OrganizationPDto orgPdto);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/RemoveOrganizationDisclaimer", ReplyAction="http://tempuri.org/IExchangeServerService/RemoveOrganizationDisclaimerResponse")]
        System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> RemoveOrganizationDisclaimerAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.OrganizationPDto orgPdto);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/UpdateOrganizationDisclaimer", ReplyAction="http://tempuri.org/IExchangeServerService/UpdateOrganizationDisclaimerResponse")]
        BRARENEX.Common.Provisioning.Dtos.StatusPDto UpdateOrganizationDisclaimer(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailDisclaimerPDto mailDisclaimerPDto);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/UpdateOrganizationDisclaimer", ReplyAction="http://tempuri.org/IExchangeServerService/UpdateOrganizationDisclaimerResponse")]
        System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> UpdateOrganizationDisclaimerAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailDisclaimerPDto mailDisclaimerPDto);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/GetOrganizationDisclaimer", ReplyAction="http://tempuri.org/IExchangeServerService/GetOrganizationDisclaimerResponse")]
        BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailDisclaimerListPDto GetOrganizationDisclaimer(BRARENEX.Common.Provisioning.Dtos.Exchange.OrganizationPDto orgPdto);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/GetOrganizationDisclaimer", ReplyAction="http://tempuri.org/IExchangeServerService/GetOrganizationDisclaimerResponse")]
        System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailDisclaimerListPDto> GetOrganizationDisclaimerAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.OrganizationPDto orgPdto);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/EnableDisableOrganizationDisclaimer", ReplyAction="http://tempuri.org/IExchangeServerService/EnableDisableOrganizationDisclaimerResponse")]
        BRARENEX.Common.Provisioning.Dtos.StatusPDto EnableDisableOrganizationDisclaimer(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailDisclaimerPDto mailDisclaimerPDto);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/EnableDisableOrganizationDisclaimer", ReplyAction="http://tempuri.org/IExchangeServerService/EnableDisableOrganizationDisclaimerResponse")]
        System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> EnableDisableOrganizationDisclaimerAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailDisclaimerPDto mailDisclaimerPDto);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/AddOrganizationBlockedDomainsRule", ReplyAction="http://tempuri.org/IExchangeServerService/AddOrganizationBlockedDomainsRuleResponse")]
        BRARENEX.Common.Provisioning.Dtos.StatusPDto AddOrganizationBlockedDomainsRule(BRARENEX.Common.Provisioning.Dtos.Exchange.BlockedDomainsRulePDto blockedDomainsRulePDto);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/AddOrganizationBlockedDomainsRule", ReplyAction="http://tempuri.org/IExchangeServerService/AddOrganizationBlockedDomainsRuleResponse")]
        System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> AddOrganizationBlockedDomainsRuleAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.BlockedDomainsRulePDto blockedDomainsRulePDto);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/RemoveOrganizationBlockedDomainsRule", ReplyAction="http://tempuri.org/IExchangeServerService/RemoveOrganizationBlockedDomainsRuleResponse")]
        BRARENEX.Common.Provisioning.Dtos.StatusPDto RemoveOrganizationBlockedDomainsRule(BRARENEX.Common.Provisioning.Dtos.Exchange.BlockedDomainsRulePDto blockedDomainsRulePDto);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/RemoveOrganizationBlockedDomainsRule", ReplyAction="http://tempuri.org/IExchangeServerService/RemoveOrganizationBlockedDomainsRuleResponse")]
        System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> RemoveOrganizationBlockedDomainsRuleAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.BlockedDomainsRulePDto blockedDomainsRulePDto);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/UpdateOrganizationBlockedDomainsRule", ReplyAction="http://tempuri.org/IExchangeServerService/UpdateOrganizationBlockedDomainsRuleResponse")]
        BRARENEX.Common.Provisioning.Dtos.StatusPDto UpdateOrganizationBlockedDomainsRule(BRARENEX.Common.Provisioning.Dtos.Exchange.BlockedDomainsRulePDto blockedDomainsRulePDto);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/UpdateOrganizationBlockedDomainsRule", ReplyAction="http://tempuri.org/IExchangeServerService/UpdateOrganizationBlockedDomainsRuleResponse")]
        System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> UpdateOrganizationBlockedDomainsRuleAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.BlockedDomainsRulePDto blockedDomainsRulePDto);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/GetOrganizationBlockedDomainsRule", ReplyAction="http://tempuri.org/IExchangeServerService/GetOrganizationBlockedDomainsRuleResponse")]
        BRARENEX.Common.Provisioning.Dtos.Exchange.BlockedDomainsRulePDto GetOrganizationBlockedDomainsRule(BRARENEX.Common.Provisioning.Dtos.Exchange.BlockedDomainsRulePDto blockedDomainsRulePDto);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/GetOrganizationBlockedDomainsRule", ReplyAction="http://tempuri.org/IExchangeServerService/GetOrganizationBlockedDomainsRuleResponse")]
        System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.Exchange.BlockedDomainsRulePDto> GetOrganizationBlockedDomainsRuleAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.BlockedDomainsRulePDto blockedDomainsRulePDto);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/EnableDisableOrganizationBlockedDomainsRule", ReplyAction="http://tempuri.org/IExchangeServerService/EnableDisableOrganizationBlockedDomainsRuleResponse")]
        BRARENEX.Common.Provisioning.Dtos.StatusPDto EnableDisableOrganizationBlockedDomainsRule(BRARENEX.Common.Provisioning.Dtos.Exchange.BlockedDomainsRulePDto blockedDomainsRulePDto);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/EnableDisableOrganizationBlockedDomainsRule", ReplyAction="http://tempuri.org/IExchangeServerService/EnableDisableOrganizationBlockedDomainsRuleResponse")]
        System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> EnableDisableOrganizationBlockedDomainsRuleAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.BlockedDomainsRulePDto blockedDomainsRulePDto);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/CreatePublicFolder", ReplyAction="http://tempuri.org/IExchangeServerService/CreatePublicFolderResponse")]
        BRARENEX.Common.Provisioning.Dtos.StatusPDto CreatePublicFolder(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangePFSettingPDto pfInfo);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/CreatePublicFolder", ReplyAction="http://tempuri.org/IExchangeServerService/CreatePublicFolderResponse")]
        System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> CreatePublicFolderAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangePFSettingPDto pfInfo);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/CreatePublicFolderEx", ReplyAction="http://tempuri.org/IExchangeServerService/CreatePublicFolderExResponse")]
        BRARENEX.Common.Provisioning.Dtos.StatusPDto CreatePublicFolderEx(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangePFSettingPDto pfInfo);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/CreatePublicFolderEx", ReplyAction="http://tempuri.org/IExchangeServerService/CreatePublicFolderExResponse")]
        System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> CreatePublicFolderExAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangePFSettingPDto pfInfo);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/DeletePublicFolder", ReplyAction="http://tempuri.org/IExchangeServerService/DeletePublicFolderResponse")]
        BRARENEX.Common.Provisioning.Dtos.StatusPDto DeletePublicFolder(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangePFSettingPDto pfInfo);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/DeletePublicFolder", ReplyAction="http://tempuri.org/IExchangeServerService/DeletePublicFolderResponse")]
        System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> DeletePublicFolderAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangePFSettingPDto pfInfo);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/AddPublicFolderClientPermission", ReplyAction="http://tempuri.org/IExchangeServerService/AddPublicFolderClientPermissionResponse")]
        BRARENEX.Common.Provisioning.Dtos.StatusPDto AddPublicFolderClientPermission(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangePFSettingPDto pfInfo);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/AddPublicFolderClientPermission", ReplyAction="http://tempuri.org/IExchangeServerService/AddPublicFolderClientPermissionResponse")]
        System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> AddPublicFolderClientPermissionAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangePFSettingPDto pfInfo);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/RemovePublicFolderClientPermission", ReplyAction="http://tempuri.org/IExchangeServerService/RemovePublicFolderClientPermissionResponse")]
        BRARENEX.Common.Provisioning.Dtos.StatusPDto RemovePublicFolderClientPermission(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangePFSettingPDto pfInfo);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/RemovePublicFolderClientPermission", ReplyAction="http://tempuri.org/IExchangeServerService/RemovePublicFolderClientPermissionResponse")]
        System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> RemovePublicFolderClientPermissionAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangePFSettingPDto pfInfo);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/UpdatePublicFolderClientPermission", ReplyAction="http://tempuri.org/IExchangeServerService/UpdatePublicFolderClientPermissionResponse")]
        BRARENEX.Common.Provisioning.Dtos.StatusPDto UpdatePublicFolderClientPermission(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangePFSettingPDto pfInfo);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/UpdatePublicFolderClientPermission", ReplyAction="http://tempuri.org/IExchangeServerService/UpdatePublicFolderClientPermissionResponse")]
        System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> UpdatePublicFolderClientPermissionAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangePFSettingPDto pfInfo);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/GetPublicFolderClientPermission", ReplyAction="http://tempuri.org/IExchangeServerService/GetPublicFolderClientPermissionResponse")]
        BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangePFUsersListPDto GetPublicFolderClientPermission(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangePFSettingPDto pfInfo);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/GetPublicFolderClientPermission", ReplyAction="http://tempuri.org/IExchangeServerService/GetPublicFolderClientPermissionResponse")]
        System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangePFUsersListPDto> GetPublicFolderClientPermissionAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangePFSettingPDto pfInfo);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/MailEnablePublicFolder", ReplyAction="http://tempuri.org/IExchangeServerService/MailEnablePublicFolderResponse")]
        BRARENEX.Common.Provisioning.Dtos.StatusPDto MailEnablePublicFolder(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangePFSettingPDto pfInfo);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/MailEnablePublicFolder", ReplyAction="http://tempuri.org/IExchangeServerService/MailEnablePublicFolderResponse")]
        System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> MailEnablePublicFolderAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangePFSettingPDto pfInfo);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/MailDisablePublicFolder", ReplyAction="http://tempuri.org/IExchangeServerService/MailDisablePublicFolderResponse")]
        BRARENEX.Common.Provisioning.Dtos.StatusPDto MailDisablePublicFolder(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangePFSettingPDto pfInfo);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/MailDisablePublicFolder", ReplyAction="http://tempuri.org/IExchangeServerService/MailDisablePublicFolderResponse")]
        System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> MailDisablePublicFolderAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangePFSettingPDto pfInfo);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/GetPFEmailAddress", ReplyAction="http://tempuri.org/IExchangeServerService/GetPFEmailAddressResponse")]
        BRARENEX.Common.Provisioning.Dtos.Exchange.EmailAddressPDto GetPFEmailAddress(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangePFSettingPDto pfInfo);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/GetPFEmailAddress", ReplyAction="http://tempuri.org/IExchangeServerService/GetPFEmailAddressResponse")]
        System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.Exchange.EmailAddressPDto> GetPFEmailAddressAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangePFSettingPDto pfInfo);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/GetPFType", ReplyAction="http://tempuri.org/IExchangeServerService/GetPFTypeResponse")]
        BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangePublicFolderPDto GetPFType(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangePFSettingPDto pfInfo);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/GetPFType", ReplyAction="http://tempuri.org/IExchangeServerService/GetPFTypeResponse")]
        System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangePublicFolderPDto> GetPFTypeAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangePFSettingPDto pfInfo);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/GetPublicFoldersQuota", ReplyAction="http://tempuri.org/IExchangeServerService/GetPublicFoldersQuotaResponse")]
        BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangePublicFoldersListPDto GetPublicFoldersQuota(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangePFSettingPDto pfInfo);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/GetPublicFoldersQuota", ReplyAction="http://tempuri.org/IExchangeServerService/GetPublicFoldersQuotaResponse")]
        System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangePublicFoldersListPDto> GetPublicFoldersQuotaAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangePFSettingPDto pfInfo);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/UpdatePublicFolderSettings", ReplyAction="http://tempuri.org/IExchangeServerService/UpdatePublicFolderSettingsResponse")]
        StatusPDto UpdatePublicFolderSettings(ExchangePFSettingPDto pfInfo, ExchAdvancePropertiesPDto oProperties);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/UpdatePublicFolderSettings", ReplyAction="http://tempuri.org/IExchangeServerService/UpdatePublicFolderSettingsResponse")]
        System.Threading.Tasks.Task<StatusPDto> UpdatePublicFolderSettingsAsync(ExchangePFSettingPDto pfInfo, ExchAdvancePropertiesPDto oProperties);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/GetPublicFolderSettings", ReplyAction="http://tempuri.org/IExchangeServerService/GetPublicFolderSettingsResponse")]
        ExchAdvancePropertiesPDto GetPublicFolderSettings(ExchangePFSettingPDto pfInfo);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/GetPublicFolderSettings", ReplyAction="http://tempuri.org/IExchangeServerService/GetPublicFolderSettingsResponse")]
        System.Threading.Tasks.Task<ExchAdvancePropertiesPDto> GetPublicFolderSettingsAsync(ExchangePFSettingPDto pfInfo);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/UpdatePublicFolderMailSettings", ReplyAction="http://tempuri.org/IExchangeServerService/UpdatePublicFolderMailSettingsResponse")]
        StatusPDto UpdatePublicFolderMailSettings(ExchangePFSettingPDto pfInfo, ExchAdvancePropertiesPDto oProperties);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/UpdatePublicFolderMailSettings", ReplyAction="http://tempuri.org/IExchangeServerService/UpdatePublicFolderMailSettingsResponse")]
        System.Threading.Tasks.Task<StatusPDto> UpdatePublicFolderMailSettingsAsync(ExchangePFSettingPDto pfInfo, ExchAdvancePropertiesPDto oProperties);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/GetPublicFolderMailSettings", ReplyAction="http://tempuri.org/IExchangeServerService/GetPublicFolderMailSettingsResponse")]
        ExchAdvancePropertiesPDto GetPublicFolderMailSettings(ExchangePFSettingPDto pfInfo);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/GetPublicFolderMailSettings", ReplyAction="http://tempuri.org/IExchangeServerService/GetPublicFolderMailSettingsResponse")]
        System.Threading.Tasks.Task<ExchAdvancePropertiesPDto> GetPublicFolderMailSettingsAsync(ExchangePFSettingPDto pfInfo);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/GetPublicFolderEmailAddresses", ReplyAction="http://tempuri.org/IExchangeServerService/GetPublicFolderEmailAddressesResponse")]
        EmailAddressListPDto GetPublicFolderEmailAddresses(ExchangePFSettingPDto pfInfo);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/GetPublicFolderEmailAddresses", ReplyAction="http://tempuri.org/IExchangeServerService/GetPublicFolderEmailAddressesResponse")]
        System.Threading.Tasks.Task<EmailAddressListPDto> GetPublicFolderEmailAddressesAsync(ExchangePFSettingPDto pfInfo);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/AddPublicFolderEmailAddress", ReplyAction="http://tempuri.org/IExchangeServerService/AddPublicFolderEmailAddressResponse")]
        StatusPDto AddPublicFolderEmailAddress(ExchangePFSettingPDto pfInfo);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/AddPublicFolderEmailAddress", ReplyAction="http://tempuri.org/IExchangeServerService/AddPublicFolderEmailAddressResponse")]
        System.Threading.Tasks.Task<StatusPDto> AddPublicFolderEmailAddressAsync(ExchangePFSettingPDto pfInfo);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/DeletePublicFolderEmailAddress", ReplyAction="http://tempuri.org/IExchangeServerService/DeletePublicFolderEmailAddressResponse")]
        StatusPDto DeletePublicFolderEmailAddress(ExchangePFSettingPDto pfInfo);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/DeletePublicFolderEmailAddress", ReplyAction="http://tempuri.org/IExchangeServerService/DeletePublicFolderEmailAddressResponse")]
        System.Threading.Tasks.Task<StatusPDto> DeletePublicFolderEmailAddressAsync(ExchangePFSettingPDto pfInfo);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/SetPublicFolderPrimaryEmailAddress", ReplyAction="http://tempuri.org/IExchangeServerService/SetPublicFolderPrimaryEmailAddressResponse")]
        StatusPDto SetPublicFolderPrimaryEmailAddress(ExchangePFSettingPDto pfInfo);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/SetPublicFolderPrimaryEmailAddress", ReplyAction="http://tempuri.org/IExchangeServerService/SetPublicFolderPrimaryEmailAddressResponse")]
        System.Threading.Tasks.Task<StatusPDto> SetPublicFolderPrimaryEmailAddressAsync(ExchangePFSettingPDto pfInfo);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/GetPublicFolderAcceptedSenders", ReplyAction="http://tempuri.org/IExchangeServerService/GetPublicFolderAcceptedSendersResponse")]
        ExchangeRecipientListPDto GetPublicFolderAcceptedSenders(ExchangePFSettingPDto pfInfo);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/GetPublicFolderAcceptedSenders", ReplyAction="http://tempuri.org/IExchangeServerService/GetPublicFolderAcceptedSendersResponse")]
        System.Threading.Tasks.Task<ExchangeRecipientListPDto> GetPublicFolderAcceptedSendersAsync(ExchangePFSettingPDto pfInfo);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/AddPublicFolderAcceptedSenders", ReplyAction="http://tempuri.org/IExchangeServerService/AddPublicFolderAcceptedSendersResponse")]
        StatusPDto AddPublicFolderAcceptedSenders(ExchangePFSettingPDto pfInfo, ExchangeRecipientListPDto toUsers);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/AddPublicFolderAcceptedSenders", ReplyAction="http://tempuri.org/IExchangeServerService/AddPublicFolderAcceptedSendersResponse")]
        System.Threading.Tasks.Task<StatusPDto> AddPublicFolderAcceptedSendersAsync(ExchangePFSettingPDto pfInfo, ExchangeRecipientListPDto toUsers);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/RemovePublicFolderAcceptedSenders", ReplyAction="http://tempuri.org/IExchangeServerService/RemovePublicFolderAcceptedSendersResponse")]
        StatusPDto RemovePublicFolderAcceptedSenders(ExchangePFSettingPDto pfInfo, ExchangeRecipientListPDto toUsers);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/RemovePublicFolderAcceptedSenders", ReplyAction="http://tempuri.org/IExchangeServerService/RemovePublicFolderAcceptedSendersResponse")]
        System.Threading.Tasks.Task<StatusPDto> RemovePublicFolderAcceptedSendersAsync(ExchangePFSettingPDto pfInfo, ExchangeRecipientListPDto toUsers);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/GetPublicFolderRejectedSenders", ReplyAction="http://tempuri.org/IExchangeServerService/GetPublicFolderRejectedSendersResponse")]
        ExchangeRecipientListPDto GetPublicFolderRejectedSenders(ExchangePFSettingPDto pfInfo);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/GetPublicFolderRejectedSenders", ReplyAction="http://tempuri.org/IExchangeServerService/GetPublicFolderRejectedSendersResponse")]
        System.Threading.Tasks.Task<ExchangeRecipientListPDto> GetPublicFolderRejectedSendersAsync(ExchangePFSettingPDto pfInfo);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/AddPublicFolderRejectedSenders", ReplyAction="http://tempuri.org/IExchangeServerService/AddPublicFolderRejectedSendersResponse")]
        StatusPDto AddPublicFolderRejectedSenders(ExchangePFSettingPDto pfInfo, ExchangeRecipientListPDto toUsers);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/AddPublicFolderRejectedSenders", ReplyAction="http://tempuri.org/IExchangeServerService/AddPublicFolderRejectedSendersResponse")]
        System.Threading.Tasks.Task<StatusPDto> AddPublicFolderRejectedSendersAsync(ExchangePFSettingPDto pfInfo, ExchangeRecipientListPDto toUsers);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/RemovePublicFolderRejectedSenders", ReplyAction="http://tempuri.org/IExchangeServerService/RemovePublicFolderRejectedSendersResponse")]
        StatusPDto RemovePublicFolderRejectedSenders(ExchangePFSettingPDto pfInfo, ExchangeRecipientListPDto toUsers);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/RemovePublicFolderRejectedSenders", ReplyAction="http://tempuri.org/IExchangeServerService/RemovePublicFolderRejectedSendersResponse")]
        System.Threading.Tasks.Task<StatusPDto> RemovePublicFolderRejectedSendersAsync(ExchangePFSettingPDto pfInfo, ExchangeRecipientListPDto toUsers);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/GetPublicFolderForwardingAddresses", ReplyAction="http://tempuri.org/IExchangeServerService/GetPublicFolderForwardingAddressesResponse")]
        PfForwardingListPDto GetPublicFolderForwardingAddresses(ExchangePFSettingPDto pfInfo);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/GetPublicFolderForwardingAddresses", ReplyAction="http://tempuri.org/IExchangeServerService/GetPublicFolderForwardingAddressesResponse")]
        System.Threading.Tasks.Task<PfForwardingListPDto> GetPublicFolderForwardingAddressesAsync(ExchangePFSettingPDto pfInfo);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/UpdatePublicFolderForwardingAddresses", ReplyAction="http://tempuri.org/IExchangeServerService/UpdatePublicFolderForwardingAddressesResponse")]
        StatusPDto UpdatePublicFolderForwardingAddresses(ExchangePFSettingPDto pfInfo, ExchangeMailboxForwardingPDto forwardingInfo);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/UpdatePublicFolderForwardingAddresses", ReplyAction="http://tempuri.org/IExchangeServerService/UpdatePublicFolderForwardingAddressesResponse")]
        System.Threading.Tasks.Task<StatusPDto> UpdatePublicFolderForwardingAddressesAsync(ExchangePFSettingPDto pfInfo, ExchangeMailboxForwardingPDto forwardingInfo);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/CreatePublicFolderMailbox", ReplyAction="http://tempuri.org/IExchangeServerService/CreatePublicFolderMailboxResponse")]
        StatusPDto CreatePublicFolderMailbox(ExchangePFSettingPDto pfInfo, bool bIsExcludedFromServingHierarchy);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/CreatePublicFolderMailbox", ReplyAction="http://tempuri.org/IExchangeServerService/CreatePublicFolderMailboxResponse")]
        System.Threading.Tasks.Task<StatusPDto> CreatePublicFolderMailboxAsync(ExchangePFSettingPDto pfInfo, bool bIsExcludedFromServingHierarchy);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/DeletePublicFolderMailbox", ReplyAction="http://tempuri.org/IExchangeServerService/DeletePublicFolderMailboxResponse")]
        StatusPDto DeletePublicFolderMailbox(ExchangePFSettingPDto pfInfo);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/DeletePublicFolderMailbox", ReplyAction="http://tempuri.org/IExchangeServerService/DeletePublicFolderMailboxResponse")]
        System.Threading.Tasks.Task<StatusPDto> DeletePublicFolderMailboxAsync(ExchangePFSettingPDto pfInfo);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/GetPFMailboxSettings", ReplyAction="http://tempuri.org/IExchangeServerService/GetPFMailboxSettingsResponse")]
        ExchAdvancePropertiesPDto GetPFMailboxSettings(ExchangePFSettingPDto pfInfo);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/GetPFMailboxSettings", ReplyAction="http://tempuri.org/IExchangeServerService/GetPFMailboxSettingsResponse")]
        System.Threading.Tasks.Task<ExchAdvancePropertiesPDto> GetPFMailboxSettingsAsync(ExchangePFSettingPDto pfInfo);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/UpdatePFMailboxSettings", ReplyAction="http://tempuri.org/IExchangeServerService/UpdatePFMailboxSettingsResponse")]
        StatusPDto UpdatePFMailboxSettings(ExchangePFSettingPDto pfInfo, ExchAdvancePropertiesPDto oProperties);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/UpdatePFMailboxSettings", ReplyAction="http://tempuri.org/IExchangeServerService/UpdatePFMailboxSettingsResponse")]
        System.Threading.Tasks.Task<StatusPDto> UpdatePFMailboxSettingsAsync(ExchangePFSettingPDto pfInfo, ExchAdvancePropertiesPDto oProperties);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/GetPublicFolderMailboxes", ReplyAction="http://tempuri.org/IExchangeServerService/GetPublicFolderMailboxesResponse")]
        ExchangeRecipientListPDto GetPublicFolderMailboxes(ExchangePFSettingPDto pfInfo);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/GetPublicFolderMailboxes", ReplyAction="http://tempuri.org/IExchangeServerService/GetPublicFolderMailboxesResponse")]
        System.Threading.Tasks.Task<ExchangeRecipientListPDto> GetPublicFolderMailboxesAsync(ExchangePFSettingPDto pfInfo);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/GetPublicFolderMailboxesEx", ReplyAction="http://tempuri.org/IExchangeServerService/GetPublicFolderMailboxesExResponse")]
        ExchangeRecipientListPDto GetPublicFolderMailboxesEx(ExchangePFSettingPDto pfInfo);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/GetPublicFolderMailboxesEx", ReplyAction="http://tempuri.org/IExchangeServerService/GetPublicFolderMailboxesExResponse")]
        System.Threading.Tasks.Task<ExchangeRecipientListPDto> GetPublicFolderMailboxesExAsync(ExchangePFSettingPDto pfInfo);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/CreateResourceMailbox", ReplyAction="http://tempuri.org/IExchangeServerService/CreateResourceMailboxResponse")]
        MailboxStatusPDto CreateResourceMailbox(ExchangeMailboxSettingsPDto mbxSettingsPDto);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/CreateResourceMailbox", ReplyAction="http://tempuri.org/IExchangeServerService/CreateResourceMailboxResponse")]
        System.Threading.Tasks.Task<MailboxStatusPDto> CreateResourceMailboxAsync(ExchangeMailboxSettingsPDto mbxSettingsPDto);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/CheckPublicFolderExists", ReplyAction="http://tempuri.org/IExchangeServerService/CheckPublicFolderExistsResponse")]
        StatusPDto CheckPublicFolderExists(OrganizationalUnitPDto orgUnitPDto);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/CheckPublicFolderExists", ReplyAction="http://tempuri.org/IExchangeServerService/CheckPublicFolderExistsResponse")]
        System.Threading.Tasks.Task<StatusPDto> CheckPublicFolderExistsAsync(OrganizationalUnitPDto orgUnitPDto);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/GetResourceMailboxList", ReplyAction="http://tempuri.org/IExchangeServerService/GetResourceMailboxListResponse")]
        ResourceMailboxListPDto GetResourceMailboxList(ExchangeOrganizationPDto exgOrgPDto);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/GetResourceMailboxList", ReplyAction="http://tempuri.org/IExchangeServerService/GetResourceMailboxListResponse")]
        System.Threading.Tasks.Task<ResourceMailboxListPDto> GetResourceMailboxListAsync(ExchangeOrganizationPDto exgOrgPDto);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/AddDelegatesForResourceMailbox", ReplyAction="http://tempuri.org/IExchangeServerService/AddDelegatesForResourceMailboxResponse")]
        StatusPDto AddDelegatesForResourceMailbox(ExchangeMailboxSettingsPDto exgMbxMailboxSettingsPDto, ExchangeRecipientListPDto toUsers);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/AddDelegatesForResourceMailbox", ReplyAction="http://tempuri.org/IExchangeServerService/AddDelegatesForResourceMailboxResponse")]
        System.Threading.Tasks.Task<StatusPDto> AddDelegatesForResourceMailboxAsync(ExchangeMailboxSettingsPDto exgMbxMailboxSettingsPDto, ExchangeRecipientListPDto toUsers);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/UpdateDelegatesForResourceMailbox", ReplyAction="http://tempuri.org/IExchangeServerService/UpdateDelegatesForResourceMailboxResponse")]
        StatusPDto UpdateDelegatesForResourceMailbox(ExchangeMailboxSettingsPDto exgMbxMailboxSettingsPDto, ExchangeRecipientListPDto toUsers);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/UpdateDelegatesForResourceMailbox", ReplyAction="http://tempuri.org/IExchangeServerService/UpdateDelegatesForResourceMailboxResponse")]
        System.Threading.Tasks.Task<StatusPDto> UpdateDelegatesForResourceMailboxAsync(ExchangeMailboxSettingsPDto exgMbxMailboxSettingsPDto, ExchangeRecipientListPDto toUsers);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/GetDelegatesForResourceMailbox", ReplyAction="http://tempuri.org/IExchangeServerService/GetDelegatesForResourceMailboxResponse")]
        ResourceDelegateListPDto GetDelegatesForResourceMailbox(ExchangeMailboxSettingsPDto exgMbxMailboxSettingsPDto);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/GetDelegatesForResourceMailbox", ReplyAction="http://tempuri.org/IExchangeServerService/GetDelegatesForResourceMailboxResponse")]
        System.Threading.Tasks.Task<ResourceDelegateListPDto> GetDelegatesForResourceMailboxAsync(ExchangeMailboxSettingsPDto exgMbxMailboxSettingsPDto);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/CheckConnectivity", ReplyAction="http://tempuri.org/IExchangeServerService/CheckConnectivityResponse")]
        StatusPDto CheckConnectivity(ExchangeSettingsPDto exchangeSettingsPDto);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/CheckConnectivity", ReplyAction="http://tempuri.org/IExchangeServerService/CheckConnectivityResponse")]
        System.Threading.Tasks.Task<StatusPDto> CheckConnectivityAsync(ExchangeSettingsPDto exchangeSettingsPDto);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/GetDomainControllers", ReplyAction="http://tempuri.org/IExchangeServerService/GetDomainControllersResponse")]
        DomainControllerListPDto GetDomainControllers(ExchangeSettingsPDto exchangeSettingsPDto);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/GetDomainControllers", ReplyAction="http://tempuri.org/IExchangeServerService/GetDomainControllersResponse")]
        System.Threading.Tasks.Task<DomainControllerListPDto> GetDomainControllersAsync(ExchangeSettingsPDto exchangeSettingsPDto);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/GetClientAccessServers", ReplyAction="http://tempuri.org/IExchangeServerService/GetClientAccessServersResponse")]
        ExchangeServerListPDto GetClientAccessServers(ExchangeSettingsPDto exchangeSettingsPDto);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/GetClientAccessServers", ReplyAction="http://tempuri.org/IExchangeServerService/GetClientAccessServersResponse")]
        System.Threading.Tasks.Task<ExchangeServerListPDto> GetClientAccessServersAsync(ExchangeSettingsPDto exchangeSettingsPDto);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/GetExchangeServers", ReplyAction="http://tempuri.org/IExchangeServerService/GetExchangeServersResponse")]
        ExchangeServerListPDto GetExchangeServers(ExchangeSettingsPDto exchangeSettingsPDto);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/GetExchangeServers", ReplyAction="http://tempuri.org/IExchangeServerService/GetExchangeServersResponse")]
        System.Threading.Tasks.Task<ExchangeServerListPDto> GetExchangeServersAsync(ExchangeSettingsPDto exchangeSettingsPDto);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/GetMailboxServers", ReplyAction="http://tempuri.org/IExchangeServerService/GetMailboxServersResponse")]
        ExchangeServerListPDto GetMailboxServers(ExchangeSettingsPDto exchangeSettingsPDto);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/GetMailboxServers", ReplyAction="http://tempuri.org/IExchangeServerService/GetMailboxServersResponse")]
        System.Threading.Tasks.Task<ExchangeServerListPDto> GetMailboxServersAsync(ExchangeSettingsPDto exchangeSettingsPDto);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/GetPublicFolderServers", ReplyAction="http://tempuri.org/IExchangeServerService/GetPublicFolderServersResponse")]
        ExchangeServerListPDto GetPublicFolderServers(ExchangeSettingsPDto exchangeSettingsPDto);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/GetPublicFolderServers", ReplyAction="http://tempuri.org/IExchangeServerService/GetPublicFolderServersResponse")]
        System.Threading.Tasks.Task<ExchangeServerListPDto> GetPublicFolderServersAsync(ExchangeSettingsPDto exchangeSettingsPDto);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/CreateVirtualOrganization", ReplyAction="http://tempuri.org/IExchangeServerService/CreateVirtualOrganizationResponse")]
        StatusPDto CreateVirtualOrganization(ExchangeOrganizationPDto orgInfo);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/CreateVirtualOrganization", ReplyAction="http://tempuri.org/IExchangeServerService/CreateVirtualOrganizationResponse")]
        System.Threading.Tasks.Task<StatusPDto> CreateVirtualOrganizationAsync(ExchangeOrganizationPDto orgInfo);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/DeleteVirtualOrganization", ReplyAction="http://tempuri.org/IExchangeServerService/DeleteVirtualOrganizationResponse")]
        StatusPDto DeleteVirtualOrganization(ExchangeOrganizationPDto orgInfo);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/DeleteVirtualOrganization", ReplyAction="http://tempuri.org/IExchangeServerService/DeleteVirtualOrganizationResponse")]
        System.Threading.Tasks.Task<StatusPDto> DeleteVirtualOrganizationAsync(ExchangeOrganizationPDto orgInfo);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/CheckVirtualOrganizationExists", ReplyAction="http://tempuri.org/IExchangeServerService/CheckVirtualOrganizationExistsResponse")]
        StatusPDto CheckVirtualOrganizationExists(ExchangeOrganizationPDto orgInfo);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/CheckVirtualOrganizationExists", ReplyAction="http://tempuri.org/IExchangeServerService/CheckVirtualOrganizationExistsResponse")]
        System.Threading.Tasks.Task<StatusPDto> CheckVirtualOrganizationExistsAsync(ExchangeOrganizationPDto orgInfo);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/CheckMailDomainExists", ReplyAction="http://tempuri.org/IExchangeServerService/CheckMailDomainExistsResponse")]
        StatusPDto CheckMailDomainExists(ExchangeMailDomainPDto domainInfo);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/CheckMailDomainExists", ReplyAction="http://tempuri.org/IExchangeServerService/CheckMailDomainExistsResponse")]
        System.Threading.Tasks.Task<StatusPDto> CheckMailDomainExistsAsync(ExchangeMailDomainPDto domainInfo);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/AddOrganizationMailDomain", ReplyAction="http://tempuri.org/IExchangeServerService/AddOrganizationMailDomainResponse")]
        BRARENEX.Common.Provisioning.Dtos.StatusPDto AddOrganizationMailDomain(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailDomainPDto domainInfo);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/AddOrganizationMailDomain", ReplyAction="http://tempuri.org/IExchangeServerService/AddOrganizationMailDomainResponse")]
        System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> AddOrganizationMailDomainAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailDomainPDto domainInfo);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/ImportOrganizationMailDomain", ReplyAction="http://tempuri.org/IExchangeServerService/ImportOrganizationMailDomainResponse")]
        BRARENEX.Common.Provisioning.Dtos.StatusPDto ImportOrganizationMailDomain(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailDomainPDto domainInfo);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/ImportOrganizationMailDomain", ReplyAction="http://tempuri.org/IExchangeServerService/ImportOrganizationMailDomainResponse")]
        System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> ImportOrganizationMailDomainAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailDomainPDto domainInfo);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/DeleteOrganizationMailDomain", ReplyAction="http://tempuri.org/IExchangeServerService/DeleteOrganizationMailDomainResponse")]
        BRARENEX.Common.Provisioning.Dtos.StatusPDto DeleteOrganizationMailDomain(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailDomainPDto domainInfo);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/DeleteOrganizationMailDomain", ReplyAction="http://tempuri.org/IExchangeServerService/DeleteOrganizationMailDomainResponse")]
        System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> DeleteOrganizationMailDomainAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailDomainPDto domainInfo);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/DeleteMailDomainRecipients", ReplyAction="http://tempuri.org/IExchangeServerService/DeleteMailDomainRecipientsResponse")]
        BRARENEX.Common.Provisioning.Dtos.StatusPDto DeleteMailDomainRecipients(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailDomainPDto domainInfo);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/DeleteMailDomainRecipients", ReplyAction="http://tempuri.org/IExchangeServerService/DeleteMailDomainRecipientsResponse")]
        System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> DeleteMailDomainRecipientsAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailDomainPDto domainInfo);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/UpdateMailDomainType", ReplyAction="http://tempuri.org/IExchangeServerService/UpdateMailDomainTypeResponse")]
        BRARENEX.Common.Provisioning.Dtos.StatusPDto UpdateMailDomainType(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailDomainPDto domainInfo);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/UpdateMailDomainType", ReplyAction="http://tempuri.org/IExchangeServerService/UpdateMailDomainTypeResponse")]
        System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> UpdateMailDomainTypeAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailDomainPDto domainInfo);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/GetAllActiveSyncPoliciesSettings", ReplyAction="http://tempuri.org/IExchangeServerService/GetAllActiveSyncPoliciesSettingsResponse")]
        BRARENEX.Common.Provisioning.Dtos.Exchange.ActiveSyncPolicyListPDto GetAllActiveSyncPoliciesSettings(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeSettingsPDto exchangeSettingsPDto);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/GetAllActiveSyncPoliciesSettings", ReplyAction="http://tempuri.org/IExchangeServerService/GetAllActiveSyncPoliciesSettingsResponse")]
        System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.Exchange.ActiveSyncPolicyListPDto> GetAllActiveSyncPoliciesSettingsAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeSettingsPDto exchangeSettingsPDto);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/UpdateUserActiveSyncSettings", ReplyAction="http://tempuri.org/IExchangeServerService/UpdateUserActiveSyncSettingsResponse")]
        BRARENEX.Common.Provisioning.Dtos.StatusPDto UpdateUserActiveSyncSettings(BRARENEX.Common.Provisioning.Dtos.Exchange.MailboxActiveSyncSettingsPDto asSettingsPDto);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/UpdateUserActiveSyncSettings", ReplyAction="http://tempuri.org/IExchangeServerService/UpdateUserActiveSyncSettingsResponse")]
        System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> UpdateUserActiveSyncSettingsAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.MailboxActiveSyncSettingsPDto asSettingsPDto);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/GetUserActiveSyncSettings", ReplyAction="http://tempuri.org/IExchangeServerService/GetUserActiveSyncSettingsResponse")]
        BRARENEX.Common.Provisioning.Dtos.Exchange.MailboxActiveSyncSettingsListPDto GetUserActiveSyncSettings(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailboxSettingsPDto mbxSettingsPDto);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/GetUserActiveSyncSettings", ReplyAction="http://tempuri.org/IExchangeServerService/GetUserActiveSyncSettingsResponse")]
        System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.Exchange.MailboxActiveSyncSettingsListPDto> GetUserActiveSyncSettingsAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailboxSettingsPDto mbxSettingsPDto);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/GetMailboxDatabases", ReplyAction="http://tempuri.org/IExchangeServerService/GetMailboxDatabasesResponse")]
        BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeDatabaseListPDto GetMailboxDatabases(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeSettingsPDto exchangeSettingsPDto);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/GetMailboxDatabases", ReplyAction="http://tempuri.org/IExchangeServerService/GetMailboxDatabasesResponse")]
        System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeDatabaseListPDto> GetMailboxDatabasesAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeSettingsPDto exchangeSettingsPDto);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/CreateUser", ReplyAction="http://tempuri.org/IExchangeServerService/CreateUserResponse")]
        BRARENEX.Common.Provisioning.Dtos.Exchange.MailboxStatusPDto CreateUser(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailboxSettingsPDto mailboxInfo);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/CreateUser", ReplyAction="http://tempuri.org/IExchangeServerService/CreateUserResponse")]
        System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.Exchange.MailboxStatusPDto> CreateUserAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailboxSettingsPDto mailboxInfo);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/DeleteUser", ReplyAction="http://tempuri.org/IExchangeServerService/DeleteUserResponse")]
        BRARENEX.Common.Provisioning.Dtos.StatusPDto DeleteUser(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailboxSettingsPDto mailboxInfo);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/DeleteUser", ReplyAction="http://tempuri.org/IExchangeServerService/DeleteUserResponse")]
        System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> DeleteUserAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailboxSettingsPDto mailboxInfo);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/GetUserGeneralSettings", ReplyAction="http://tempuri.org/IExchangeServerService/GetUserGeneralSettingsResponse")]
        BRARENEX.Common.Provisioning.Dtos.Exchange.ExchGeneralPropertiesPDto GetUserGeneralSettings(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailboxSettingsPDto mailboxInfo);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/GetUserGeneralSettings", ReplyAction="http://tempuri.org/IExchangeServerService/GetUserGeneralSettingsResponse")]
        System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.Exchange.ExchGeneralPropertiesPDto> GetUserGeneralSettingsAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailboxSettingsPDto mailboxInfo);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/UpdateUserGeneralSettings", ReplyAction="http://tempuri.org/IExchangeServerService/UpdateUserGeneralSettingsResponse")]
        BRARENEX.Common.Provisioning.Dtos.StatusPDto UpdateUserGeneralSettings(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailboxSettingsPDto mailboxInfo, BRARENEX.Common.Provisioning.Dtos.Exchange.ExchGeneralPropertiesPDto oProperties);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/UpdateUserGeneralSettings", ReplyAction="http://tempuri.org/IExchangeServerService/UpdateUserGeneralSettingsResponse")]
        System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> UpdateUserGeneralSettingsAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailboxSettingsPDto mailboxInfo, BRARENEX.Common.Provisioning.Dtos.Exchange.ExchGeneralPropertiesPDto oProperties);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/GetUserAdvSettings", ReplyAction="http://tempuri.org/IExchangeServerService/GetUserAdvSettingsResponse")]
        BRARENEX.Common.Provisioning.Dtos.Exchange.ExchAdvancePropertiesPDto GetUserAdvSettings(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailboxSettingsPDto mailboxInfo);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/GetUserAdvSettings", ReplyAction="http://tempuri.org/IExchangeServerService/GetUserAdvSettingsResponse")]
        System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.Exchange.ExchAdvancePropertiesPDto> GetUserAdvSettingsAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailboxSettingsPDto mailboxInfo);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/UpdateUserAdvSettings", ReplyAction="http://tempuri.org/IExchangeServerService/UpdateUserAdvSettingsResponse")]
        BRARENEX.Common.Provisioning.Dtos.StatusPDto UpdateUserAdvSettings(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailboxSettingsPDto mailboxInfo, BRARENEX.Common.Provisioning.Dtos.Exchange.ExchAdvancePropertiesPDto oProperties);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/UpdateUserAdvSettings", ReplyAction="http://tempuri.org/IExchangeServerService/UpdateUserAdvSettingsResponse")]
        System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> UpdateUserAdvSettingsAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailboxSettingsPDto mailboxInfo, BRARENEX.Common.Provisioning.Dtos.Exchange.ExchAdvancePropertiesPDto oProperties);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/UpdateUserPasswordResetSetting", ReplyAction="http://tempuri.org/IExchangeServerService/UpdateUserPasswordResetSettingResponse")]
        BRARENEX.Common.Provisioning.Dtos.StatusPDto UpdateUserPasswordResetSetting(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailboxSettingsPDto mailboxInfo);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/UpdateUserPasswordResetSetting", ReplyAction="http://tempuri.org/IExchangeServerService/UpdateUserPasswordResetSettingResponse")]
        System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> UpdateUserPasswordResetSettingAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailboxSettingsPDto mailboxInfo);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/UpdateUserRetentionPolicySettings", ReplyAction="http://tempuri.org/IExchangeServerService/UpdateUserRetentionPolicySettingsResponse")]
        BRARENEX.Common.Provisioning.Dtos.StatusPDto UpdateUserRetentionPolicySettings(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailboxSettingsPDto mailboxInfo, BRARENEX.Common.Provisioning.Dtos.Exchange.ExchAdvancePropertiesPDto oProperties);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/UpdateUserRetentionPolicySettings", ReplyAction="http://tempuri.org/IExchangeServerService/UpdateUserRetentionPolicySettingsResponse")]
        System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> UpdateUserRetentionPolicySettingsAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailboxSettingsPDto mailboxInfo, BRARENEX.Common.Provisioning.Dtos.Exchange.ExchAdvancePropertiesPDto oProperties);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/CreateArchiveMailbox", ReplyAction="http://tempuri.org/IExchangeServerService/CreateArchiveMailboxResponse")]
        BRARENEX.Common.Provisioning.Dtos.StatusPDto CreateArchiveMailbox(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailboxSettingsPDto mailboxInfo);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/CreateArchiveMailbox", ReplyAction="http://tempuri.org/IExchangeServerService/CreateArchiveMailboxResponse")]
        System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> CreateArchiveMailboxAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailboxSettingsPDto mailboxInfo);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/UpdateArchiveMailbox", ReplyAction="http://tempuri.org/IExchangeServerService/UpdateArchiveMailboxResponse")]
        BRARENEX.Common.Provisioning.Dtos.StatusPDto UpdateArchiveMailbox(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailboxSettingsPDto mailboxInfo, bool isEnabled);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/UpdateArchiveMailbox", ReplyAction="http://tempuri.org/IExchangeServerService/UpdateArchiveMailboxResponse")]
        System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> UpdateArchiveMailboxAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailboxSettingsPDto mailboxInfo, bool isEnabled);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/GetArchiveMailboxSetting", ReplyAction="http://tempuri.org/IExchangeServerService/GetArchiveMailboxSettingResponse")]
        BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeArchiveMailboxListPDto GetArchiveMailboxSetting(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailboxSettingsPDto mailboxInfo);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/GetArchiveMailboxSetting", ReplyAction="http://tempuri.org/IExchangeServerService/GetArchiveMailboxSettingResponse")]
        System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeArchiveMailboxListPDto> GetArchiveMailboxSettingAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailboxSettingsPDto mailboxInfo);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/UpdateArchiveMailboxQuota", ReplyAction="http://tempuri.org/IExchangeServerService/UpdateArchiveMailboxQuotaResponse")]
        BRARENEX.Common.Provisioning.Dtos.StatusPDto UpdateArchiveMailboxQuota(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeArchiveMailboxPDto mailboxInfo);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/UpdateArchiveMailboxQuota", ReplyAction="http://tempuri.org/IExchangeServerService/UpdateArchiveMailboxQuotaResponse")]
        System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> UpdateArchiveMailboxQuotaAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeArchiveMailboxPDto mailboxInfo);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/DisableMailbox", ReplyAction="http://tempuri.org/IExchangeServerService/DisableMailboxResponse")]
        BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailboxDetailsPDto DisableMailbox(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailboxSettingsPDto mailboxInfo);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/DisableMailbox", ReplyAction="http://tempuri.org/IExchangeServerService/DisableMailboxResponse")]
        System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailboxDetailsPDto> DisableMailboxAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailboxSettingsPDto mailboxInfo);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/EnableMailbox", ReplyAction="http://tempuri.org/IExchangeServerService/EnableMailboxResponse")]
        BRARENEX.Common.Provisioning.Dtos.StatusPDto EnableMailbox(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailboxSettingsPDto mailboxInfo);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/EnableMailbox", ReplyAction="http://tempuri.org/IExchangeServerService/EnableMailboxResponse")]
        System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> EnableMailboxAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailboxSettingsPDto mailboxInfo);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/GetDisabledMailboxDetails", ReplyAction="http://tempuri.org/IExchangeServerService/GetDisabledMailboxDetailsResponse")]
        BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailboxDetailsPDto GetDisabledMailboxDetails(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailboxSettingsPDto mailboxInfo);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/GetDisabledMailboxDetails", ReplyAction="http://tempuri.org/IExchangeServerService/GetDisabledMailboxDetailsResponse")]
        System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailboxDetailsPDto> GetDisabledMailboxDetailsAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailboxSettingsPDto mailboxInfo);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/GetUserEmailAddresses", ReplyAction="http://tempuri.org/IExchangeServerService/GetUserEmailAddressesResponse")]
        BRARENEX.Common.Provisioning.Dtos.Exchange.EmailAddressListPDto GetUserEmailAddresses(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailboxSettingsPDto mailboxInfo);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/GetUserEmailAddresses", ReplyAction="http://tempuri.org/IExchangeServerService/GetUserEmailAddressesResponse")]
        System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.Exchange.EmailAddressListPDto> GetUserEmailAddressesAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailboxSettingsPDto mailboxInfo);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/AddUserEmailAddress", ReplyAction="http://tempuri.org/IExchangeServerService/AddUserEmailAddressResponse")]
        BRARENEX.Common.Provisioning.Dtos.StatusPDto AddUserEmailAddress(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailboxSettingsPDto mailboxInfo);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/AddUserEmailAddress", ReplyAction="http://tempuri.org/IExchangeServerService/AddUserEmailAddressResponse")]
        System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> AddUserEmailAddressAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailboxSettingsPDto mailboxInfo);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/DeleteUserEmailAddress", ReplyAction="http://tempuri.org/IExchangeServerService/DeleteUserEmailAddressResponse")]
        BRARENEX.Common.Provisioning.Dtos.StatusPDto DeleteUserEmailAddress(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailboxSettingsPDto mailboxInfo);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/DeleteUserEmailAddress", ReplyAction="http://tempuri.org/IExchangeServerService/DeleteUserEmailAddressResponse")]
        System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> DeleteUserEmailAddressAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailboxSettingsPDto mailboxInfo);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/SetPrimaryEmailAddress", ReplyAction="http://tempuri.org/IExchangeServerService/SetPrimaryEmailAddressResponse")]
        BRARENEX.Common.Provisioning.Dtos.StatusPDto SetPrimaryEmailAddress(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailboxSettingsPDto mailboxInfo);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/SetPrimaryEmailAddress", ReplyAction="http://tempuri.org/IExchangeServerService/SetPrimaryEmailAddressResponse")]
        System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> SetPrimaryEmailAddressAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailboxSettingsPDto mailboxInfo);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/ChangeUserPassword", ReplyAction="http://tempuri.org/IExchangeServerService/ChangeUserPasswordResponse")]
        BRARENEX.Common.Provisioning.Dtos.StatusPDto ChangeUserPassword(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailboxPasswordPDto userMailboxPasswordPDto);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/ChangeUserPassword", ReplyAction="http://tempuri.org/IExchangeServerService/ChangeUserPasswordResponse")]
        System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> ChangeUserPasswordAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailboxPasswordPDto userMailboxPasswordPDto);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/GetUserSendOnBehalfUsers", ReplyAction="http://tempuri.org/IExchangeServerService/GetUserSendOnBehalfUsersResponse")]
        BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeRecipientListPDto GetUserSendOnBehalfUsers(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailboxSettingsPDto mailboxInfo);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/GetUserSendOnBehalfUsers", ReplyAction="http://tempuri.org/IExchangeServerService/GetUserSendOnBehalfUsersResponse")]
        System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeRecipientListPDto> GetUserSendOnBehalfUsersAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailboxSettingsPDto mailboxInfo);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/AddUserSendOnBehalfUsers", ReplyAction="http://tempuri.org/IExchangeServerService/AddUserSendOnBehalfUsersResponse")]
        BRARENEX.Common.Provisioning.Dtos.StatusPDto AddUserSendOnBehalfUsers(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailboxSettingsPDto mailboxInfo, BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeRecipientListPDto toUsers);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/AddUserSendOnBehalfUsers", ReplyAction="http://tempuri.org/IExchangeServerService/AddUserSendOnBehalfUsersResponse")]
        System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> AddUserSendOnBehalfUsersAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailboxSettingsPDto mailboxInfo, BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeRecipientListPDto toUsers);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/RemoveUserSendOnBehalfUsers", ReplyAction="http://tempuri.org/IExchangeServerService/RemoveUserSendOnBehalfUsersResponse")]
        BRARENEX.Common.Provisioning.Dtos.StatusPDto RemoveUserSendOnBehalfUsers(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailboxSettingsPDto mailboxInfo, BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeRecipientListPDto toUsers);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/RemoveUserSendOnBehalfUsers", ReplyAction="http://tempuri.org/IExchangeServerService/RemoveUserSendOnBehalfUsersResponse")]
        System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> RemoveUserSendOnBehalfUsersAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailboxSettingsPDto mailboxInfo, BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeRecipientListPDto toUsers);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/GetUserAcceptedSenders", ReplyAction="http://tempuri.org/IExchangeServerService/GetUserAcceptedSendersResponse")]
        BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeRecipientListPDto GetUserAcceptedSenders(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailboxSettingsPDto mailboxInfo);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/GetUserAcceptedSenders", ReplyAction="http://tempuri.org/IExchangeServerService/GetUserAcceptedSendersResponse")]
        System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeRecipientListPDto> GetUserAcceptedSendersAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailboxSettingsPDto mailboxInfo);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/AddUserAcceptedSenders", ReplyAction="http://tempuri.org/IExchangeServerService/AddUserAcceptedSendersResponse")]
        BRARENEX.Common.Provisioning.Dtos.StatusPDto AddUserAcceptedSenders(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailboxSettingsPDto mailboxInfo, BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeRecipientListPDto toUsers);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/AddUserAcceptedSenders", ReplyAction="http://tempuri.org/IExchangeServerService/AddUserAcceptedSendersResponse")]
        System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> AddUserAcceptedSendersAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailboxSettingsPDto mailboxInfo, BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeRecipientListPDto toUsers);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/RemoveUserAcceptedSenders", ReplyAction="http://tempuri.org/IExchangeServerService/RemoveUserAcceptedSendersResponse")]
        BRARENEX.Common.Provisioning.Dtos.StatusPDto RemoveUserAcceptedSenders(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailboxSettingsPDto mailboxInfo, BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeRecipientListPDto toUsers);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/RemoveUserAcceptedSenders", ReplyAction="http://tempuri.org/IExchangeServerService/RemoveUserAcceptedSendersResponse")]
        System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> RemoveUserAcceptedSendersAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailboxSettingsPDto mailboxInfo, BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeRecipientListPDto toUsers);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/GetUserRejectedSenders", ReplyAction="http://tempuri.org/IExchangeServerService/GetUserRejectedSendersResponse")]
        BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeRecipientListPDto GetUserRejectedSenders(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailboxSettingsPDto mailboxInfo);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/GetUserRejectedSenders", ReplyAction="http://tempuri.org/IExchangeServerService/GetUserRejectedSendersResponse")]
        System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeRecipientListPDto> GetUserRejectedSendersAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailboxSettingsPDto mailboxInfo);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/AddUserRejectedSenders", ReplyAction="http://tempuri.org/IExchangeServerService/AddUserRejectedSendersResponse")]
        BRARENEX.Common.Provisioning.Dtos.StatusPDto AddUserRejectedSenders(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailboxSettingsPDto mailboxInfo, BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeRecipientListPDto toUsers);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/AddUserRejectedSenders", ReplyAction="http://tempuri.org/IExchangeServerService/AddUserRejectedSendersResponse")]
        System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> AddUserRejectedSendersAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailboxSettingsPDto mailboxInfo, BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeRecipientListPDto toUsers);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/RemoveUserRejectedSenders", ReplyAction="http://tempuri.org/IExchangeServerService/RemoveUserRejectedSendersResponse")]
        BRARENEX.Common.Provisioning.Dtos.StatusPDto RemoveUserRejectedSenders(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailboxSettingsPDto mailboxInfo, BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeRecipientListPDto toUsers);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/RemoveUserRejectedSenders", ReplyAction="http://tempuri.org/IExchangeServerService/RemoveUserRejectedSendersResponse")]
        System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> RemoveUserRejectedSendersAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailboxSettingsPDto mailboxInfo, BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeRecipientListPDto toUsers);
    }
}
