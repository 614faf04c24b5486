namespace BRARENEX.Provisioning.Endpoints.ExchangeServerService {
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class ExchangeServerServiceClient : System.ServiceModel.ClientBase<IExchangeServerService>, IExchangeServerService {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto AddOrganizationMailDomain(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailDomainPDto domainInfo) {
            return default(BRARENEX.Common.Provisioning.Dtos.StatusPDto);
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> AddOrganizationMailDomainAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailDomainPDto domainInfo) {
            return default(System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto>);
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto ImportOrganizationMailDomain(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailDomainPDto domainInfo) {
            return default(BRARENEX.Common.Provisioning.Dtos.StatusPDto);
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> ImportOrganizationMailDomainAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailDomainPDto domainInfo) {
            return default(System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto>);
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto DeleteOrganizationMailDomain(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailDomainPDto domainInfo) {
            return default(BRARENEX.Common.Provisioning.Dtos.StatusPDto);
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> DeleteOrganizationMailDomainAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailDomainPDto domainInfo) {
            return default(System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto>);
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto DeleteMailDomainRecipients(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailDomainPDto domainInfo) {
            return default(BRARENEX.Common.Provisioning.Dtos.StatusPDto);
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> DeleteMailDomainRecipientsAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailDomainPDto domainInfo) {
            return default(System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto>);
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto UpdateMailDomainType(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailDomainPDto domainInfo) {
            return default(BRARENEX.Common.Provisioning.Dtos.StatusPDto);
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> UpdateMailDomainTypeAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailDomainPDto domainInfo) {
            return default(System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto>);
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public BRARENEX.Common.Provisioning.Dtos.Exchange.ActiveSyncPolicyListPDto GetAllActiveSyncPoliciesSettings(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeSettingsPDto exchangeSettingsPDto) {
            return default(BRARENEX.Common.Provisioning.Dtos.Exchange.ActiveSyncPolicyListPDto);
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.Exchange.ActiveSyncPolicyListPDto> GetAllActiveSyncPoliciesSettingsAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeSettingsPDto exchangeSettingsPDto) {
            return default(System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.Exchange.ActiveSyncPolicyListPDto>);
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto UpdateUserActiveSyncSettings(BRARENEX.Common.Provisioning.Dtos.Exchange.MailboxActiveSyncSettingsPDto asSettingsPDto) {
            return default(BRARENEX.Common.Provisioning.Dtos.StatusPDto);
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> UpdateUserActiveSyncSettingsAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.MailboxActiveSyncSettingsPDto asSettingsPDto) {
            return default(System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto>);
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public BRARENEX.Common.Provisioning.Dtos.Exchange.MailboxActiveSyncSettingsListPDto GetUserActiveSyncSettings(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailboxSettingsPDto mbxSettingsPDto) {
            return default(BRARENEX.Common.Provisioning.Dtos.Exchange.MailboxActiveSyncSettingsListPDto);
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.Exchange.MailboxActiveSyncSettingsListPDto> GetUserActiveSyncSettingsAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailboxSettingsPDto mbxSettingsPDto) {
            return default(System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.Exchange.MailboxActiveSyncSettingsListPDto>);
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeDatabaseListPDto GetMailboxDatabases(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeSettingsPDto exchangeSettingsPDto) {
            return default(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeDatabaseListPDto);
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeDatabaseListPDto> GetMailboxDatabasesAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeSettingsPDto exchangeSettingsPDto) {
            return default(System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeDatabaseListPDto>);
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public BRARENEX.Common.Provisioning.Dtos.Exchange.MailboxStatusPDto CreateUser(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailboxSettingsPDto mailboxInfo) {
            return default(BRARENEX.Common.Provisioning.Dtos.Exchange.MailboxStatusPDto);
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.Exchange.MailboxStatusPDto> CreateUserAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailboxSettingsPDto mailboxInfo) {
            return default(System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.Exchange.MailboxStatusPDto>);
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto DeleteUser(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailboxSettingsPDto mailboxInfo) {
            return default(BRARENEX.Common.Provisioning.Dtos.StatusPDto);
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> DeleteUserAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailboxSettingsPDto mailboxInfo) {
            return default(System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto>);
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public BRARENEX.Common.Provisioning.Dtos.Exchange.ExchGeneralPropertiesPDto GetUserGeneralSettings(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailboxSettingsPDto mailboxInfo) {
            return default(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchGeneralPropertiesPDto);
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.Exchange.ExchGeneralPropertiesPDto> GetUserGeneralSettingsAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailboxSettingsPDto mailboxInfo) {
            return default(System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.Exchange.ExchGeneralPropertiesPDto>);
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto UpdateUserGeneralSettings(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailboxSettingsPDto mailboxInfo, BRARENEX.Common.Provisioning.Dtos.Exchange.ExchGeneralPropertiesPDto oProperties) {
            return default(BRARENEX.Common.Provisioning.Dtos.StatusPDto);
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> UpdateUserGeneralSettingsAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailboxSettingsPDto mailboxInfo, BRARENEX.Common.Provisioning.Dtos.Exchange.ExchGeneralPropertiesPDto oProperties) {
            return default(System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto>);
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public BRARENEX.Common.Provisioning.Dtos.Exchange.ExchAdvancePropertiesPDto GetUserAdvSettings(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailboxSettingsPDto mailboxInfo) {
            return default(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchAdvancePropertiesPDto);
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.Exchange.ExchAdvancePropertiesPDto> GetUserAdvSettingsAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailboxSettingsPDto mailboxInfo) {
            return default(System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.Exchange.ExchAdvancePropertiesPDto>);
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto UpdateUserAdvSettings(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailboxSettingsPDto mailboxInfo, BRARENEX.Common.Provisioning.Dtos.Exchange.ExchAdvancePropertiesPDto oProperties) {
            return default(BRARENEX.Common.Provisioning.Dtos.StatusPDto);
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> UpdateUserAdvSettingsAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailboxSettingsPDto mailboxInfo, BRARENEX.Common.Provisioning.Dtos.Exchange.ExchAdvancePropertiesPDto oProperties) {
            return default(System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto>);
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto UpdateUserPasswordResetSetting(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailboxSettingsPDto mailboxInfo) {
            return default(BRARENEX.Common.Provisioning.Dtos.StatusPDto);
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> UpdateUserPasswordResetSettingAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailboxSettingsPDto mailboxInfo) {
            return default(System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto>);
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto UpdateUserRetentionPolicySettings(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailboxSettingsPDto mailboxInfo, BRARENEX.Common.Provisioning.Dtos.Exchange.ExchAdvancePropertiesPDto oProperties) {
            return default(BRARENEX.Common.Provisioning.Dtos.StatusPDto);
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> UpdateUserRetentionPolicySettingsAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailboxSettingsPDto mailboxInfo, BRARENEX.Common.Provisioning.Dtos.Exchange.ExchAdvancePropertiesPDto oProperties) {
            return default(System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto>);
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto CreateArchiveMailbox(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailboxSettingsPDto mailboxInfo) {
            return default(BRARENEX.Common.Provisioning.Dtos.StatusPDto);
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> CreateArchiveMailboxAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailboxSettingsPDto mailboxInfo) {
            return default(System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto>);
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto UpdateArchiveMailbox(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailboxSettingsPDto mailboxInfo, bool isEnabled) {
            return default(BRARENEX.Common.Provisioning.Dtos.StatusPDto);
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> UpdateArchiveMailboxAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailboxSettingsPDto mailboxInfo, bool isEnabled) {
            return default(System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto>);
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeArchiveMailboxListPDto GetArchiveMailboxSetting(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailboxSettingsPDto mailboxInfo) {
            return default(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeArchiveMailboxListPDto);
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeArchiveMailboxListPDto> GetArchiveMailboxSettingAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailboxSettingsPDto mailboxInfo) {
            return default(System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeArchiveMailboxListPDto>);
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto UpdateArchiveMailboxQuota(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeArchiveMailboxPDto mailboxInfo) {
            return default(BRARENEX.Common.Provisioning.Dtos.StatusPDto);
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> UpdateArchiveMailboxQuotaAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeArchiveMailboxPDto mailboxInfo) {
            return default(System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto>);
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailboxDetailsPDto DisableMailbox(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailboxSettingsPDto mailboxInfo) {
            return default(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailboxDetailsPDto);
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailboxDetailsPDto> DisableMailboxAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailboxSettingsPDto mailboxInfo) {
            return default(System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailboxDetailsPDto>);
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto EnableMailbox(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailboxSettingsPDto mailboxInfo) {
            return default(BRARENEX.Common.Provisioning.Dtos.StatusPDto);
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> EnableMailboxAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailboxSettingsPDto mailboxInfo) {
            return default(System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto>);
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailboxDetailsPDto GetDisabledMailboxDetails(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailboxSettingsPDto mailboxInfo) {
            return default(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailboxDetailsPDto);
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailboxDetailsPDto> GetDisabledMailboxDetailsAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailboxSettingsPDto mailboxInfo) {
            return default(System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailboxDetailsPDto>);
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public BRARENEX.Common.Provisioning.Dtos.Exchange.EmailAddressListPDto GetUserEmailAddresses(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailboxSettingsPDto mailboxInfo) {
            return default(BRARENEX.Common.Provisioning.Dtos.Exchange.EmailAddressListPDto);
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.Exchange.EmailAddressListPDto> GetUserEmailAddressesAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailboxSettingsPDto mailboxInfo) {
            return default(System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.Exchange.EmailAddressListPDto>);
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto AddUserEmailAddress(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailboxSettingsPDto mailboxInfo) {
            return default(BRARENEX.Common.Provisioning.Dtos.StatusPDto);
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> AddUserEmailAddressAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailboxSettingsPDto mailboxInfo) {
            return default(System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto>);
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto DeleteUserEmailAddress(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailboxSettingsPDto mailboxInfo) {
            return default(BRARENEX.Common.Provisioning.Dtos.StatusPDto);
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> DeleteUserEmailAddressAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailboxSettingsPDto mailboxInfo) {
            return default(System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto>);
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto SetPrimaryEmailAddress(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailboxSettingsPDto mailboxInfo) {
            return default(BRARENEX.Common.Provisioning.Dtos.StatusPDto);
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> SetPrimaryEmailAddressAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailboxSettingsPDto mailboxInfo) {
            return default(System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto>);
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto ChangeUserPassword(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailboxPasswordPDto userMailboxPasswordPDto) {
            return default(BRARENEX.Common.Provisioning.Dtos.StatusPDto);
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> ChangeUserPasswordAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailboxPasswordPDto userMailboxPasswordPDto) {
            return default(System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto>);
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeRecipientListPDto GetUserSendOnBehalfUsers(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailboxSettingsPDto mailboxInfo) {
            return default(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeRecipientListPDto);
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeRecipientListPDto> GetUserSendOnBehalfUsersAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailboxSettingsPDto mailboxInfo) {
            return default(System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeRecipientListPDto>);
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto AddUserSendOnBehalfUsers(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailboxSettingsPDto mailboxInfo, BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeRecipientListPDto toUsers) {
            return default(BRARENEX.Common.Provisioning.Dtos.StatusPDto);
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> AddUserSendOnBehalfUsersAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailboxSettingsPDto mailboxInfo, BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeRecipientListPDto toUsers) {
            return default(System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto>);
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto RemoveUserSendOnBehalfUsers(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailboxSettingsPDto mailboxInfo, BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeRecipientListPDto toUsers) {
            return default(BRARENEX.Common.Provisioning.Dtos.StatusPDto);
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> RemoveUserSendOnBehalfUsersAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailboxSettingsPDto mailboxInfo, BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeRecipientListPDto toUsers) {
            return default(System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto>);
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeRecipientListPDto GetUserAcceptedSenders(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailboxSettingsPDto mailboxInfo) {
            return default(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeRecipientListPDto);
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeRecipientListPDto> GetUserAcceptedSendersAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailboxSettingsPDto mailboxInfo) {
            return default(System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeRecipientListPDto>);
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto AddUserAcceptedSenders(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailboxSettingsPDto mailboxInfo, BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeRecipientListPDto toUsers) {
            return default(BRARENEX.Common.Provisioning.Dtos.StatusPDto);
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> AddUserAcceptedSendersAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailboxSettingsPDto mailboxInfo, BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeRecipientListPDto toUsers) {
            return default(System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto>);
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto RemoveUserAcceptedSenders(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailboxSettingsPDto mailboxInfo, BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeRecipientListPDto toUsers) {
            return default(BRARENEX.Common.Provisioning.Dtos.StatusPDto);
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> RemoveUserAcceptedSendersAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailboxSettingsPDto mailboxInfo, BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeRecipientListPDto toUsers) {
            return default(System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto>);
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeRecipientListPDto GetUserRejectedSenders(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailboxSettingsPDto mailboxInfo) {
            return default(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeRecipientListPDto);
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeRecipientListPDto> GetUserRejectedSendersAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailboxSettingsPDto mailboxInfo) {
            return default(System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeRecipientListPDto>);
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto AddUserRejectedSenders(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailboxSettingsPDto mailboxInfo, BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeRecipientListPDto toUsers) {
            return default(BRARENEX.Common.Provisioning.Dtos.StatusPDto);
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> AddUserRejectedSendersAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailboxSettingsPDto mailboxInfo, BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeRecipientListPDto toUsers) {
            return default(System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto>);
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto RemoveUserRejectedSenders(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailboxSettingsPDto mailboxInfo, BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeRecipientListPDto toUsers) {
            return default(BRARENEX.Common.Provisioning.Dtos.StatusPDto);
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> RemoveUserRejectedSendersAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailboxSettingsPDto mailboxInfo, BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeRecipientListPDto toUsers) {
            return default(System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto>);
        }
    }
}
