namespace BRARENEX.Provisioning.Endpoints.ExchangeServerService {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public partial class ExchangeServerServiceClient : System.ServiceModel.ClientBase<IExchangeServerService>, IExchangeServerService {
        
        public ExchangeServerServiceClient() {
        }
        
        public ExchangeServerServiceClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public ExchangeServerServiceClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public ExchangeServerServiceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public ExchangeServerServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeBulkUpdateUserListPDto UpdateBulkUserOWAPolicySettings(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeBulkUpdateUserListPDto mailboxInfo) {
            return null;
        }
        
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeBulkUpdateUserListPDto> UpdateBulkUserOWAPolicySettingsAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeBulkUpdateUserListPDto mailboxInfo) {
            return null;
        }
        
        public BRARENEX.Common.Provisioning.Dtos.Exchange.OWAMailboxPolicyPDto GetOWAPolicySetting(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangePolicySettingPDto policyPDto) {
            return null;
        }
        
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.Exchange.OWAMailboxPolicyPDto> GetOWAPolicySettingAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangePolicySettingPDto policyPDto) {
            return null;
        }
        
        public BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeBulkUpdateUserListPDto UpdateBulkUserASyncPolicySettings(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeBulkUpdateUserListPDto mailboxInfo) {
            return null;
        }
        
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeBulkUpdateUserListPDto> UpdateBulkUserASyncPolicySettingsAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeBulkUpdateUserListPDto mailboxInfo) {
            return null;
        }
        
        public BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailflowPDto CreateMailflowRule(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailflowPDto mailflowRule) {
            return null;
        }
        
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailflowPDto> CreateMailflowRuleAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailflowPDto mailflowRule) {
            return null;
        }
        
        public BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailflowPDto GetMailflowRule(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailflowPDto mailflowRule) {
            return null;
        }
        
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailflowPDto> GetMailflowRuleAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailflowPDto mailflowRule) {
            return null;
        }
        
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto DeleteMailflowRule(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailflowPDto mailflowRule) {
            return null;
        }
        
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> DeleteMailflowRuleAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailflowPDto mailflowRule) {
            return null;
        }
        
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto EnableDisableMailFlowRule(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailflowPDto mailflowRule) {
            return null;
        }
        
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> EnableDisableMailFlowRuleAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailflowPDto mailflowRule) {
            return null;
        }
        
        public BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailboxDetailsPDto CheckDisabledMbxExists(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailboxSettingsPDto mailboxPDto) {
            return null;
        }
        
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailboxDetailsPDto> CheckDisabledMbxExistsAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailboxSettingsPDto mailboxPDto) {
            return null;
        }
        
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto RemoveDelegatesForResourceMailbox(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailboxSettingsPDto exgMbxMailboxSettingsPDto, BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeRecipientListPDto toUsers) {
            return null;
        }
        
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> RemoveDelegatesForResourceMailboxAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailboxSettingsPDto exgMbxMailboxSettingsPDto, BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeRecipientListPDto toUsers) {
            return null;
        }
        
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto AddResourceMailboxBookInPolicyRequest(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailboxSettingsPDto mbxSettingsPDto, BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeRecipientListPDto toUsers) {
            return null;
        }
        
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> AddResourceMailboxBookInPolicyRequestAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailboxSettingsPDto mbxSettingsPDto, BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeRecipientListPDto toUsers) {
            return null;
        }
        
        public BRARENEX.Common.Provisioning.Dtos.Exchange.PolicyUserListPDto GetResourceMailboxBookInPolicyUsers(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailboxSettingsPDto mbxSettingsPDto) {
            return null;
        }
        
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.Exchange.PolicyUserListPDto> GetResourceMailboxBookInPolicyUsersAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailboxSettingsPDto mbxSettingsPDto) {
            return null;
        }
        
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto RemoveResourceMailboxBookInPolicyUsers(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailboxSettingsPDto mbxSettingsPDto, BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeRecipientListPDto toUsers) {
            return null;
        }
        
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> RemoveResourceMailboxBookInPolicyUsersAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailboxSettingsPDto mbxSettingsPDto, BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeRecipientListPDto toUsers) {
            return null;
        }
        
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto AddResourceMailboxRequestInPolicyUsers(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailboxSettingsPDto mbxSettingsPDto, BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeRecipientListPDto toUsers) {
            return null;
        }
        
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> AddResourceMailboxRequestInPolicyUsersAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailboxSettingsPDto mbxSettingsPDto, BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeRecipientListPDto toUsers) {
            return null;
        }
        
        public BRARENEX.Common.Provisioning.Dtos.Exchange.PolicyUserListPDto GetResourceMailboxRequestInPolicyUsers(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailboxSettingsPDto mbxSettingsPDto) {
            return null;
        }
        
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.Exchange.PolicyUserListPDto> GetResourceMailboxRequestInPolicyUsersAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailboxSettingsPDto mbxSettingsPDto) {
            return null;
        }
        
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto RemoveResourceMailboxRequestInPolicyUsers(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailboxSettingsPDto mbxSettingsPDto, BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeRecipientListPDto toUsers) {
            return null;
        }
        
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> RemoveResourceMailboxRequestInPolicyUsersAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailboxSettingsPDto mbxSettingsPDto, BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeRecipientListPDto toUsers) {
            return null;
        }
        
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto AddResourceMailboxOutPolicyUsers(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailboxSettingsPDto mbxSettingsPDto, BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeRecipientListPDto toUsers) {
            return null;
        }
        
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> AddResourceMailboxOutPolicyUsersAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailboxSettingsPDto mbxSettingsPDto, BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeRecipientListPDto toUsers) {
            return null;
        }
        
        public BRARENEX.Common.Provisioning.Dtos.Exchange.PolicyUserListPDto GetResourceMailboxOutPolicyUsers(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailboxSettingsPDto mbxSettingsPDto) {
            return null;
        }
        
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.Exchange.PolicyUserListPDto> GetResourceMailboxOutPolicyUsersAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailboxSettingsPDto mbxSettingsPDto) {
            return null;
        }
        
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto RemoveResourceMailboxOutPolicyUsers(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailboxSettingsPDto mbxSettingsPDto, BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeRecipientListPDto toUsers) {
            return null;
        }
        
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> RemoveResourceMailboxOutPolicyUsersAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailboxSettingsPDto mbxSettingsPDto, BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeRecipientListPDto toUsers) {
            return null;
        }
        
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto UpdateResourceMaiboxPolicySettings(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailboxSettingsPDto exgMbxMailboxSettingsPDto, BRARENEX.Common.Provisioning.Dtos.Exchange.ResourceMailboxPropertiesPDto oProperties) {
            return null;
        }
        
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> UpdateResourceMaiboxPolicySettingsAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailboxSettingsPDto exgMbxMailboxSettingsPDto, BRARENEX.Common.Provisioning.Dtos.Exchange.ResourceMailboxPropertiesPDto oProperties) {
            return null;
        }
        
        public BRARENEX.Common.Provisioning.Dtos.Exchange.ResourceMailboxPropertiesPDto GetResourceMaiboxPolicySettings(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailboxSettingsPDto exgMbxMailboxSettingsPDto) {
            return null;
        }
        
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.Exchange.ResourceMailboxPropertiesPDto> GetResourceMaiboxPolicySettingsAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailboxSettingsPDto exgMbxMailboxSettingsPDto) {
            return null;
        }

        public BRARENEX.Common.Provisioning.Dtos.StatusPDto CreateExchangeDatabaseEx(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeDatabasePDto mbxDatbasePDto)
        {
            return null;
        }
        
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> CreateExchangeDatabaseExAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeDatabasePDto mbxDatbasePDto) {
            return null;
        }
        
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto DeleteExchangeDatabase(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeDatabasePDto mbxDatbasePDto) {
            return null;
        }
        
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> DeleteExchangeDatabaseAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeDatabasePDto mbxDatbasePDto) {
            return null;
        }
        
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto MountExchangeDatabase(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeDatabasePDto mbxDatbasePDto) {
            return null;
        }
        
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> MountExchangeDatabaseAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeDatabasePDto mbxDatbasePDto) {
            return null;
        }
        
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto DismountExchangeDatabase(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeDatabasePDto mbxDatbasePDto) {
            return null;
        }
        
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> DismountExchangeDatabaseAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeDatabasePDto mbxDatbasePDto) {
            return null;
        }
        
        public BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeOrganizationListPDto SyncOrgMailboxDatabase(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeOrganizationListPDto orgLis) {
            return null;
        }
        
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeOrganizationListPDto> SyncOrgMailboxDatabaseAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeOrganizationListPDto orgLis) {
            return null;
        }
        
        public BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeGenericReportListPDto CreateGenericReport(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeGenericReportInputPDto exgGenericReportPDto) {
            return null;
        }
        
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeGenericReportListPDto> CreateGenericReportAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeGenericReportInputPDto exgGenericReportPDto) {
            return null;
        }
        
        public BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailboxesProtocolListPDto GetUserListWithProtocolDetails(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeOrganizationPDto orgDetails) {
            return null;
        }
        
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailboxesProtocolListPDto> GetUserListWithProtocolDetailsAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeOrganizationPDto orgDetails) {
            return null;
        }
        
        public BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailboxProtocolPDto GetUserWithProtocolDetails(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeOrganizationPDto orgDetails) {
            return null;
        }
        
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailboxProtocolPDto> GetUserWithProtocolDetailsAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeOrganizationPDto orgDetails) {
            return null;
        }
        
        public BRARENEX.Common.Provisioning.Dtos.Exchange.MessageTrackingListPdto GetMessageTrackingReport(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMessageTraceReportsSearchPDto messageTraceReportSearchDetails) {
            return null;
        }
        
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.Exchange.MessageTrackingListPdto> GetMessageTrackingReportAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMessageTraceReportsSearchPDto messageTraceReportSearchDetails) {
            return null;
        }
        
        public BRARENEX.Common.Provisioning.Dtos.Exchange.TrackingEventListPDto GetMessageTracking(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMessageTraceSearchPDto messageTraceSearchDetails) {
            return null;
        }
        
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.Exchange.TrackingEventListPDto> GetMessageTrackingAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMessageTraceSearchPDto messageTraceSearchDetails) {
            return null;
        }
        
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto UpdateOutlookAnywhere(BRARENEX.Common.Provisioning.Dtos.Exchange.OutlookAnywhrPDto outLookPDto) {
            return null;
        }
        
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> UpdateOutlookAnywhereAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.OutlookAnywhrPDto outLookPDto) {
            return null;
        }
        
        public BRARENEX.Common.Provisioning.Dtos.Exchange.OutlookAnywhrListPDto GetOutlookAnywhereServers(BRARENEX.Common.Provisioning.Dtos.Exchange.OutlookAnywhrPDto outlookAnywhrPDto) {
            return null;
        }
        
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.Exchange.OutlookAnywhrListPDto> GetOutlookAnywhereServersAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.OutlookAnywhrPDto outlookAnywhrPDto) {
            return null;
        }
        
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto SetPublicFolderPermissionsForUser(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailboxSettingsPDto mbxSettingsPDto) {
            return null;
        }
        
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> SetPublicFolderPermissionsForUserAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailboxSettingsPDto mbxSettingsPDto) {
            return null;
        }
        
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto SetPFPermissionForDomainUsers(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangePFSettingPDto pfInfo) {
            return null;
        }
        
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> SetPFPermissionForDomainUsersAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangePFSettingPDto pfInfo) {
            return null;
        }
        
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto AddUsersToJournalDistributionGroup(BRARENEX.Common.Provisioning.Dtos.Exchange.JournalRulePDto journalRulePDto) {
            return null;
        }
        
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> AddUsersToJournalDistributionGroupAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.JournalRulePDto journalRulePDto) {
            return null;
        }
        
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto AddUsersInBlockedDomainsRuleDG(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeOrganizationPDto orgPdto) {
            return null;
        }
        
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> AddUsersInBlockedDomainsRuleDGAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeOrganizationPDto orgPdto) {
            return null;
        }
    }
}
