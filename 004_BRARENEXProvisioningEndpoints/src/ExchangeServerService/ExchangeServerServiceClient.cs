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
            return base.Channel.UpdateBulkUserOWAPolicySettings(mailboxInfo);
        }
        
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeBulkUpdateUserListPDto> UpdateBulkUserOWAPolicySettingsAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeBulkUpdateUserListPDto mailboxInfo) {
            return base.Channel.UpdateBulkUserOWAPolicySettingsAsync(mailboxInfo);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.Exchange.OWAMailboxPolicyPDto GetOWAPolicySetting(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangePolicySettingPDto policyPDto) {
            return base.Channel.GetOWAPolicySetting(policyPDto);
        }
        
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.Exchange.OWAMailboxPolicyPDto> GetOWAPolicySettingAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangePolicySettingPDto policyPDto) {
            return base.Channel.GetOWAPolicySettingAsync(policyPDto);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeBulkUpdateUserListPDto UpdateBulkUserASyncPolicySettings(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeBulkUpdateUserListPDto mailboxInfo) {
            return base.Channel.UpdateBulkUserASyncPolicySettings(mailboxInfo);
        }
        
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeBulkUpdateUserListPDto> UpdateBulkUserASyncPolicySettingsAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeBulkUpdateUserListPDto mailboxInfo) {
            return base.Channel.UpdateBulkUserASyncPolicySettingsAsync(mailboxInfo);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailflowPDto CreateMailflowRule(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailflowPDto mailflowRule) {
            return base.Channel.CreateMailflowRule(mailflowRule);
        }
        
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailflowPDto> CreateMailflowRuleAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailflowPDto mailflowRule) {
            return base.Channel.CreateMailflowRuleAsync(mailflowRule);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailflowPDto GetMailflowRule(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailflowPDto mailflowRule) {
            return base.Channel.GetMailflowRule(mailflowRule);
        }
        
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailflowPDto> GetMailflowRuleAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailflowPDto mailflowRule) {
            return base.Channel.GetMailflowRuleAsync(mailflowRule);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto DeleteMailflowRule(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailflowPDto mailflowRule) {
            return base.Channel.DeleteMailflowRule(mailflowRule);
        }
        
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> DeleteMailflowRuleAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailflowPDto mailflowRule) {
            return base.Channel.DeleteMailflowRuleAsync(mailflowRule);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto EnableDisableMailFlowRule(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailflowPDto mailflowRule) {
            return base.Channel.EnableDisableMailFlowRule(mailflowRule);
        }
        
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> EnableDisableMailFlowRuleAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailflowPDto mailflowRule) {
            return base.Channel.EnableDisableMailFlowRuleAsync(mailflowRule);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailboxDetailsPDto CheckDisabledMbxExists(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailboxSettingsPDto mailboxPDto) {
            return base.Channel.CheckDisabledMbxExists(mailboxPDto);
        }
        
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailboxDetailsPDto> CheckDisabledMbxExistsAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailboxSettingsPDto mailboxPDto) {
            return base.Channel.CheckDisabledMbxExistsAsync(mailboxPDto);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto RemoveDelegatesForResourceMailbox(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailboxSettingsPDto exgMbxMailboxSettingsPDto, BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeRecipientListPDto toUsers) {
            return base.Channel.RemoveDelegatesForResourceMailbox(exgMbxMailboxSettingsPDto, toUsers);
        }
        
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> RemoveDelegatesForResourceMailboxAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailboxSettingsPDto exgMbxMailboxSettingsPDto, BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeRecipientListPDto toUsers) {
            return base.Channel.RemoveDelegatesForResourceMailboxAsync(exgMbxMailboxSettingsPDto, toUsers);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto AddResourceMailboxBookInPolicyRequest(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailboxSettingsPDto mbxSettingsPDto, BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeRecipientListPDto toUsers) {
            return base.Channel.AddResourceMailboxBookInPolicyRequest(mbxSettingsPDto, toUsers);
        }
        
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> AddResourceMailboxBookInPolicyRequestAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailboxSettingsPDto mbxSettingsPDto, BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeRecipientListPDto toUsers) {
            return base.Channel.AddResourceMailboxBookInPolicyRequestAsync(mbxSettingsPDto, toUsers);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.Exchange.PolicyUserListPDto GetResourceMailboxBookInPolicyUsers(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailboxSettingsPDto mbxSettingsPDto) {
            return base.Channel.GetResourceMailboxBookInPolicyUsers(mbxSettingsPDto);
        }
        
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.Exchange.PolicyUserListPDto> GetResourceMailboxBookInPolicyUsersAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailboxSettingsPDto mbxSettingsPDto) {
            return base.Channel.GetResourceMailboxBookInPolicyUsersAsync(mbxSettingsPDto);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto RemoveResourceMailboxBookInPolicyUsers(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailboxSettingsPDto mbxSettingsPDto, BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeRecipientListPDto toUsers) {
            return base.Channel.RemoveResourceMailboxBookInPolicyUsers(mbxSettingsPDto, toUsers);
        }
        
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> RemoveResourceMailboxBookInPolicyUsersAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailboxSettingsPDto mbxSettingsPDto, BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeRecipientListPDto toUsers) {
            return base.Channel.RemoveResourceMailboxBookInPolicyUsersAsync(mbxSettingsPDto, toUsers);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto AddResourceMailboxRequestInPolicyUsers(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailboxSettingsPDto mbxSettingsPDto, BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeRecipientListPDto toUsers) {
            return base.Channel.AddResourceMailboxRequestInPolicyUsers(mbxSettingsPDto, toUsers);
        }
        
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> AddResourceMailboxRequestInPolicyUsersAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailboxSettingsPDto mbxSettingsPDto, BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeRecipientListPDto toUsers) {
            return base.Channel.AddResourceMailboxRequestInPolicyUsersAsync(mbxSettingsPDto, toUsers);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.Exchange.PolicyUserListPDto GetResourceMailboxRequestInPolicyUsers(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailboxSettingsPDto mbxSettingsPDto) {
            return base.Channel.GetResourceMailboxRequestInPolicyUsers(mbxSettingsPDto);
        }
        
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.Exchange.PolicyUserListPDto> GetResourceMailboxRequestInPolicyUsersAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailboxSettingsPDto mbxSettingsPDto) {
            return base.Channel.GetResourceMailboxRequestInPolicyUsersAsync(mbxSettingsPDto);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto RemoveResourceMailboxRequestInPolicyUsers(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailboxSettingsPDto mbxSettingsPDto, BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeRecipientListPDto toUsers) {
            return base.Channel.RemoveResourceMailboxRequestInPolicyUsers(mbxSettingsPDto, toUsers);
        }
        
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> RemoveResourceMailboxRequestInPolicyUsersAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailboxSettingsPDto mbxSettingsPDto, BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeRecipientListPDto toUsers) {
            return base.Channel.RemoveResourceMailboxRequestInPolicyUsersAsync(mbxSettingsPDto, toUsers);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto AddResourceMailboxOutPolicyUsers(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailboxSettingsPDto mbxSettingsPDto, BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeRecipientListPDto toUsers) {
            return base.Channel.AddResourceMailboxOutPolicyUsers(mbxSettingsPDto, toUsers);
        }
        
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> AddResourceMailboxOutPolicyUsersAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailboxSettingsPDto mbxSettingsPDto, BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeRecipientListPDto toUsers) {
            return base.Channel.AddResourceMailboxOutPolicyUsersAsync(mbxSettingsPDto, toUsers);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.Exchange.PolicyUserListPDto GetResourceMailboxOutPolicyUsers(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailboxSettingsPDto mbxSettingsPDto) {
            return base.Channel.GetResourceMailboxOutPolicyUsers(mbxSettingsPDto);
        }
        
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.Exchange.PolicyUserListPDto> GetResourceMailboxOutPolicyUsersAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailboxSettingsPDto mbxSettingsPDto) {
            return base.Channel.GetResourceMailboxOutPolicyUsersAsync(mbxSettingsPDto);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto RemoveResourceMailboxOutPolicyUsers(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailboxSettingsPDto mbxSettingsPDto, BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeRecipientListPDto toUsers) {
            return base.Channel.RemoveResourceMailboxOutPolicyUsers(mbxSettingsPDto, toUsers);
        }
        
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> RemoveResourceMailboxOutPolicyUsersAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailboxSettingsPDto mbxSettingsPDto, BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeRecipientListPDto toUsers) {
            return base.Channel.RemoveResourceMailboxOutPolicyUsersAsync(mbxSettingsPDto, toUsers);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto UpdateResourceMaiboxPolicySettings(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailboxSettingsPDto exgMbxMailboxSettingsPDto, BRARENEX.Common.Provisioning.Dtos.Exchange.ResourceMailboxPropertiesPDto oProperties) {
            return base.Channel.UpdateResourceMaiboxPolicySettings(exgMbxMailboxSettingsPDto, oProperties);
        }
        
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> UpdateResourceMaiboxPolicySettingsAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailboxSettingsPDto exgMbxMailboxSettingsPDto, BRARENEX.Common.Provisioning.Dtos.Exchange.ResourceMailboxPropertiesPDto oProperties) {
            return base.Channel.UpdateResourceMaiboxPolicySettingsAsync(exgMbxMailboxSettingsPDto, oProperties);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.Exchange.ResourceMailboxPropertiesPDto GetResourceMaiboxPolicySettings(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailboxSettingsPDto exgMbxMailboxSettingsPDto) {
            return base.Channel.GetResourceMaiboxPolicySettings(exgMbxMailboxSettingsPDto);
        }
        
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.Exchange.ResourceMailboxPropertiesPDto> GetResourceMaiboxPolicySettingsAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailboxSettingsPDto exgMbxMailboxSettingsPDto) {
            return base.Channel.GetResourceMaiboxPolicySettingsAsync(exgMbxMailboxSettingsPDto);
        }

        public BRARENEX.Common.Provisioning.Dtos.StatusPDto CreateExchangeDatabaseEx(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeDatabasePDto mbxDatbasePDto)
        {
            return base.Channel.CreateExchangeDatabaseEx(mbxDatbasePDto);
        }
        
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> CreateExchangeDatabaseExAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeDatabasePDto mbxDatbasePDto) {
            return base.Channel.CreateExchangeDatabaseExAsync(mbxDatbasePDto);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto DeleteExchangeDatabase(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeDatabasePDto mbxDatbasePDto) {
            return base.Channel.DeleteExchangeDatabase(mbxDatbasePDto);
        }
        
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> DeleteExchangeDatabaseAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeDatabasePDto mbxDatbasePDto) {
            return base.Channel.DeleteExchangeDatabaseAsync(mbxDatbasePDto);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto MountExchangeDatabase(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeDatabasePDto mbxDatbasePDto) {
            return base.Channel.MountExchangeDatabase(mbxDatbasePDto);
        }
        
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> MountExchangeDatabaseAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeDatabasePDto mbxDatbasePDto) {
            return base.Channel.MountExchangeDatabaseAsync(mbxDatbasePDto);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto DismountExchangeDatabase(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeDatabasePDto mbxDatbasePDto) {
            return base.Channel.DismountExchangeDatabase(mbxDatbasePDto);
        }
        
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> DismountExchangeDatabaseAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeDatabasePDto mbxDatbasePDto) {
            return base.Channel.DismountExchangeDatabaseAsync(mbxDatbasePDto);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeOrganizationListPDto SyncOrgMailboxDatabase(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeOrganizationListPDto orgLis) {
            return base.Channel.SyncOrgMailboxDatabase(orgLis);
        }
        
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeOrganizationListPDto> SyncOrgMailboxDatabaseAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeOrganizationListPDto orgLis) {
            return base.Channel.SyncOrgMailboxDatabaseAsync(orgLis);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeGenericReportListPDto CreateGenericReport(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeGenericReportInputPDto exgGenericReportPDto) {
            return base.Channel.CreateGenericReport(exgGenericReportPDto);
        }
        
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeGenericReportListPDto> CreateGenericReportAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeGenericReportInputPDto exgGenericReportPDto) {
            return base.Channel.CreateGenericReportAsync(exgGenericReportPDto);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailboxesProtocolListPDto GetUserListWithProtocolDetails(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeOrganizationPDto orgDetails) {
            return base.Channel.GetUserListWithProtocolDetails(orgDetails);
        }
        
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailboxesProtocolListPDto> GetUserListWithProtocolDetailsAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeOrganizationPDto orgDetails) {
            return base.Channel.GetUserListWithProtocolDetailsAsync(orgDetails);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailboxProtocolPDto GetUserWithProtocolDetails(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeOrganizationPDto orgDetails) {
            return base.Channel.GetUserWithProtocolDetails(orgDetails);
        }
        
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailboxProtocolPDto> GetUserWithProtocolDetailsAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeOrganizationPDto orgDetails) {
            return base.Channel.GetUserWithProtocolDetailsAsync(orgDetails);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.Exchange.MessageTrackingListPdto GetMessageTrackingReport(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMessageTraceReportsSearchPDto messageTraceReportSearchDetails) {
            return base.Channel.GetMessageTrackingReport(messageTraceReportSearchDetails);
        }
        
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.Exchange.MessageTrackingListPdto> GetMessageTrackingReportAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMessageTraceReportsSearchPDto messageTraceReportSearchDetails) {
            return base.Channel.GetMessageTrackingReportAsync(messageTraceReportSearchDetails);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.Exchange.TrackingEventListPDto GetMessageTracking(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMessageTraceSearchPDto messageTraceSearchDetails) {
            return base.Channel.GetMessageTracking(messageTraceSearchDetails);
        }
        
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.Exchange.TrackingEventListPDto> GetMessageTrackingAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMessageTraceSearchPDto messageTraceSearchDetails) {
            return base.Channel.GetMessageTrackingAsync(messageTraceSearchDetails);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto UpdateOutlookAnywhere(BRARENEX.Common.Provisioning.Dtos.Exchange.OutlookAnywhrPDto outLookPDto) {
            return base.Channel.UpdateOutlookAnywhere(outLookPDto);
        }
        
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> UpdateOutlookAnywhereAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.OutlookAnywhrPDto outLookPDto) {
            return base.Channel.UpdateOutlookAnywhereAsync(outLookPDto);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.Exchange.OutlookAnywhrListPDto GetOutlookAnywhereServers(BRARENEX.Common.Provisioning.Dtos.Exchange.OutlookAnywhrPDto outlookAnywhrPDto) {
            return base.Channel.GetOutlookAnywhereServers(outlookAnywhrPDto);
        }
        
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.Exchange.OutlookAnywhrListPDto> GetOutlookAnywhereServersAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.OutlookAnywhrPDto outlookAnywhrPDto) {
            return base.Channel.GetOutlookAnywhereServersAsync(outlookAnywhrPDto);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto SetPublicFolderPermissionsForUser(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailboxSettingsPDto mbxSettingsPDto) {
            return base.Channel.SetPublicFolderPermissionsForUser(mbxSettingsPDto);
        }
        
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> SetPublicFolderPermissionsForUserAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailboxSettingsPDto mbxSettingsPDto) {
            return base.Channel.SetPublicFolderPermissionsForUserAsync(mbxSettingsPDto);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto SetPFPermissionForDomainUsers(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangePFSettingPDto pfInfo) {
            return base.Channel.SetPFPermissionForDomainUsers(pfInfo);
        }
        
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> SetPFPermissionForDomainUsersAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangePFSettingPDto pfInfo) {
            return base.Channel.SetPFPermissionForDomainUsersAsync(pfInfo);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto AddUsersToJournalDistributionGroup(BRARENEX.Common.Provisioning.Dtos.Exchange.JournalRulePDto journalRulePDto) {
            return base.Channel.AddUsersToJournalDistributionGroup(journalRulePDto);
        }
        
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> AddUsersToJournalDistributionGroupAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.JournalRulePDto journalRulePDto) {
            return base.Channel.AddUsersToJournalDistributionGroupAsync(journalRulePDto);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto AddUsersInBlockedDomainsRuleDG(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeOrganizationPDto orgPdto) {
            return base.Channel.AddUsersInBlockedDomainsRuleDG(orgPdto);
        }
        
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> AddUsersInBlockedDomainsRuleDGAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeOrganizationPDto orgPdto) {
            return base.Channel.AddUsersInBlockedDomainsRuleDGAsync(orgPdto);
        }
    }
}
