/*
 * Client half of the Exchange provisioning service covering mail domains, ActiveSync, mailbox
 * databases, user mailboxes, archives, email addresses, passwords and the delegate and sender
 * lists of a mailbox. The class derives from ClientBase<IExchangeServerService> and implements
 * that interface, and every member hands its arguments unchanged to base.Channel and returns the
 * reply as is. Each operation appears twice: a blocking form and a Task form, where the Task form
 * calls the channel's own async operation instead of wrapping the blocking one. Both forms, and
 * the list methods in the other part of this class, share the single channel that ClientBase
 * keeps. No call here checks its input or enforces any order between operations.
 */
namespace BRARENEX.Provisioning.Endpoints.ExchangeServerService {
    public partial class ExchangeServerServiceClient : System.ServiceModel.ClientBase<IExchangeServerService>, IExchangeServerService {
        /// <summary>
        /// MethodImplOptions.NoInlining stops the JIT from inlining this one-line forwarder, so it
        /// always keeps its own frame with its own name in stack traces; every member of this part
        /// carries it, while the list methods in the other part do not.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto AddOrganizationMailDomain(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailDomainPDto domainInfo) {
            // Blocks the calling thread until the service replies or the channel throws; there is
            // no try/catch, so a fault or communication exception goes straight to the caller, and
            // a null domainInfo is passed on without a check.
            return base.Channel.AddOrganizationMailDomain(domainInfo);
        }
        
