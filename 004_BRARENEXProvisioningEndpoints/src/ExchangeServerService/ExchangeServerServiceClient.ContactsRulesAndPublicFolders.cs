/*
 * Synchronous and Task-based client methods for Exchange contacts and their accepted and rejected
 * senders and email addresses, organization journal rules, disclaimers, blocked-domain rules, and
 * public folders. Every method forwards its arguments untouched to ClientBase's Channel and
 * returns what the service replies; none holds state beyond that shared channel. Arguments travel
 * by value, so a change the service makes to a DTO reaches the caller only through the return
 * value. MethodImplOptions.NoInlining keeps the JIT from inlining these wrappers into their
 * callers. A faulted channel leaves this client unusable for later calls.
 */
namespace BRARENEX.Provisioning.Endpoints.ExchangeServerService {
    public partial class ExchangeServerServiceClient : System.ServiceModel.ClientBase<BRARENEX.Provisioning.Endpoints.ExchangeServerService.IExchangeServerService>, BRARENEX.Provisioning.Endpoints.ExchangeServerService.IExchangeServerService {
        
        /// <summary>
        /// Task-returning form of the contact settings read. A fault or timeout in the reply
        /// surfaces when the task is awaited, and awaiting yields the ExchGeneralPropertiesPDto.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.Exchange.ExchGeneralPropertiesPDto> GetContactGeneralSettingsAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeContactSettingPDto contactInfo) {
            return base.Channel.GetContactGeneralSettingsAsync(contactInfo);
        }
        