        /// <summary>
        /// The Task form has no async or await: it returns the channel's Task directly, so a
        /// failure in the service call shows up when that Task is awaited, while an exception
        /// thrown before the channel creates the Task reaches the caller at once.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> AddOrganizationMailDomainAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailDomainPDto domainInfo) {
            return base.Channel.AddOrganizationMailDomainAsync(domainInfo);
        }
        
        /// <summary>
        /// Takes the same ExchangeMailDomainPDto as AddOrganizationMailDomain; which of the two
        /// actions runs depends only on the operation called, because the client sends the DTO the
        /// same way in both.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto ImportOrganizationMailDomain(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailDomainPDto domainInfo) {
            return base.Channel.ImportOrganizationMailDomain(domainInfo);
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> ImportOrganizationMailDomainAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailDomainPDto domainInfo) {
            return base.Channel.ImportOrganizationMailDomainAsync(domainInfo);
        }
        
        /// <summary>
        /// Deleting a domain and deleting its recipients are separate service operations; neither
        /// method calls the other, so if both are needed the caller chooses the order and checks
        /// each StatusPDto.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto DeleteOrganizationMailDomain(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailDomainPDto domainInfo) {
            return base.Channel.DeleteOrganizationMailDomain(domainInfo);
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> DeleteOrganizationMailDomainAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailDomainPDto domainInfo) {
            return base.Channel.DeleteOrganizationMailDomainAsync(domainInfo);
        }
        
        /// <summary>
        /// Keyed by the same domain DTO as the domain calls, so one ExchangeMailDomainPDto instance
        /// can be reused for a recipient cleanup and a later domain delete.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto DeleteMailDomainRecipients(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailDomainPDto domainInfo) {
            return base.Channel.DeleteMailDomainRecipients(domainInfo);
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> DeleteMailDomainRecipientsAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailDomainPDto domainInfo) {
            return base.Channel.DeleteMailDomainRecipientsAsync(domainInfo);
        }
        
        /// <summary>
        /// The new domain type travels inside domainInfo, since this call takes no other argument;
        /// whatever fields the DTO holds are serialized as they stand.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto UpdateMailDomainType(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailDomainPDto domainInfo) {
            return base.Channel.UpdateMailDomainType(domainInfo);
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> UpdateMailDomainTypeAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailDomainPDto domainInfo) {
            return base.Channel.UpdateMailDomainTypeAsync(domainInfo);
        }
        
        /// <summary>
        /// Takes the organization-level ExchangeSettingsPDto rather than a mailbox DTO and returns
        /// all ActiveSync policies in one ActiveSyncPolicyListPDto.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public BRARENEX.Common.Provisioning.Dtos.Exchange.ActiveSyncPolicyListPDto GetAllActiveSyncPoliciesSettings(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeSettingsPDto exchangeSettingsPDto) {
            return base.Channel.GetAllActiveSyncPoliciesSettings(exchangeSettingsPDto);
        }
        
        /// <summary>
        /// Same forwarding as the blocking form; both share the one channel, so awaiting this Task
        /// does not open a second connection on the client side.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.Exchange.ActiveSyncPolicyListPDto> GetAllActiveSyncPoliciesSettingsAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeSettingsPDto exchangeSettingsPDto) {
            return base.Channel.GetAllActiveSyncPoliciesSettingsAsync(exchangeSettingsPDto);
        }
        
        /// <summary>
        /// The write side takes a single MailboxActiveSyncSettingsPDto, while the read side returns
        /// a MailboxActiveSyncSettingsListPDto, so a caller that reads and then updates picks an
        /// entry from the list and sends it here.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto UpdateUserActiveSyncSettings(BRARENEX.Common.Provisioning.Dtos.Exchange.MailboxActiveSyncSettingsPDto asSettingsPDto) {
            return base.Channel.UpdateUserActiveSyncSettings(asSettingsPDto);
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> UpdateUserActiveSyncSettingsAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.MailboxActiveSyncSettingsPDto asSettingsPDto) {
            return base.Channel.UpdateUserActiveSyncSettingsAsync(asSettingsPDto);
        }
        
        /// <summary>
        /// Keyed by ExchangeMailboxSettingsPDto, the same identity DTO most user calls below take,
        /// and returns the list type described for the update call.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public BRARENEX.Common.Provisioning.Dtos.Exchange.MailboxActiveSyncSettingsListPDto GetUserActiveSyncSettings(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailboxSettingsPDto mbxSettingsPDto) {
            return base.Channel.GetUserActiveSyncSettings(mbxSettingsPDto);
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.Exchange.MailboxActiveSyncSettingsListPDto> GetUserActiveSyncSettingsAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailboxSettingsPDto mbxSettingsPDto) {
            return base.Channel.GetUserActiveSyncSettingsAsync(mbxSettingsPDto);
        }
        
        /// <summary>
        /// Shares its ExchangeSettingsPDto argument with the ActiveSync policy lookup, so one
        /// settings object serves both organization-wide reads.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeDatabaseListPDto GetMailboxDatabases(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeSettingsPDto exchangeSettingsPDto) {
            return base.Channel.GetMailboxDatabases(exchangeSettingsPDto);
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeDatabaseListPDto> GetMailboxDatabasesAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeSettingsPDto exchangeSettingsPDto) {
            return base.Channel.GetMailboxDatabasesAsync(exchangeSettingsPDto);
        }
        
        /// <summary>
        /// Unlike most operations here, CreateUser replies with MailboxStatusPDto instead of the
        /// plain StatusPDto.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public BRARENEX.Common.Provisioning.Dtos.Exchange.MailboxStatusPDto CreateUser(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailboxSettingsPDto mailboxInfo) {
            return base.Channel.CreateUser(mailboxInfo);
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.Exchange.MailboxStatusPDto> CreateUserAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailboxSettingsPDto mailboxInfo) {
            return base.Channel.CreateUserAsync(mailboxInfo);
        }
        
        /// <summary>
        /// Uses the same mailbox DTO as CreateUser; the client keeps no record of created users, so
        /// deleting one that the service does not know is judged by the service and reported back.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto DeleteUser(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailboxSettingsPDto mailboxInfo) {
            return base.Channel.DeleteUser(mailboxInfo);
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> DeleteUserAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailboxSettingsPDto mailboxInfo) {
            return base.Channel.DeleteUserAsync(mailboxInfo);
        }
        
        /// <summary>
        /// Returns ExchGeneralPropertiesPDto, the type UpdateUserGeneralSettings accepts, so a
        /// caller can fetch it, change fields and send it back.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public BRARENEX.Common.Provisioning.Dtos.Exchange.ExchGeneralPropertiesPDto GetUserGeneralSettings(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailboxSettingsPDto mailboxInfo) {
            return base.Channel.GetUserGeneralSettings(mailboxInfo);
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.Exchange.ExchGeneralPropertiesPDto> GetUserGeneralSettingsAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailboxSettingsPDto mailboxInfo) {
            return base.Channel.GetUserGeneralSettingsAsync(mailboxInfo);
        }
        
        /// <summary>
        /// The mailbox identity and the new general properties go in one request; the two DTOs are
        /// separate parameters, so each must be supplied, and neither is checked for null here.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto UpdateUserGeneralSettings(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailboxSettingsPDto mailboxInfo, BRARENEX.Common.Provisioning.Dtos.Exchange.ExchGeneralPropertiesPDto oProperties) {
            return base.Channel.UpdateUserGeneralSettings(mailboxInfo, oProperties);
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> UpdateUserGeneralSettingsAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailboxSettingsPDto mailboxInfo, BRARENEX.Common.Provisioning.Dtos.Exchange.ExchGeneralPropertiesPDto oProperties) {
            return base.Channel.UpdateUserGeneralSettingsAsync(mailboxInfo, oProperties);
        }
        
        /// <summary>
        /// ExchAdvancePropertiesPDto is the same type that list settings use in the other part of
        /// this class and that the retention policy update below takes.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public BRARENEX.Common.Provisioning.Dtos.Exchange.ExchAdvancePropertiesPDto GetUserAdvSettings(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailboxSettingsPDto mailboxInfo) {
            return base.Channel.GetUserAdvSettings(mailboxInfo);
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.Exchange.ExchAdvancePropertiesPDto> GetUserAdvSettingsAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailboxSettingsPDto mailboxInfo) {
            return base.Channel.GetUserAdvSettingsAsync(mailboxInfo);
        }
        
        /// <summary>
        /// Same two-DTO pattern as the general settings update: identity first, properties second,
        /// forwarded in one call with one StatusPDto for the result.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto UpdateUserAdvSettings(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailboxSettingsPDto mailboxInfo, BRARENEX.Common.Provisioning.Dtos.Exchange.ExchAdvancePropertiesPDto oProperties) {
            return base.Channel.UpdateUserAdvSettings(mailboxInfo, oProperties);
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> UpdateUserAdvSettingsAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailboxSettingsPDto mailboxInfo, BRARENEX.Common.Provisioning.Dtos.Exchange.ExchAdvancePropertiesPDto oProperties) {
            return base.Channel.UpdateUserAdvSettingsAsync(mailboxInfo, oProperties);
        }
        
        /// <summary>
        /// Takes only the mailbox DTO, so the password reset setting to apply must already be set
        /// inside mailboxInfo before the call.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto UpdateUserPasswordResetSetting(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailboxSettingsPDto mailboxInfo) {
            return base.Channel.UpdateUserPasswordResetSetting(mailboxInfo);
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> UpdateUserPasswordResetSettingAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailboxSettingsPDto mailboxInfo) {
            return base.Channel.UpdateUserPasswordResetSettingAsync(mailboxInfo);
        }
        
        /// <summary>
        /// Takes the same ExchAdvancePropertiesPDto as UpdateUserAdvSettings but is a separate
        /// operation, so which of the two runs decides what the service does with the properties.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto UpdateUserRetentionPolicySettings(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailboxSettingsPDto mailboxInfo, BRARENEX.Common.Provisioning.Dtos.Exchange.ExchAdvancePropertiesPDto oProperties) {
            return base.Channel.UpdateUserRetentionPolicySettings(mailboxInfo, oProperties);
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> UpdateUserRetentionPolicySettingsAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailboxSettingsPDto mailboxInfo, BRARENEX.Common.Provisioning.Dtos.Exchange.ExchAdvancePropertiesPDto oProperties) {
            return base.Channel.UpdateUserRetentionPolicySettingsAsync(mailboxInfo, oProperties);
        }
        
        /// <summary>
        /// Creation of the archive needs only the mailbox identity; quota and enabled state are
        /// changed by the calls that follow.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto CreateArchiveMailbox(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailboxSettingsPDto mailboxInfo) {
            return base.Channel.CreateArchiveMailbox(mailboxInfo);
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> CreateArchiveMailboxAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailboxSettingsPDto mailboxInfo) {
            return base.Channel.CreateArchiveMailboxAsync(mailboxInfo);
        }
        
        /// <summary>
        /// The enabled flag is a plain bool argument sent beside the mailbox DTO rather than a
        /// field within it; both values are passed unchanged.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto UpdateArchiveMailbox(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailboxSettingsPDto mailboxInfo, bool isEnabled) {
            return base.Channel.UpdateArchiveMailbox(mailboxInfo, isEnabled);
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> UpdateArchiveMailboxAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailboxSettingsPDto mailboxInfo, bool isEnabled) {
            return base.Channel.UpdateArchiveMailboxAsync(mailboxInfo, isEnabled);
        }
        
        /// <summary>
        /// Returns ExchangeArchiveMailboxListPDto even though it is keyed by a single mailbox DTO.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeArchiveMailboxListPDto GetArchiveMailboxSetting(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailboxSettingsPDto mailboxInfo) {
            return base.Channel.GetArchiveMailboxSetting(mailboxInfo);
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeArchiveMailboxListPDto> GetArchiveMailboxSettingAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailboxSettingsPDto mailboxInfo) {
            return base.Channel.GetArchiveMailboxSettingAsync(mailboxInfo);
        }
        
        /// <summary>
        /// The quota update takes ExchangeArchiveMailboxPDto rather than
        /// ExchangeMailboxSettingsPDto, so the caller builds that archive DTO, with its quota
        /// values, instead of reusing the mailbox identity object.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto UpdateArchiveMailboxQuota(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeArchiveMailboxPDto mailboxInfo) {
            return base.Channel.UpdateArchiveMailboxQuota(mailboxInfo);
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> UpdateArchiveMailboxQuotaAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeArchiveMailboxPDto mailboxInfo) {
            return base.Channel.UpdateArchiveMailboxQuotaAsync(mailboxInfo);
        }
        
        /// <summary>
        /// DisableMailbox replies with ExchangeMailboxDetailsPDto, the same type
        /// GetDisabledMailboxDetails returns, whereas EnableMailbox replies only with StatusPDto.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailboxDetailsPDto DisableMailbox(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailboxSettingsPDto mailboxInfo) {
            return base.Channel.DisableMailbox(mailboxInfo);
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailboxDetailsPDto> DisableMailboxAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailboxSettingsPDto mailboxInfo) {
            return base.Channel.DisableMailboxAsync(mailboxInfo);
        }
        
        /// <summary>
        /// Enabling takes the same ExchangeMailboxSettingsPDto as disabling; the client holds no
        /// state between the two calls, so anything the service needs from an earlier disable must
        /// be carried in mailboxInfo.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto EnableMailbox(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailboxSettingsPDto mailboxInfo) {
            return base.Channel.EnableMailbox(mailboxInfo);
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> EnableMailboxAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailboxSettingsPDto mailboxInfo) {
            return base.Channel.EnableMailboxAsync(mailboxInfo);
        }
        
        /// <summary>
        /// Reads details of a disabled mailbox from the same identity DTO as the other mailbox
        /// calls, returned in ExchangeMailboxDetailsPDto.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailboxDetailsPDto GetDisabledMailboxDetails(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailboxSettingsPDto mailboxInfo) {
            return base.Channel.GetDisabledMailboxDetails(mailboxInfo);
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailboxDetailsPDto> GetDisabledMailboxDetailsAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailboxSettingsPDto mailboxInfo) {
            return base.Channel.GetDisabledMailboxDetailsAsync(mailboxInfo);
        }
        
        /// <summary>
        /// Returns EmailAddressListPDto, the same type the list and dynamic list address lookups
        /// return in the other part of this class.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public BRARENEX.Common.Provisioning.Dtos.Exchange.EmailAddressListPDto GetUserEmailAddresses(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailboxSettingsPDto mailboxInfo) {
            return base.Channel.GetUserEmailAddresses(mailboxInfo);
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.Exchange.EmailAddressListPDto> GetUserEmailAddressesAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailboxSettingsPDto mailboxInfo) {
            return base.Channel.GetUserEmailAddressesAsync(mailboxInfo);
        }
        
        /// <summary>
        /// The address to add travels inside mailboxInfo, as no separate address argument exists;
        /// the same holds for the delete and set-primary calls below.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto AddUserEmailAddress(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailboxSettingsPDto mailboxInfo) {
            return base.Channel.AddUserEmailAddress(mailboxInfo);
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> AddUserEmailAddressAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailboxSettingsPDto mailboxInfo) {
            return base.Channel.AddUserEmailAddressAsync(mailboxInfo);
        }
        
        /// <summary>
        /// Deletion is keyed by the same DTO as addition, so a caller can reuse one mailboxInfo
        /// with the address field changed between calls.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto DeleteUserEmailAddress(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailboxSettingsPDto mailboxInfo) {
            return base.Channel.DeleteUserEmailAddress(mailboxInfo);
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> DeleteUserEmailAddressAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailboxSettingsPDto mailboxInfo) {
            return base.Channel.DeleteUserEmailAddressAsync(mailboxInfo);
        }
        
        /// <summary>
        /// Setting the primary address is its own operation; the client does not add the address
        /// first, so a caller that needs a new primary calls AddUserEmailAddress and then this.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto SetPrimaryEmailAddress(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailboxSettingsPDto mailboxInfo) {
            return base.Channel.SetPrimaryEmailAddress(mailboxInfo);
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> SetPrimaryEmailAddressAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailboxSettingsPDto mailboxInfo) {
            return base.Channel.SetPrimaryEmailAddressAsync(mailboxInfo);
        }
        
        /// <summary>
        /// Password changes use their own ExchangeMailboxPasswordPDto; this layer hands it to the
        /// channel unchanged and neither reads nor clears any of its fields.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto ChangeUserPassword(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailboxPasswordPDto userMailboxPasswordPDto) {
            return base.Channel.ChangeUserPassword(userMailboxPasswordPDto);
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> ChangeUserPasswordAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailboxPasswordPDto userMailboxPasswordPDto) {
            return base.Channel.ChangeUserPasswordAsync(userMailboxPasswordPDto);
        }
        
        /// <summary>
        /// Send-on-behalf users come back as ExchangeRecipientListPDto, the same type the add and
        /// remove calls take, so a fetched list can be trimmed and sent to
        /// RemoveUserSendOnBehalfUsers.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeRecipientListPDto GetUserSendOnBehalfUsers(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailboxSettingsPDto mailboxInfo) {
            return base.Channel.GetUserSendOnBehalfUsers(mailboxInfo);
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeRecipientListPDto> GetUserSendOnBehalfUsersAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailboxSettingsPDto mailboxInfo) {
            return base.Channel.GetUserSendOnBehalfUsersAsync(mailboxInfo);
        }
        
        /// <summary>
        /// The whole recipient list is sent in one call and one StatusPDto covers it, so the client
        /// cannot report which individual recipient failed.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto AddUserSendOnBehalfUsers(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailboxSettingsPDto mailboxInfo, BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeRecipientListPDto toUsers) {
            return base.Channel.AddUserSendOnBehalfUsers(mailboxInfo, toUsers);
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> AddUserSendOnBehalfUsersAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailboxSettingsPDto mailboxInfo, BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeRecipientListPDto toUsers) {
            return base.Channel.AddUserSendOnBehalfUsersAsync(mailboxInfo, toUsers);
        }
        
        /// <summary>
        /// Removal mirrors the add call: mailbox identity first, recipients second, both forwarded
        /// as given.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto RemoveUserSendOnBehalfUsers(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailboxSettingsPDto mailboxInfo, BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeRecipientListPDto toUsers) {
            return base.Channel.RemoveUserSendOnBehalfUsers(mailboxInfo, toUsers);
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> RemoveUserSendOnBehalfUsersAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailboxSettingsPDto mailboxInfo, BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeRecipientListPDto toUsers) {
            return base.Channel.RemoveUserSendOnBehalfUsersAsync(mailboxInfo, toUsers);
        }
        
        /// <summary>
        /// Accepted senders follow the same get, add and remove pattern as send-on-behalf users,
        /// using the same two DTO types.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeRecipientListPDto GetUserAcceptedSenders(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailboxSettingsPDto mailboxInfo) {
            return base.Channel.GetUserAcceptedSenders(mailboxInfo);
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeRecipientListPDto> GetUserAcceptedSendersAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailboxSettingsPDto mailboxInfo) {
            return base.Channel.GetUserAcceptedSendersAsync(mailboxInfo);
        }
        
        /// <summary>
        /// Sends the full ExchangeRecipientListPDto in a single request; an empty list is still
        /// forwarded, since nothing here checks its length.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto AddUserAcceptedSenders(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailboxSettingsPDto mailboxInfo, BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeRecipientListPDto toUsers) {
            return base.Channel.AddUserAcceptedSenders(mailboxInfo, toUsers);
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> AddUserAcceptedSendersAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailboxSettingsPDto mailboxInfo, BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeRecipientListPDto toUsers) {
            return base.Channel.AddUserAcceptedSendersAsync(mailboxInfo, toUsers);
        }
        
        /// <summary>
        /// Removes the listed accepted senders in one call, with the same argument order as the add
        /// call.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto RemoveUserAcceptedSenders(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailboxSettingsPDto mailboxInfo, BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeRecipientListPDto toUsers) {
            return base.Channel.RemoveUserAcceptedSenders(mailboxInfo, toUsers);
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> RemoveUserAcceptedSendersAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailboxSettingsPDto mailboxInfo, BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeRecipientListPDto toUsers) {
            return base.Channel.RemoveUserAcceptedSendersAsync(mailboxInfo, toUsers);
        }
        
        /// <summary>
        /// Rejected senders reuse the ExchangeRecipientListPDto shape of the accepted sender calls,
        /// so the same list-building code serves both.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeRecipientListPDto GetUserRejectedSenders(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailboxSettingsPDto mailboxInfo) {
            return base.Channel.GetUserRejectedSenders(mailboxInfo);
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeRecipientListPDto> GetUserRejectedSendersAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailboxSettingsPDto mailboxInfo) {
            return base.Channel.GetUserRejectedSendersAsync(mailboxInfo);
        }
        
        /// <summary>
        /// Adds rejected senders in one batched request and returns a single StatusPDto for the
        /// whole batch.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto AddUserRejectedSenders(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailboxSettingsPDto mailboxInfo, BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeRecipientListPDto toUsers) {
            return base.Channel.AddUserRejectedSenders(mailboxInfo, toUsers);
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> AddUserRejectedSendersAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailboxSettingsPDto mailboxInfo, BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeRecipientListPDto toUsers) {
            return base.Channel.AddUserRejectedSendersAsync(mailboxInfo, toUsers);
        }
        
        /// <summary>
        /// Last of the rejected sender triad; like every member here it forwards directly, so
        /// behaviour for an unknown mailbox or recipient is decided by the service.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto RemoveUserRejectedSenders(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailboxSettingsPDto mailboxInfo, BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeRecipientListPDto toUsers) {
            return base.Channel.RemoveUserRejectedSenders(mailboxInfo, toUsers);
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> RemoveUserRejectedSendersAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailboxSettingsPDto mailboxInfo, BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeRecipientListPDto toUsers) {
            return base.Channel.RemoveUserRejectedSendersAsync(mailboxInfo, toUsers);
        }
    }
}