        /// <summary>
        /// Sends the contact and a recipient list in one request. The StatusPDto reply is the only
        /// result, because the service's own changes to szSenders are not copied back into the
        /// caller's object.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto AddContactAcceptedSenders(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeContactSettingPDto contactInfo, BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeRecipientListPDto szSenders) {
            return base.Channel.AddContactAcceptedSenders(contactInfo, szSenders);
        }
        
        /// <summary>
        /// Async twin of AddContactAcceptedSenders, with the same two arguments. Awaiting the task
        /// gives the StatusPDto or rethrows the failure of the call.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> AddContactAcceptedSendersAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeContactSettingPDto contactInfo, BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeRecipientListPDto szSenders) {
            return base.Channel.AddContactAcceptedSendersAsync(contactInfo, szSenders);
        }
        
        /// <summary>
        /// Takes the same pair as AddContactAcceptedSenders and returns a StatusPDto. Which entries
        /// are affected is decided solely by what szSenders carries.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto RemoveContactAcceptedSenders(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeContactSettingPDto contactInfo, BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeRecipientListPDto szSenders) {
            return base.Channel.RemoveContactAcceptedSenders(contactInfo, szSenders);
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> RemoveContactAcceptedSendersAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeContactSettingPDto contactInfo, BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeRecipientListPDto szSenders) {
            return base.Channel.RemoveContactAcceptedSendersAsync(contactInfo, szSenders);
        }
        
        /// <summary>
        /// Reads back the accepted senders as the same ExchangeRecipientListPDto type that the add
        /// and remove calls send, so a result can be passed straight back into them.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeRecipientListPDto GetMailContactAcceptedSenders(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeContactSettingPDto contactInfo) {
            return base.Channel.GetMailContactAcceptedSenders(contactInfo);
        }
        
        /// <summary>
        /// Non-blocking read of the accepted senders. The list is built from the reply only when
        /// the task completes.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeRecipientListPDto> GetMailContactAcceptedSendersAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeContactSettingPDto contactInfo) {
            return base.Channel.GetMailContactAcceptedSendersAsync(contactInfo);
        }
        
        /// <summary>
        /// The rejected-senders calls repeat the accepted-senders shape exactly: contact plus
        /// recipient list in, StatusPDto out. Only the operation they map to differs, so calling
        /// the wrong set compiles without complaint.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto AddContactRejectedSenders(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeContactSettingPDto contactInfo, BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeRecipientListPDto szSenders) {
            return base.Channel.AddContactRejectedSenders(contactInfo, szSenders);
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> AddContactRejectedSendersAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeContactSettingPDto contactInfo, BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeRecipientListPDto szSenders) {
            return base.Channel.AddContactRejectedSendersAsync(contactInfo, szSenders);
        }
        
        /// <summary>
        /// Same arguments and reply as the add call. As with all these wrappers, nothing about the
        /// outcome is checked here; the caller must read the returned StatusPDto.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto RemoveContactRejectedSenders(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeContactSettingPDto contactInfo, BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeRecipientListPDto szSenders) {
            return base.Channel.RemoveContactRejectedSenders(contactInfo, szSenders);
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> RemoveContactRejectedSendersAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeContactSettingPDto contactInfo, BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeRecipientListPDto szSenders) {
            return base.Channel.RemoveContactRejectedSendersAsync(contactInfo, szSenders);
        }
        
        /// <summary>
        /// Returns the rejected senders in the ExchangeRecipientListPDto shape that
        /// AddContactRejectedSenders and RemoveContactRejectedSenders accept.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeRecipientListPDto GetMailContactRejectedSenders(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeContactSettingPDto contactInfo) {
            return base.Channel.GetMailContactRejectedSenders(contactInfo);
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeRecipientListPDto> GetMailContactRejectedSendersAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeContactSettingPDto contactInfo) {
            return base.Channel.GetMailContactRejectedSendersAsync(contactInfo);
        }
        
        /// <summary>
        /// Returns the contacts as one ExchangeContactsListPDto built from a single reply message.
        /// A list large enough to exceed the binding's maximum received message size makes the call
        /// throw instead of returning part of it.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeContactsListPDto GetContacts(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeContactSettingPDto contactInfo) {
            return base.Channel.GetContacts(contactInfo);
        }
        
        /// <summary>
        /// Task form of GetContacts. The same message size limit applies, and its failure appears
        /// when the task is awaited.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeContactsListPDto> GetContactsAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeContactSettingPDto contactInfo) {
            return base.Channel.GetContactsAsync(contactInfo);
        }
        
        /// <summary>
        /// Sends the settings and a bulk contact list and gets back a list of the same type. The
        /// result is a new object built from the reply, so callers must read it, since bulkUsers
        /// itself isn't updated.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeBulkMailContactListPDto GetBulkMailContactFeasibility(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeSettingsPDto settingsPDto, BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeBulkMailContactListPDto bulkUsers) {
            return base.Channel.GetBulkMailContactFeasibility(settingsPDto, bulkUsers);
        }
        
        /// <summary>
        /// Async form of the contact feasibility check. The answer is the list inside the completed
        /// task, not the list that was passed in.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeBulkMailContactListPDto> GetBulkMailContactFeasibilityAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeSettingsPDto settingsPDto, BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeBulkMailContactListPDto bulkUsers) {
            return base.Channel.GetBulkMailContactFeasibilityAsync(settingsPDto, bulkUsers);
        }
        
        /// <summary>
        /// Same pattern for distribution groups: the feasibility answer arrives only through the
        /// returned ExchangeBulkDistributionGroupListPDto, a separate instance from bulkUsers.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeBulkDistributionGroupListPDto GetBulkDistributionListCreationFeasibility(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeSettingsPDto settingsPDto, BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeBulkDistributionGroupListPDto bulkUsers) {
            return base.Channel.GetBulkDistributionListCreationFeasibility(settingsPDto, bulkUsers);
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeBulkDistributionGroupListPDto> GetBulkDistributionListCreationFeasibilityAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeSettingsPDto settingsPDto, BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeBulkDistributionGroupListPDto bulkUsers) {
            return base.Channel.GetBulkDistributionListCreationFeasibilityAsync(settingsPDto, bulkUsers);
        }
        
        /// <summary>
        /// Returns the contact's addresses as an EmailAddressListPDto. The add, remove and
        /// set-primary calls below send only contactInfo, so any address they act on can only come
        /// from that DTO.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public BRARENEX.Common.Provisioning.Dtos.Exchange.EmailAddressListPDto GetContactEmailAddresses(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeContactSettingPDto contactInfo) {
            return base.Channel.GetContactEmailAddresses(contactInfo);
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.Exchange.EmailAddressListPDto> GetContactEmailAddressesAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeContactSettingPDto contactInfo) {
            return base.Channel.GetContactEmailAddressesAsync(contactInfo);
        }
        
        /// <summary>
        /// contactInfo is the sole argument, and the reply is a StatusPDto.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto AddContactEmailAddress(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeContactSettingPDto contactInfo) {
            return base.Channel.AddContactEmailAddress(contactInfo);
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> AddContactEmailAddressAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeContactSettingPDto contactInfo) {
            return base.Channel.AddContactEmailAddressAsync(contactInfo);
        }
        
        /// <summary>
        /// Same single-argument shape as the add call. Both go out with the same DTO type, so the
        /// operation chosen here alone decides whether the service adds or removes.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto RemoveContactEmailAddress(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeContactSettingPDto contactInfo) {
            return base.Channel.RemoveContactEmailAddress(contactInfo);
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> RemoveContactEmailAddressAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeContactSettingPDto contactInfo) {
            return base.Channel.RemoveContactEmailAddressAsync(contactInfo);
        }
        
        /// <summary>
        /// As with add and remove, the primary address is picked only from fields of contactInfo,
        /// and success is reported through StatusPDto.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto SetContactPrimaryEmailAddress(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeContactSettingPDto contactInfo) {
            return base.Channel.SetContactPrimaryEmailAddress(contactInfo);
        }
        
        /// <summary>
        /// Task form of the set-primary call; the StatusPDto is available once the task completes.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> SetContactPrimaryEmailAddressAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeContactSettingPDto contactInfo) {
            return base.Channel.SetContactPrimaryEmailAddressAsync(contactInfo);
        }
        
        /// <summary>
        /// Setting up a journal rule answers with a MailboxStatusPDto, while remove and update
        /// answer with the shared StatusPDto, so callers read the outcome from a different type
        /// here.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public BRARENEX.Common.Provisioning.Dtos.Exchange.MailboxStatusPDto SetupOrganizationJournalRule(BRARENEX.Common.Provisioning.Dtos.Exchange.JournalRulePDto journalRulePDto) {
            return base.Channel.SetupOrganizationJournalRule(journalRulePDto);
        }
        
        /// <summary>
        /// Async setup of the journal rule. Awaiting yields a MailboxStatusPDto, unlike the other
        /// journal rule tasks.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.Exchange.MailboxStatusPDto> SetupOrganizationJournalRuleAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.JournalRulePDto journalRulePDto) {
            return base.Channel.SetupOrganizationJournalRuleAsync(journalRulePDto);
        }
        
        /// <summary>
        /// Remove sends a whole JournalRulePDto, the same type used for setup, update and get.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto RemoveOrganizationJournalRule(BRARENEX.Common.Provisioning.Dtos.Exchange.JournalRulePDto journalRulePDto) {
            return base.Channel.RemoveOrganizationJournalRule(journalRulePDto);
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> RemoveOrganizationJournalRuleAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.JournalRulePDto journalRulePDto) {
            return base.Channel.RemoveOrganizationJournalRuleAsync(journalRulePDto);
        }
        
        /// <summary>
        /// Update takes the full JournalRulePDto and returns only a StatusPDto, so the stored rule
        /// is not echoed back. Read it again with GetOrganizationJournalRule if needed.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto UpdateOrganizationJournalRule(BRARENEX.Common.Provisioning.Dtos.Exchange.JournalRulePDto journalRulePDto) {
            return base.Channel.UpdateOrganizationJournalRule(journalRulePDto);
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> UpdateOrganizationJournalRuleAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.JournalRulePDto journalRulePDto) {
            return base.Channel.UpdateOrganizationJournalRuleAsync(journalRulePDto);
        }
        
        /// <summary>
        /// Takes a JournalRulePDto and returns one. The returned object is built from the reply and
        /// is a different instance from the argument, which stays as the caller left it.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public BRARENEX.Common.Provisioning.Dtos.Exchange.JournalRulePDto GetOrganizationJournalRule(BRARENEX.Common.Provisioning.Dtos.Exchange.JournalRulePDto journalRulePDto) {
            return base.Channel.GetOrganizationJournalRule(journalRulePDto);
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.Exchange.JournalRulePDto> GetOrganizationJournalRuleAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.JournalRulePDto journalRulePDto) {
            return base.Channel.GetOrganizationJournalRuleAsync(journalRulePDto);
        }
        
        /// <summary>
        /// Add, update and enable/disable take ExchangeMailDisclaimerPDto, while remove and get
        /// identify their target only through an OrganizationPDto.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto AddOrganizationDisclaimer(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailDisclaimerPDto mailDisclaimerPDto) {
            return base.Channel.AddOrganizationDisclaimer(mailDisclaimerPDto);
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> AddOrganizationDisclaimerAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailDisclaimerPDto mailDisclaimerPDto) {
            return base.Channel.AddOrganizationDisclaimerAsync(mailDisclaimerPDto);
        }
        
        /// <summary>
        /// Only the organization DTO is sent, so nothing narrower than the organization can be
        /// named in this request.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto RemoveOrganizationDisclaimer(BRARENEX.Common.Provisioning.Dtos.Exchange.OrganizationPDto orgPdto) {
            return base.Channel.RemoveOrganizationDisclaimer(orgPdto);
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> RemoveOrganizationDisclaimerAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.OrganizationPDto orgPdto) {
            return base.Channel.RemoveOrganizationDisclaimerAsync(orgPdto);
        }
        
        /// <summary>
        /// Update takes the same ExchangeMailDisclaimerPDto as add and reports back only a
        /// StatusPDto.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto UpdateOrganizationDisclaimer(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailDisclaimerPDto mailDisclaimerPDto) {
            return base.Channel.UpdateOrganizationDisclaimer(mailDisclaimerPDto);
        }
        
        /// <summary>
        /// Async form of the disclaimer update; the StatusPDto comes with the completed task.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> UpdateOrganizationDisclaimerAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailDisclaimerPDto mailDisclaimerPDto) {
            return base.Channel.UpdateOrganizationDisclaimerAsync(mailDisclaimerPDto);
        }
        
        /// <summary>
        /// Returns a list type, ExchangeMailDisclaimerListPDto, although it is asked for with a
        /// single OrganizationPDto.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailDisclaimerListPDto GetOrganizationDisclaimer(BRARENEX.Common.Provisioning.Dtos.Exchange.OrganizationPDto orgPdto) {
            return base.Channel.GetOrganizationDisclaimer(orgPdto);
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailDisclaimerListPDto> GetOrganizationDisclaimerAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.OrganizationPDto orgPdto) {
            return base.Channel.GetOrganizationDisclaimerAsync(orgPdto);
        }
        
        /// <summary>
        /// One operation for both directions. There is no separate flag argument, so the state sent
        /// is whatever the disclaimer DTO carries.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto EnableDisableOrganizationDisclaimer(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailDisclaimerPDto mailDisclaimerPDto) {
            return base.Channel.EnableDisableOrganizationDisclaimer(mailDisclaimerPDto);
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> EnableDisableOrganizationDisclaimerAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailDisclaimerPDto mailDisclaimerPDto) {
            return base.Channel.EnableDisableOrganizationDisclaimerAsync(mailDisclaimerPDto);
        }
        
        /// <summary>
        /// Blocked-domain rules use one DTO type, BlockedDomainsRulePDto, for add, remove, update,
        /// get and enable/disable.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto AddOrganizationBlockedDomainsRule(BRARENEX.Common.Provisioning.Dtos.Exchange.BlockedDomainsRulePDto blockedDomainsRulePDto) {
            return base.Channel.AddOrganizationBlockedDomainsRule(blockedDomainsRulePDto);
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> AddOrganizationBlockedDomainsRuleAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.BlockedDomainsRulePDto blockedDomainsRulePDto) {
            return base.Channel.AddOrganizationBlockedDomainsRuleAsync(blockedDomainsRulePDto);
        }
        
        /// <summary>
        /// Remove sends the full BlockedDomainsRulePDto and gets a StatusPDto back.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto RemoveOrganizationBlockedDomainsRule(BRARENEX.Common.Provisioning.Dtos.Exchange.BlockedDomainsRulePDto blockedDomainsRulePDto) {
            return base.Channel.RemoveOrganizationBlockedDomainsRule(blockedDomainsRulePDto);
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> RemoveOrganizationBlockedDomainsRuleAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.BlockedDomainsRulePDto blockedDomainsRulePDto) {
            return base.Channel.RemoveOrganizationBlockedDomainsRuleAsync(blockedDomainsRulePDto);
        }
        
        /// <summary>
        /// Update reports success only as a StatusPDto; the rule as stored is read with
        /// GetOrganizationBlockedDomainsRule.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto UpdateOrganizationBlockedDomainsRule(BRARENEX.Common.Provisioning.Dtos.Exchange.BlockedDomainsRulePDto blockedDomainsRulePDto) {
            return base.Channel.UpdateOrganizationBlockedDomainsRule(blockedDomainsRulePDto);
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> UpdateOrganizationBlockedDomainsRuleAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.BlockedDomainsRulePDto blockedDomainsRulePDto) {
            return base.Channel.UpdateOrganizationBlockedDomainsRuleAsync(blockedDomainsRulePDto);
        }
        
        /// <summary>
        /// Argument and reply share the BlockedDomainsRulePDto type. The reply is a new instance,
        /// so callers must use the returned value.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public BRARENEX.Common.Provisioning.Dtos.Exchange.BlockedDomainsRulePDto GetOrganizationBlockedDomainsRule(BRARENEX.Common.Provisioning.Dtos.Exchange.BlockedDomainsRulePDto blockedDomainsRulePDto) {
            return base.Channel.GetOrganizationBlockedDomainsRule(blockedDomainsRulePDto);
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.Exchange.BlockedDomainsRulePDto> GetOrganizationBlockedDomainsRuleAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.BlockedDomainsRulePDto blockedDomainsRulePDto) {
            return base.Channel.GetOrganizationBlockedDomainsRuleAsync(blockedDomainsRulePDto);
        }
        
        /// <summary>
        /// As with disclaimers, enabling and disabling share one operation, and the target state
        /// travels inside the rule DTO.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto EnableDisableOrganizationBlockedDomainsRule(BRARENEX.Common.Provisioning.Dtos.Exchange.BlockedDomainsRulePDto blockedDomainsRulePDto) {
            return base.Channel.EnableDisableOrganizationBlockedDomainsRule(blockedDomainsRulePDto);
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> EnableDisableOrganizationBlockedDomainsRuleAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.BlockedDomainsRulePDto blockedDomainsRulePDto) {
            return base.Channel.EnableDisableOrganizationBlockedDomainsRuleAsync(blockedDomainsRulePDto);
        }
        
        /// <summary>
        /// CreatePublicFolder and CreatePublicFolderEx take the same ExchangePFSettingPDto and
        /// return StatusPDto. They are distinct contract operations, so swapping one for the other
        /// changes which service operation runs.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto CreatePublicFolder(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangePFSettingPDto pfInfo) {
            return base.Channel.CreatePublicFolder(pfInfo);
        }
        
        /// <summary>
        /// Task form of CreatePublicFolder. It is not interchangeable with
        /// CreatePublicFolderExAsync, despite the identical signature.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> CreatePublicFolderAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangePFSettingPDto pfInfo) {
            return base.Channel.CreatePublicFolderAsync(pfInfo);
        }
        
        /// <summary>
        /// Same argument and reply types as CreatePublicFolder, but a separate operation on the
        /// service.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto CreatePublicFolderEx(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangePFSettingPDto pfInfo) {
            return base.Channel.CreatePublicFolderEx(pfInfo);
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> CreatePublicFolderExAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangePFSettingPDto pfInfo) {
            return base.Channel.CreatePublicFolderExAsync(pfInfo);
        }
        
        /// <summary>
        /// From here on, every public folder call takes only ExchangePFSettingPDto, so the folder
        /// and any user or permission involved travel inside it.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto DeletePublicFolder(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangePFSettingPDto pfInfo) {
            return base.Channel.DeletePublicFolder(pfInfo);
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> DeletePublicFolderAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangePFSettingPDto pfInfo) {
            return base.Channel.DeletePublicFolderAsync(pfInfo);
        }
        
        /// <summary>
        /// Adding a client permission reports only a StatusPDto. The resulting permissions are read
        /// back with GetPublicFolderClientPermission.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto AddPublicFolderClientPermission(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangePFSettingPDto pfInfo) {
            return base.Channel.AddPublicFolderClientPermission(pfInfo);
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> AddPublicFolderClientPermissionAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangePFSettingPDto pfInfo) {
            return base.Channel.AddPublicFolderClientPermissionAsync(pfInfo);
        }
        
        /// <summary>
        /// Removal uses the same DTO shape as add and update; which permission is dropped depends
        /// only on the fields set in pfInfo.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto RemovePublicFolderClientPermission(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangePFSettingPDto pfInfo) {
            return base.Channel.RemovePublicFolderClientPermission(pfInfo);
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> RemovePublicFolderClientPermissionAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangePFSettingPDto pfInfo) {
            return base.Channel.RemovePublicFolderClientPermissionAsync(pfInfo);
        }
        
        /// <summary>
        /// Update shares the add and remove signature, so the operation called is what tells the
        /// service the request is a change.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto UpdatePublicFolderClientPermission(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangePFSettingPDto pfInfo) {
            return base.Channel.UpdatePublicFolderClientPermission(pfInfo);
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> UpdatePublicFolderClientPermissionAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangePFSettingPDto pfInfo) {
            return base.Channel.UpdatePublicFolderClientPermissionAsync(pfInfo);
        }
        
        /// <summary>
        /// Reads permissions as ExchangePFUsersListPDto, a list type returned for the single pfInfo
        /// it is asked with.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangePFUsersListPDto GetPublicFolderClientPermission(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangePFSettingPDto pfInfo) {
            return base.Channel.GetPublicFolderClientPermission(pfInfo);
        }
        
        /// <summary>
        /// Async form of the permission read; the list is available once the task completes.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangePFUsersListPDto> GetPublicFolderClientPermissionAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangePFSettingPDto pfInfo) {
            return base.Channel.GetPublicFolderClientPermissionAsync(pfInfo);
        }
        
        /// <summary>
        /// Mail-enabling and mail-disabling take the same pfInfo and return StatusPDto, with no
        /// separate argument naming the direction.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto MailEnablePublicFolder(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangePFSettingPDto pfInfo) {
            return base.Channel.MailEnablePublicFolder(pfInfo);
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> MailEnablePublicFolderAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangePFSettingPDto pfInfo) {
            return base.Channel.MailEnablePublicFolderAsync(pfInfo);
        }
        
        /// <summary>
        /// The counterpart of MailEnablePublicFolder, with an identical signature, so only the
        /// method chosen decides the direction.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto MailDisablePublicFolder(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangePFSettingPDto pfInfo) {
            return base.Channel.MailDisablePublicFolder(pfInfo);
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> MailDisablePublicFolderAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangePFSettingPDto pfInfo) {
            return base.Channel.MailDisablePublicFolderAsync(pfInfo);
        }
        
        /// <summary>
        /// Returns a single EmailAddressPDto, not the EmailAddressListPDto that contacts use.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public BRARENEX.Common.Provisioning.Dtos.Exchange.EmailAddressPDto GetPFEmailAddress(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangePFSettingPDto pfInfo) {
            return base.Channel.GetPFEmailAddress(pfInfo);
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.Exchange.EmailAddressPDto> GetPFEmailAddressAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangePFSettingPDto pfInfo) {
            return base.Channel.GetPFEmailAddressAsync(pfInfo);
        }
        
        /// <summary>
        /// Returns ExchangePublicFolderPDto for the folder described by pfInfo.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangePublicFolderPDto GetPFType(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangePFSettingPDto pfInfo) {
            return base.Channel.GetPFType(pfInfo);
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangePublicFolderPDto> GetPFTypeAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangePFSettingPDto pfInfo) {
            return base.Channel.GetPFTypeAsync(pfInfo);
        }
        
        /// <summary>
        /// Although the request carries a single pfInfo, the reply is a list type,
        /// ExchangePublicFoldersListPDto, delivered in one message under the binding's size limit.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangePublicFoldersListPDto GetPublicFoldersQuota(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangePFSettingPDto pfInfo) {
            return base.Channel.GetPublicFoldersQuota(pfInfo);
        }
        
        /// <summary>
        /// Task form of the quota read. Any fault or size-limit failure surfaces when the task is
        /// awaited.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangePublicFoldersListPDto> GetPublicFoldersQuotaAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangePFSettingPDto pfInfo) {
            return base.Channel.GetPublicFoldersQuotaAsync(pfInfo);
        }
    }
}
