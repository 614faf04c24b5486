using BRARENEX.Common.Helpers;
using BRARENEX.Common.Provisioning.Dtos;
using BRARENEX.Common.Provisioning.Dtos.ActiveDirectory;
using BRARENEX.Common.Provisioning.Dtos.Exchange;
using BRARENEX.Common.FileTransfer.Interface;
using BRARENEX.Provisioning.Endpoints.Interfaces;
using System;
using BRARENEX.Provisioning.Endpoints.ExchangeServerService;
using System.ServiceModel;
using System.ServiceModel.Channels;

namespace BRARENEX.Provisioning.Endpoints.Windows
{
    /// <summary>
    /// Implements IExchangeServerEndpoint for Windows-hosted Exchange. Every method in this class
    /// returns null, or does nothing for void methods, whatever its input, so callers must treat a
    /// null result as "no answer" rather than as success or failure.
    /// </summary>
    public class WinExchangeServerEndpoint : IExchangeServerEndpoint,IDisposable
    {
        /// <summary>
        /// Call exchange service
        /// </summary>
        private ExchangeServerServiceClient client = null;
        private HCLogging log = null;

        public WinExchangeServerEndpoint()
        {
            
        }

        /// <summary>
        /// Keeps no connection state: the service detail is not stored, so later calls behave the
        /// same whether or not this was called first, and in any order.
        /// </summary>
        public void ConnectTo(ServiceDetailDto serviceDetail)
        {
        }

        /// <summary>
        /// Returns null rather than an empty list. Callers iterating the result must check for null
        /// before reading its items.
        /// </summary>
        public DomainControllerListPDto GetDomainControllers(ExchangeSettingsPDto exchangeSettingsPDto)
        {
            return null;
        }

        public ExchangeServerListPDto GetExchangeServers(ExchangeSettingsPDto exchangeSettingsPDto)
        {
            return null;
        }

        public ExchangeServerListPDto GetClientAccessServers(ExchangeSettingsPDto exchangeSettingsPDto)
        {
            return null;
        }

        public ExchangeServerListPDto GetMailboxServers(ExchangeSettingsPDto exchangeSettingsPDto)
        {
            return null;
        }

        public ExchangeServerListPDto GetPublicFolderServers(ExchangeSettingsPDto exchangeSettingsPDto)
        {
            return null;
        }

        /// <summary>
        /// Returns a null StatusPDto, not one that reports failure. Code that reads a status flag
        /// from it without a null check will throw NullReferenceException.
        /// </summary>
        public StatusPDto CreateVirtualOrganization(ExchangeOrganizationPDto orgInfo)
        {
            return null;
        }

        public StatusPDto DeleteVirtualOrganization(ExchangeOrganizationPDto orgInfo)
        {
            return null;
        }

        /// <summary>
        /// Null here must not be read as "does not exist". The method returns null for every
        /// organization, so an existence check that treats null as absent would try to create
        /// duplicates.
        /// </summary>
        public StatusPDto CheckVirtualOrganizationExists(ExchangeOrganizationPDto orgInfo)
        {
            return null;
        }

        /// <summary>
        /// Null is returned for every domain, so a null result says nothing about whether the mail
        /// domain exists.
        /// </summary>
        public StatusPDto CheckMailDomainExists(ExchangeMailDomainPDto domainInfo)
        {
            return null;
        }

        public StatusPDto AddOrganizationMailDomain(ExchangeMailDomainPDto domainInfo)
        {
            return null;
        }

        public StatusPDto DeleteOrganizationMailDomain(ExchangeMailDomainPDto domainInfo)
        {
            return null;
        }

        public StatusPDto DeleteMailDomainRecipients(ExchangeMailDomainPDto domainInfo)
        {
            return null;
        }

        public StatusPDto UpdateMailDomainType(ExchangeMailDomainPDto domainInfo)
        {
            return null;
        }

        public StatusPDto ImportOrganizationMailDomain(ExchangeMailDomainPDto domainInfo)
        {
            return null;
        }

        public StatusPDto UpdateUserActiveSyncSettings(MailboxActiveSyncSettingsPDto asSettingsPDto)
        {
            return null;
        }

        public MailboxActiveSyncSettingsListPDto GetUserActiveSyncSettings(ExchangeMailboxSettingsPDto mbxSettingsPDto)
        {
            return null;
        }

        public ExchangeDatabaseListPDto GetMailboxDatabases(ExchangeSettingsPDto exchangeSettingsPDto)
        {
            return null;
        }

        /// <summary>
        /// A null status does not mean the Exchange server is reachable or unreachable; the method
        /// returns the same null for any settings.
        /// </summary>
        public StatusPDto CheckConnectivity(ExchangeSettingsPDto exchangeSettingsPDto)
        {
            return null;
        }

        /// <summary>
        /// Returns a null MailboxStatusPDto for any input; no mailbox details come back to the
        /// caller.
        /// </summary>
        public MailboxStatusPDto CreateUser(ExchangeMailboxSettingsPDto mailboxInfo)
        {
            return null;
        }

        public StatusPDto DeleteUser(ExchangeMailboxSettingsPDto mailboxInfo)
        {
            return null;
        }

        public ExchGeneralPropertiesPDto GetUserGeneralSettings(ExchangeMailboxSettingsPDto mailboxInfo)
        {
            return null;
        }

        public StatusPDto UpdateUserGeneralSettings(ExchangeMailboxSettingsPDto mailboxInfo, ExchGeneralPropertiesPDto oProperties)
        {
            return null;
        }

        public ExchAdvancePropertiesPDto GetUserAdvSettings(ExchangeMailboxSettingsPDto mailboxInfo)
        {
            return null;
        }

        public StatusPDto UpdateUserAdvSettings(ExchangeMailboxSettingsPDto mailboxInfo, ExchAdvancePropertiesPDto oProperties)
        {
            return null;
        }

        public StatusPDto UpdateUserRetentionPolicySettings(ExchangeMailboxSettingsPDto mailboxInfo, ExchAdvancePropertiesPDto oProperties)
        {
            return null;
        }

        public StatusPDto CreateArchiveMailbox(ExchangeMailboxSettingsPDto mailboxInfo)
        {
            return null;
        }

        public StatusPDto UpdateArchiveMailbox(ExchangeMailboxSettingsPDto mailboxInfo, bool isEnabled)
        {
            return null;
        }

        public ExchangeArchiveMailboxListPDto GetArchiveMailboxSetting(ExchangeMailboxSettingsPDto mailboxInfo)
        {
            return null;
        }

        public StatusPDto UpdateArchiveMailboxQuota(ExchangeArchiveMailboxPDto mailboxInfo)
        {
            return null;
        }

        /// <summary>
        /// Returns null, so callers expecting the details of the disabled mailbox get nothing to
        /// store or reconnect later.
        /// </summary>
        public ExchangeMailboxDetailsPDto DisableMailbox(ExchangeMailboxSettingsPDto mailboxInfo)
        {
            return null;
        }

        public StatusPDto EnableMailbox(ExchangeMailboxSettingsPDto mailboxInfo)
        {
            return null;
        }

        public EmailAddressListPDto GetUserEmailAddresses(ExchangeMailboxSettingsPDto mailboxInfo)
        {
            return null;
        }

        public StatusPDto AddUserEmailAddress(ExchangeMailboxSettingsPDto mailboxInfo)
        {
            return null;
        }

        public StatusPDto DeleteUserEmailAddress(ExchangeMailboxSettingsPDto mailboxInfo)
        {
            return null;
        }

        public StatusPDto SetPrimaryEmailAddress(ExchangeMailboxSettingsPDto mailboxInfo)
        {
            return null;
        }

        public StatusPDto ChangeUserPassword(ExchangeMailboxPasswordPDto userMailboxPasswordPDto)
        {
            return null;
        }

        public StatusPDto UpdateUserPasswordResetSetting(ExchangeMailboxSettingsPDto mailboxInfo)
        {
            return null;
        }

        public ExchangeRecipientListPDto GetUserSendOnBehalfUsers(ExchangeMailboxSettingsPDto mailboxInfo)
        {
            return null;
        }

        public StatusPDto AddUserSendOnBehalfUsers(ExchangeMailboxSettingsPDto mailboxInfo, ExchangeRecipientListPDto toUsers)
        {
            return null;
        }

        public StatusPDto RemoveUserSendOnBehalfUsers(ExchangeMailboxSettingsPDto mailboxInfo, ExchangeRecipientListPDto toUsers)
        {
            return null;
        }

        public ExchangeMailboxStatsPDto GetUserStatistics(ExchangeMailboxSettingsPDto mailboxInfo)
        {
            return null;
        }

        public  ExchangeRecipientListPDto GetAllListsOfUser(ExchangeMailboxSettingsPDto mailboxInfo)
        {
            return null;
        }

        /// <summary>
        /// Returns null for any organization; a sync loop must handle null before enumerating
        /// mailboxes.
        /// </summary>
        public ExchangeSyncMailboxesListPDto GetMalboxesForSync(ExchangeOrganizationPDto orgDrtails)
        {
            return null;
        }

        public StatusPDto SetMailboxAutoReplyConfiguration(ExchangeMailboxOutOfOfficePDto mailboxInfo)
        {
            return null;
        }

        public ExchangeMailboxOutOfOfficePDto GetMailboxAutoReplyConfiguration(ExchangeMailboxSettingsPDto mailboxInfo)
        {
            return null;
        }

        public ExchangeRecipientListPDto GetUserListWithAs(ExchangeMailboxAdditionalSetingsPDto mailboxAdditionalSetingsPDto)
        {
            return null;
        }

        public ExchangeRecipientListPDto GetUserAcceptedSenders(ExchangeMailboxSettingsPDto mailboxInfo)
        {
            return null;
        }

        public StatusPDto AddUserAcceptedSenders(ExchangeMailboxSettingsPDto mailboxInfo, ExchangeRecipientListPDto toUsers)
        {
            return null;
        }

        public StatusPDto RemoveUserAcceptedSenders(ExchangeMailboxSettingsPDto mailboxInfo, ExchangeRecipientListPDto toUsers)
        {
            return null;
        }

        public ExchangeRecipientListPDto GetUserRejectedSenders(ExchangeMailboxSettingsPDto mailboxInfo)
        {
            return null;
        }

        public StatusPDto AddUserRejectedSenders(ExchangeMailboxSettingsPDto mailboxInfo, ExchangeRecipientListPDto toUsers)
        {
            return null;
        }

        public StatusPDto RemoveUserRejectedSenders(ExchangeMailboxSettingsPDto mailboxInfo, ExchangeRecipientListPDto toUsers)
        {
            return null;
        }

        public ExchangePermissionUserListPDto GetUserFullAccessPermission(ExchangeMailboxSettingsPDto mailboxInfo)
        {
            return null;
        }

        public StatusPDto AddUserFullAccessPermission(ExchangeMailboxSettingsPDto mailboxInfo, ExchangePermissionUserListPDto permissionUsers)
        {
            return null;
        }

        public StatusPDto RemoveUserFullAccessPermission(ExchangeMailboxSettingsPDto mailboxInfo, ExchangeRecipientListPDto permissionUsers)
        {
            return null;
        }

        public StatusPDto AddUserSendAsPermission(ExchangeMailboxSettingsPDto mailboxInfo, ExchangeRecipientListPDto permissionUsers)
        {
            return null;
        }

        public StatusPDto RemoveUserSendAsPermission(ExchangeMailboxSettingsPDto mailboxInfo, ExchangeRecipientListPDto permissionUsers)
        {
            return null;
        }

        public ExchangePermissionUserListPDto GetUserSendAsPermission(ExchangeMailboxSettingsPDto mailboxInfo)
        {
            return null;
        }

        public ExchangeMailboxForwardingPDto GetUserForwardingAddress(ExchangeMailboxSettingsPDto mailboxInfo)
        {
            return null;
        }

        public StatusPDto UpdateUserForwardingAddress(ExchangeMailboxForwardingPDto forwardingInfo)
        {
            return null;
        }

        public StatusPDto CreateList(ExchangeGroupSettingPDto groupInfo)
        {
            return null;
        }

        public StatusPDto RemoveList(ExchangeGroupSettingPDto groupInfo)
        {
            return null;
        }

        public StatusPDto AddMemberToList(ExchangeGroupSettingPDto groupInfo)
        {
            return null;
        }

        /// <summary>
        /// The member list is not read or changed, so its size, duplicates or null entries have no
        /// effect on the null result.
        /// </summary>
        public StatusPDto AddMemberToListBulk(ExchangeGroupSettingPDto groupInfo, MemberListPDto memberListPDto) 
        {
            return null;
        }

        public StatusPDto RemoveMemberFromListBulk(ExchangeGroupSettingPDto groupInfo, MemberListPDto memberListPDto)
        {
            return null;
        }

        public LitigationHoldSettingsPDto GetMailboxLitigationHoldSettings(ExchangeMailboxSettingsPDto mailboxInfo) 
        {
            return null;
        }
        public StatusPDto UpdateMailboxLitigationHoldSettings(ExchangeMailboxSettingsPDto mailboxInfo, LitigationHoldSettingsPDto settings)
        {
            return null;
        }

        public StatusPDto RemoveMemberFromList(ExchangeGroupSettingPDto groupInfo)
        {
            return null;
        }

        public MemberListPDto GetListMembers(ExchangeGroupSettingPDto groupInfo)
        {
            return null;
        }

        public StatusPDto UpdateListSettings(ExchangeGroupSettingPDto groupInfo, ExchAdvancePropertiesPDto oProperties)
        {
            return null;
        }

        public ExchAdvancePropertiesPDto GetListSettings(ExchangeGroupSettingPDto groupInfo)
        {
            return null;
        }

        public StatusPDto IsUserMemberOfGroup(ExchangeMailboxSettingsPDto mailboxInfo)
        {
            return null;
        }

        public StatusPDto UpdateListAdministrator(ExchangeGroupSettingPDto groupInfo)
        {
            return null;
        }

        public StatusPDto AddListAdministrators(ExchangeGroupSettingPDto groupInfo, ExchangeRecipientListPDto toUsers)
        {
            return null;
        }

        public MemberListPDto GetListAdministrators(ExchangeGroupSettingPDto groupInfo)
        {
            return null;
        }

        public StatusPDto RemoveListAdministrators(ExchangeGroupSettingPDto groupInfo, ExchangeRecipientListPDto toUsers)
        {
            return null;
        }

        public ExchangeDistributionGroupListPDto GetAllLists(ExchangeGroupSettingPDto groupInfo)
        {
            return null;
        }

        public ExchangeDistributionGroupListPDto GetAllDynamicLists(ExchangeGroupSettingPDto groupInfo)
        {
            return null;
        }


        public EmailAddressListPDto GetListEmailAddresses(ExchangeGroupSettingPDto groupInfo)
        {
            return null;
        }

        public StatusPDto AddListEmailAddress(ExchangeGroupSettingPDto groupInfo)
        {
            return null;
        }

        public StatusPDto DeleteListEmailAddress(ExchangeGroupSettingPDto groupInfo)
        {
            return null;
        }

        public StatusPDto SetListPrimaryEmailAddress(ExchangeGroupSettingPDto groupInfo)
        {
            return null;
        }

        public ExchangeRecipientListPDto GetListAcceptedSenders(ExchangeGroupSettingPDto groupInfo)
        {
            return null;
        }

        public StatusPDto AddListAcceptedSenders(ExchangeGroupSettingPDto groupInfo, ExchangeRecipientListPDto toUsers)
        {
            return null;
        }

        public StatusPDto RemoveListAcceptedSenders(ExchangeGroupSettingPDto groupInfo, ExchangeRecipientListPDto toUsers)
        {
            return null;
        }

        public ExchangeRecipientListPDto GetListRejectedSenders(ExchangeGroupSettingPDto groupInfo)
        {
            return null;
        }

        public StatusPDto AddListRejectedSenders(ExchangeGroupSettingPDto groupInfo, ExchangeRecipientListPDto toUsers)
        {
            return null;
        }

        public StatusPDto RemoveListRejectedSenders(ExchangeGroupSettingPDto groupInfo, ExchangeRecipientListPDto toUsers)
        {
            return null;
        }

        public ExchangeRecipientListPDto GetListsSendOnBehalfUsers(ExchangeGroupSettingPDto groupInfo)
        {
            return null;
        }

        public StatusPDto AddListSendOnBehalfUsers(ExchangeGroupSettingPDto groupInfo, ExchangeRecipientListPDto toUsers)
        {
            return null;
        }

        public StatusPDto RemoveListSendOnBehalfUsers(ExchangeGroupSettingPDto groupInfo, ExchangeRecipientListPDto toUsers)
        {
            return null;
        }

        public StatusPDto AddListSendAsPermission(ExchangeGroupSettingPDto groupInfo, ExchangeRecipientListPDto permissionUsers)
        {
            return null;
        }

        public StatusPDto RemoveListSendAsPermission(ExchangeGroupSettingPDto groupInfo, ExchangeRecipientListPDto permissionUsers)
        {
            return null;
        }

        public ExchangePermissionUserListPDto GetListSendAsPermission(ExchangeGroupSettingPDto groupInfo)
        {
            return null;
        }

        

        public ExchGeneralPropertiesPDto CreateContact(ExchangeContactSettingPDto contactInfo)
        {
            return null;
        }

        public StatusPDto DeleteContact(ExchangeContactSettingPDto contactInfo)
        {
            return null;
        }

        public StatusPDto DisableContact(ExchangeContactSettingPDto contactInfo)
        {
            return null;
        }

        public StatusPDto EnableContact(ExchangeContactSettingPDto contactInfo)
        {
            return null;
        }

        public StatusPDto UpdateContactAdvancedSettings(ExchangeContactSettingPDto contactInfo, ExchAdvancePropertiesPDto oProperties)
        {
            return null;
        }

        public ExchAdvancePropertiesPDto GetContactAdvancedSettings(ExchangeContactSettingPDto contactInfo)
        {
            return null;
        }

        public StatusPDto UpdateContactGeneralSettings(ExchangeContactSettingPDto contactInfo, ExchGeneralPropertiesPDto oProperties)
        {
            return null;
        }

        public ExchGeneralPropertiesPDto GetContactGeneralSettings(ExchangeContactSettingPDto contactInfo)
        {
            return null;
        }

        public StatusPDto AddContactAcceptedSenders(ExchangeContactSettingPDto contactInfo, ExchangeRecipientListPDto senders)
        {
            return null;
        }

        public StatusPDto RemoveContactAcceptedSenders(ExchangeContactSettingPDto contactInfo, ExchangeRecipientListPDto senders)
        {
            return null;
        }

        public ExchangeRecipientListPDto GetMailContactAcceptedSenders(ExchangeContactSettingPDto contactInfo)
        {
            return null;
        }

        public StatusPDto AddContactRejectedSenders(ExchangeContactSettingPDto contactInfo, ExchangeRecipientListPDto senders)
        {
            return null;
        }

        public StatusPDto RemoveContactRejectedSenders(ExchangeContactSettingPDto contactInfo, ExchangeRecipientListPDto senders)
        {
            return null;
        }

        public ExchangeRecipientListPDto GetMailContactRejectedSenders(ExchangeContactSettingPDto contactInfo)
        {
            return null;
        }

        public ExchangeContactsListPDto GetContacts(ExchangeContactSettingPDto contactInfo)
        {
            return null;
        }

        public StatusPDto CheckContactExist(ExchangeContactSettingPDto contactInfo)
        {
            return null;
        }

        /// <summary>
        /// Feasibility checks return null rather than echoing the input list with per-item results,
        /// so callers cannot match rows back to the bulk input.
        /// </summary>
        public ExchangeBulkMailContactListPDto GetBulkMailContactFeasibility(ExchangeSettingsPDto exchangeSettingsPDto, ExchangeBulkMailContactListPDto bulkUsers)
        {
            return null;
        }

        /// <summary>
        /// The bulk list passed in is neither read nor changed; the result is always null.
        /// </summary>
        public ExchangeBulkDistributionGroupListPDto GetBulkDistributionListFeasibility(ExchangeSettingsPDto exchangeSettingsPDto, ExchangeBulkDistributionGroupListPDto bulkLists)
        {
            return null;
        }

        public EmailAddressListPDto GetContactEmailAddresses(ExchangeContactSettingPDto contactInfo)
        {
            return null;
        }

        public StatusPDto AddContactEmailAddress(ExchangeContactSettingPDto contactInfo)
        {
            return null;
        }

        public StatusPDto RemoveContactEmailAddress(ExchangeContactSettingPDto contactInfo)
        {
            return null;
        }

        public StatusPDto SetContactPrimaryEmailAddress(ExchangeContactSettingPDto contactInfo)
        {
            return null;
        }

        /// <summary>
        /// Returns a null MailboxStatusPDto whatever the journal rule holds.
        /// </summary>
        public MailboxStatusPDto SetupOrganizationJournalRule(JournalRulePDto journalRulePDto)
        {
            return null;
        }

        public StatusPDto RemoveOrganizationJournalRule(JournalRulePDto journalRulePDto)
        {
            return null;
        }

        public StatusPDto UpdateOrganizationJournalRule(JournalRulePDto journalRulePDto)
        {
            return null;
        }

        public JournalRulePDto GetOrganizationJournalRule(JournalRulePDto journalRulePDto)
        {
            return null;
        }

        public StatusPDto AddOrganizationDisclaimer(ExchangeMailDisclaimerPDto mailDisclaimerPDto)
        {
            return null;
        }

        public StatusPDto RemoveOrganizationDisclaimer(OrganizationPDto orgPdto)
        {
            return null;
        }

        public StatusPDto UpdateOrganizationDisclaimer(ExchangeMailDisclaimerPDto mailDisclaimerPDto)
        {
            return null;
        }
        public ExchangeMailDisclaimerListPDto GetOrganizationDisclaimer(OrganizationPDto orgPdto)
        {
            return null;
        }

        public StatusPDto EnableDisableOrganizationDisclaimer(ExchangeMailDisclaimerPDto mailDisclaimerPDto)
        {
            return null;
        }

        public StatusPDto AddOrganizationBlockedDomainsRule(BlockedDomainsRulePDto blockedDomainsRulePDto)
        {
            return null;
        }

        public StatusPDto RemoveOrganizationBlockedDomainsRule(BlockedDomainsRulePDto blockedDomainsRulePDto)
        {
            return null;
        }

        public StatusPDto UpdateOrganizationBlockedDomainsRule(BlockedDomainsRulePDto blockedDomainsRulePDto)
        {
            return null;
        }

        public BlockedDomainsRulePDto GetOrganizationBlockedDomainsRule(BlockedDomainsRulePDto blockedDomainsRulePDto)
        {
            return null;
        }

        public StatusPDto EnableDisableOrganizationBlockedDomainsRule(BlockedDomainsRulePDto blockedDomainsRulePDto)
        {
            return null;
        }

        public StatusPDto CreatePublicFolder(ExchangePFSettingPDto pfInfo)
        {
            return null;
        }

        public StatusPDto CreatePublicFolderEx(ExchangePFSettingPDto pfInfo)
        {
            return null;
        }

        public StatusPDto DeletePublicFolder(ExchangePFSettingPDto pfInfo)
        {
            return null;
        }

        public StatusPDto AddPublicFolderClientPermission(ExchangePFSettingPDto pfInfo)
        {
            return null;
        }

        public StatusPDto RemovePublicFolderClientPermission(ExchangePFSettingPDto pfInfo)
        {
            return null;
        }

        public StatusPDto UpdatePublicFolderClientPermission(ExchangePFSettingPDto pfInfo)
        {
            return null;
        }

        public ExchangePFUsersListPDto GetPublicFolderClientPermission(ExchangePFSettingPDto pfInfo)
        {
            return null;
        }

        public StatusPDto MailEnablePublicFolder(ExchangePFSettingPDto pfInfo)
        {
            return null;
        }

        public StatusPDto MailDisablePublicFolder(ExchangePFSettingPDto pfInfo)
        {
            return null;
        }

        public EmailAddressPDto GetPFEmailAddress(ExchangePFSettingPDto pfInfo)
        {
            return null;
        }

        public ExchangePublicFolderPDto GetPFType(ExchangePFSettingPDto pfInfo)
        {
            return null;
        }

        public ExchangePublicFoldersListPDto GetPublicFoldersQuota(ExchangePFSettingPDto pfInfo)
        {
            return null;
        }

        public StatusPDto UpdatePublicFolderSettings(ExchangePFSettingPDto pfInfo, ExchAdvancePropertiesPDto oProperties)
        {
            return null;
        }

        public ExchAdvancePropertiesPDto GetPublicFolderSettings(ExchangePFSettingPDto pfInfo)
        {
            return null;
        }

        public StatusPDto UpdatePublicFolderMailSettings(ExchangePFSettingPDto pfInfo, ExchAdvancePropertiesPDto oProperties)
        {
            return null;
        }
        public ExchAdvancePropertiesPDto GetPublicFolderMailSettings(ExchangePFSettingPDto pfInfo)
        {
            return null;
        }

        public EmailAddressListPDto GetPublicFolderEmailAddresses(ExchangePFSettingPDto pfInfo)
        {
            return null;
        }

        public StatusPDto AddPublicFolderEmailAddress(ExchangePFSettingPDto pfInfo)
        {
            return null;
        }

        public StatusPDto DeletePublicFolderEmailAddress(ExchangePFSettingPDto pfInfo)
        {
            return null;
        }

        public StatusPDto SetPublicFolderPrimaryEmailAddress(ExchangePFSettingPDto pfInfo)
        {
            return null;
        }

        public ExchangeRecipientListPDto GetPublicFolderAcceptedSenders(ExchangePFSettingPDto pfInfo)
        {
            return null;
        }

        public StatusPDto AddPublicFolderAcceptedSenders(ExchangePFSettingPDto pfInfo, ExchangeRecipientListPDto toUsers)
        {
            return null;
        }

        public StatusPDto RemovePublicFolderAcceptedSenders(ExchangePFSettingPDto pfInfo, ExchangeRecipientListPDto toUsers)
        {
            return null;
        }

        public ExchangeRecipientListPDto GetPublicFolderRejectedSenders(ExchangePFSettingPDto pfInfo)
        {
            return null;
        }

        public StatusPDto AddPublicFolderRejectedSenders(ExchangePFSettingPDto pfInfo, ExchangeRecipientListPDto toUsers)
        {
            return null;
        }

        public StatusPDto RemovePublicFolderRejectedSenders(ExchangePFSettingPDto pfInfo, ExchangeRecipientListPDto toUsers)
        {
            return null;
        }

        public PfForwardingListPDto GetPublicFolderForwardingAddresses(ExchangePFSettingPDto pfInfo)
        {
            return null;
        }

        public StatusPDto UpdatePublicFolderForwardingAddresses(ExchangePFSettingPDto pfInfo, ExchangeMailboxForwardingPDto forwardingInfo)
        {
            return null;
        }

        public StatusPDto CreatePublicFolderMailbox(ExchangePFSettingPDto pfInfo, bool bIsExcludedFromServingHierarchy)
        {
            return null;
        }

        public StatusPDto DeletePublicFolderMailbox(ExchangePFSettingPDto pfInfo)
        {
            return null;
        }

        public ExchAdvancePropertiesPDto GetPFMailboxSettings(ExchangePFSettingPDto pfInfo)
        {
            return null;
        }

        public StatusPDto UpdatePFMailboxSettings(ExchangePFSettingPDto pfInfo, ExchAdvancePropertiesPDto oProperties)
        {
            return null;
        }

        public ExchangeRecipientListPDto GetPublicFolderMailboxes(ExchangePFSettingPDto pfInfo)
        {
            return null;
        }

        public ExchangeRecipientListPDto GetPublicFolderMailboxesEx(ExchangePFSettingPDto pfInfo)
        {
            return null;
        }

        public MailboxStatusPDto CreateResourceMailbox(ExchangeMailboxSettingsPDto mbxSettingsPDto)
        {
            return null;
        }

        public StatusPDto CheckPublicFolderExists(OrganizationalUnitPDto orgUnitPDto)
        {
            return null;
        }

        public ResourceMailboxListPDto GetResourceMailboxList(ExchangeOrganizationPDto exgOrgPDto)
        {
            return null;
        }

        public StatusPDto AddDelegatesForResourceMailbox(ExchangeMailboxSettingsPDto exgMbxMailboxSettingsPDto, ExchangeRecipientListPDto toUsers)
        {
            return null;
        }

        public StatusPDto UpdateDelegatesForResourceMailbox(ExchangeMailboxSettingsPDto exgMbxMailboxSettingsPDto, ExchangeRecipientListPDto toUsers)
        {
            return null;
        }

        public ResourceDelegateListPDto GetDelegatesForResourceMailbox(ExchangeMailboxSettingsPDto exgMbxMailboxSettingsPDto)
        {
            return null;
        }

        public StatusPDto RemoveDelegatesForResourceMailbox(ExchangeMailboxSettingsPDto exgMbxMailboxSettingsPDto, ExchangeRecipientListPDto toUsers)
        {
            return null;
        }

        public StatusPDto AddResourceMailboxBookInPolicyRequest(ExchangeMailboxSettingsPDto mbxSettingsPDto, ExchangeRecipientListPDto toUsers)
        {
            return null;
        }

        public PolicyUserListPDto GetResourceMailboxBookInPolicyUsers(ExchangeMailboxSettingsPDto mbxSettingsPDto)
        {
            return null;
        }

        public StatusPDto RemoveResourceMailboxBookInPolicyUsers(ExchangeMailboxSettingsPDto mbxSettingsPDto, ExchangeRecipientListPDto toUsers)
        {
            return null;
        }

        public StatusPDto AddResourceMailboxRequestInPolicyUsers(ExchangeMailboxSettingsPDto mbxSettingsPDto, ExchangeRecipientListPDto toUsers)
        {
            return null;
        }

        public PolicyUserListPDto GetResourceMailboxRequestInPolicyUsers(ExchangeMailboxSettingsPDto mbxSettingsPDto)
        {
            return null;
        }

        public StatusPDto RemoveResourceMailboxRequestInPolicyUsers(ExchangeMailboxSettingsPDto mbxSettingsPDto, ExchangeRecipientListPDto toUsers)
        {
            return null;
        }

        public StatusPDto AddResourceMailboxOutPolicyUsers(ExchangeMailboxSettingsPDto mbxSettingsPDto, ExchangeRecipientListPDto toUsers)
        {
            return null;
        }

        public PolicyUserListPDto GetResourceMailboxOutPolicyUsers(ExchangeMailboxSettingsPDto mbxSettingsPDto)
        {
            return null;
        }

        public StatusPDto RemoveResourceMailboxOutPolicyUsers(ExchangeMailboxSettingsPDto mbxSettingsPDto, ExchangeRecipientListPDto toUsers)
        {
            return null;
        }

        public StatusPDto UpdateResourceMaiboxPolicySettings(ExchangeMailboxSettingsPDto exgMbxMailboxSettingsPDto, ResourceMailboxPropertiesPDto oProperties)
        {
            return null;
        }

        public ResourceMailboxPropertiesPDto GetResourceMaiboxPolicySettings(ExchangeMailboxSettingsPDto exgMbxMailboxSettingsPDto)
        {
            return null;
        }

        /// <summary>
        /// Mount, dismount, create and delete all return null, so a null status cannot be used to
        /// tell whether a database is mounted.
        /// </summary>
        public StatusPDto CreateExchangeDatabaseEx(ExchangeDatabasePDto mbxDatbasePDto)
        {
            return null;
        }

        public StatusPDto DeleteExchangeDatabase(ExchangeDatabasePDto mbxDatbasePDto)
        {
            return null;
        }

        public StatusPDto MountExchangeDatabase(ExchangeDatabasePDto mbxDatbasePDto)
        {
            return null;
        }

        public StatusPDto DismountExchangeDatabase(ExchangeDatabasePDto mbxDatbasePDto)
        {
            return null;
        }

        /// <summary>
        /// Returns null rather than the updated organization list; callers must keep their own copy
        /// of the input.
        /// </summary>
        public ExchangeOrganizationListPDto SyncOrgMailboxDatabase(ExchangeOrganizationListPDto orgLis)
        {
            return null;
        }

        /// <summary>
        /// Returns null rather than an empty report list; report rendering code must check for
        /// null.
        /// </summary>
        public ExchangeGenericReportListPDto CreateGenericReport(ExchangeGenericReportInputPDto exgGenericReportPDto)
        {
            return null;
        }

        public ExchangeMailboxesProtocolListPDto GetUserListWithProtocolDetails(ExchangeOrganizationPDto orgDetails)
        {
            return null;
        }

        public ExchangeMailboxProtocolPDto GetUserWithProtocolDetails(ExchangeOrganizationPDto orgDetails)
        {
            return null;
        }

        /// <summary>
        /// Message trace and tracking searches return null for any search criteria, including an
        /// empty date range.
        /// </summary>
        public MessageTrackingListPdto GetMessageTraceReport(ExchangeMessageTraceReportsSearchPDto messageTraceSearchDetais)
        {
            return null;
        }

        public TrackingEventListPDto GetMessageTracking(ExchangeMessageTraceSearchPDto messageTraceSearchDetails)
        {
            return null;
        }

        public ActiveSyncPolicyListPDto GetAllActiveSyncPoliciesSettings(ExchangeSettingsPDto exchangeSettingsPDto)
        {
            return null;
        }

        public ActiveSyncPolicyPDto GetActiveSyncPolicySettings(ExchangePolicySettingPDto activeSyncPolicySto)
        {
            return null;
        }

        public StatusPDto UpdateActiveSyncPolicySettings(ExchangePolicySettingPDto activeSyncPolicySto, ActiveSyncPolicyPDto asProperties)
        {
            return null;
        }

        public StatusPDto CreateActiveSyncPolicy(ExchangePolicySettingPDto activeSyncPolicySto, ActiveSyncPolicyPDto asProperties)
        {
            return null;
        }

        public StatusPDto DeleteActiveSyncPolicy(ExchangePolicySettingPDto activeSyncPolicySto)
        {
            return null;
        }

        public StatusPDto MakeActiveSyncPolicyAsDefault(ExchangePolicySettingPDto activeSyncPolicySto)
        {
            return null;
        }

        public StatusPDto UpdateOutlookAnywhere(OutlookAnywhrPDto outLookPDto)
        {
            return null;
        }

        public OutlookAnywhrListPDto GetOutlookAnywhereServers(OutlookAnywhrPDto outlookAnywhrPDto)
        {
            return null;
        }

        public StatusPDto SetPublicFolderPermissionsForUser(ExchangeMailboxSettingsPDto mbxSettingsPDto)
        {
            return null;
        }

        public StatusPDto SetPFPermissionForDomainUsers(ExchangePFSettingPDto pfInfo)
        {
            return null;
        }

        public StatusPDto AddUsersToJournalDistributionGroup(JournalRulePDto journalRulePDto)
        {
            return null;
        }

        public StatusPDto AddUsersInBlockedDomainsRuleDG(ExchangeOrganizationPDto orgPdto) 
        {
            return null;
        }

        /// <summary>
        /// The recipient list is not inspected, so an empty, duplicate or null list gives the same
        /// null result.
        /// </summary>
        public ExchangeBulkUserListPDto GetBulkUserCreationFeasibility(ExchangeSettingsPDto exchangeSettingsPDto, ExchangeRecipientListPDto exchageListPDto)
        {
            return null;
        }

        /// <summary>
        /// The organizational unit string is not read; null, empty or malformed values all lead to
        /// the same null result.
        /// </summary>
        public ExchangeBulkUserListPDto CreateUsersInBulk(ExchangeBulkUserListPDto bulkUsers, ExchangeMailboxSettingsPDto mailboxInfo, ExchGeneralPropertiesPDto oGProperties, string szOrgOU)
        {
            return null;
        }

        /// <summary>
        /// Returns null instead of the per-user result list, so no update outcome can be matched
        /// back to an input row.
        /// </summary>
        public ExchangeBulkUpdateUserListPDto UpdateBulkUserSettings(ExchangeBulkUpdateUserListPDto mailboxInfo)
        {
            return null;
        }

        /// <summary>
        /// Export and import requests return null; no request identifier is produced for later
        /// status lookups.
        /// </summary>
        public StatusPDto CreateMailboxExportRequest(ExchangeMailboxExportRequestPDto pDto)
        {
            return null;
        }

        public StatusPDto CreateMailboxImportRequest(ExchangeMailboxImportRequestPDto pDto)
        {
            return null;
        }

        /// <summary>
        /// Status lookups return null for any request, including one never created.
        /// </summary>
        public ExgMbExportReqStatPDto GetExgMbExportReqStat(ExgMbImportExportReqStatInputPDto pDto)
        {
            return null;
        }

        public ExgMbImportReqStatPDto GetExgMbImportReqStat(ExgMbImportExportReqStatInputPDto pDto)
        {
            return null;
        }

        public StatusPDto CancelPSTRequest(ExchangeMailboxPSTCancelRequestPDto pDto)
        {
            return null;
        }

        public ExchangeMailboxUserPhotoPdto SetUserPhoto(ExchangeMailboxUserPhotoPdto pDto)
        {
            return null;
        }

        public ExchangeMailboxUserPhotoPdto GetUserPhoto(ExchangeMailboxUserPhotoPdto pDto)
        {
            return null;
        }

        public StatusPDto RemoveUserPhoto(ExchangeMailboxUserPhotoPdto pDto)
        {
            return null;
        }

        /// <summary>
        /// The mailbox type is not changed; a null status comes back for any requested type.
        /// </summary>
        public StatusPDto ChangeMailboxType(ExchangeChangeMailboxTypePDto pDto)
        {
            return null;
        }

        public StatusPDto SetAccountExpiryDate(ExchangeUpdateAccountExpiryDatePDto accountExpiryDatePDto)
        {
            return null;
        }

        public ExchangeUpdateAccountExpiryDatePDto GetAccountExpiryDate(ExchangeUpdateAccountExpiryDatePDto accountExpiryDatePDto)
        {
            return null;
        }

        public StatusPDto SetUserAccountControl(ExchangeUpdateAccountControlPDto accountControlPDto)
        {
            return null;
        }

        public ExchangeMailboxEmailSignaturePDto GetEmailSignature(ExchangeMailboxEmailSignaturePDto pDto)
        {
            return null;
        }

        public StatusPDto SetEmailSignature(ExchangeMailboxEmailSignaturePDto pDto)
        {
            return null;
        }

        public StatusPDto CreateDynamicList(ExchangeDynamicGroupSettingPDto pDto)
        {
            return null;
        }
        public StatusPDto UpdateDynamicListSettings(ExchangeDynamicGroupUpdateSettingsPDto groupInfo)
        {
            return null;
        }

        public StatusPDto UpdateDynamicListRules(ExchangeDynamicGroupUpdateSettingsPDto groupInfo)
        {
            return null;
        }

        public StatusPDto RemoveDynamicList(ExchangeDynamicGroupSettingPDto groupInfo)
        {
            return null;
        }

        /// <summary>
        /// The rule name is not read, so null or unknown names give the same null result.
        /// </summary>
        public StatusPDto RemoveDynamicListRule(ExchangeDynamicGroupUpdateSettingsPDto groupInfo, string ruleName)
        {
            return null;
        }

        public ExchangeDynamicGroupRulesPDto GetDynamicListRules(ExchangeDynamicGroupRulesPDto groupInfo)
        {
            return null;
        }

        public ExchangeDynamicListAdvPropPDto GetDynamicListAdvProp(ExchangeDynamicListAdvPropPDto groupInfo)
        {
            return null;
        }

        public EmailAddressListPDto GetDynamicListEmailAddresses(ExchangeGroupSettingPDto groupInfo)
        {
            return null;
        }

        public StatusPDto AddDynamicListEmailAddress(ExchangeGroupSettingPDto groupInfo)
        {
            return null;
        }

        public StatusPDto DeleteDynamicListEmailAddress(ExchangeGroupSettingPDto groupInfo)
        {
            return null;
        }

        public StatusPDto SetDynamicListPrimaryEmailAddress(ExchangeGroupSettingPDto groupInfo)
        {
            return null;
        }

        public ExchangeRecipientListPDto GetDynamicListAcceptedSenders(ExchangeGroupSettingPDto groupInfo)
        {
            return null;
        }

        public StatusPDto AddDynamicListAcceptedSenders(ExchangeGroupSettingPDto groupInfo, ExchangeRecipientListPDto toUsers)
        {
            return null;
        }

        public ExchangeRecipientListPDto GetDynamicListRejectedSenders(ExchangeGroupSettingPDto groupInfo)
        {
            return null;
        }

        public StatusPDto AddDynamicListRejectedSenders(ExchangeGroupSettingPDto groupInfo, ExchangeRecipientListPDto toUsers)
        {
            return null;
        }

        public StatusPDto RemoveDynamicListRejectedSenders(ExchangeGroupSettingPDto groupInfo, ExchangeRecipientListPDto toUsers)
        {
            return null;
        }

        public StatusPDto RemoveDynamicListAcceptedSenders(ExchangeGroupSettingPDto groupInfo, ExchangeRecipientListPDto toUsers)
        {
            return null;
        }

        public ExchangeRecipientListPDto GetDynamicListsSendOnBehalfUsers(ExchangeGroupSettingPDto groupInfo)
        {
            return null;
        }

        public StatusPDto AddDynamicListSendOnBehalfUsers(ExchangeGroupSettingPDto groupInfo, ExchangeRecipientListPDto toUsers)
        {
            return null;
        }

        public StatusPDto RemoveDynamicListSendOnBehalfUsers(ExchangeGroupSettingPDto groupInfo, ExchangeRecipientListPDto toUsers)
        {
            return null;
        }

        public ExchangePermissionUserListPDto GetDynamicListSendAsPermission(ExchangeGroupSettingPDto groupInfo)
        {
            return null;
        }

        public StatusPDto AddDynamicListSendAsPermission(ExchangeGroupSettingPDto groupInfo, ExchangeRecipientListPDto permissionUsers)
        {
            return null;
        }

        public StatusPDto RemoveDynamicListSendAsPermission(ExchangeGroupSettingPDto groupInfo, ExchangeRecipientListPDto permissionUsers)
        {
            return null;
        }

        /// <summary>
        /// The inactiveDays value is not read; zero, negative or very large values all give a null
        /// list.
        /// </summary>
        public InactiveUserListPDto GetInActiveMailboxes(ExchangeOrganizationPDto orgOU, int inactiveDays)
        {
            return null;
        }

        public ExchangeBulkDistributionGroupListPDto GetBulkDistributionListCreationFeasibility(ExchangeSettingsPDto exchangeSettingsPDto, ExchangeBulkDistributionGroupListPDto exchageListPDto)
        {
            return null;
        }

        /// <summary>
        /// Holds no resources of its own to release, so calling Dispose more than once has no
        /// effect.
        /// </summary>
        public void Dispose()
        {
        }

        /// <summary>
        /// Single-user form of CreateUsersInBulk; returns null for any input, like the bulk form.
        /// </summary>
        public ExchangeBulkUserPDto CreateSingleUserUsingBulk(ExchangeBulkUserPDto bulkUsers, ExchangeMailboxSettingsPDto mailboxInfo, ExchGeneralPropertiesPDto oGProperties, string szOrgOU) { return null; }
        /// <summary>
        /// Null here must not be taken to mean the organization is absent.
        /// </summary>
        public StatusPDto CheckOrganizationExist(ExchangeOrganizationPDto orgInfo) { return null; }
        /// <summary>
        /// Void and with no body, so callers get no signal either way; the organization name is not
        /// read.
        /// </summary>
        public void UpdateOrganizationAddressLists(ExchangeSettingsPDto exgSettings, string orgName) { }

        public StatusPDto UpdateMailboxOWAPolicy(MailboxOWAPolicySettingsPDto owaSettingsPDto) { return null; }
        public MailboxOWAPolicySettingsPDto GetUserOWASettings(ExchangeMailboxSettingsPDto mbxSettingsPDto) { return null; }
        public OWAMailboxPolicyListPDto GetAllOWAMailboxPolicies(ExchangeSettingsPDto exchangeSettingsPDto) { return null; }
        public OWAMailboxPolicyListPDto GetOWAMailboxPolicies(ExchangeSettingsPDto exchangeSettingsPDto) { return null; }
        public ExchangeBulkUpdateUserListPDto UpdateBulkUserOWAPolicySettings(ExchangeBulkUpdateUserListPDto mailboxInfo) { return null; }
        public ExchangeBulkUpdateUserListPDto UpdateBulkUserASyncPolicySettings(ExchangeBulkUpdateUserListPDto mailboxInfo) { return null; }
        /// <summary>
        /// Returns null instead of the created rule, so no rule identity is available for later
        /// get, enable or delete calls.
        /// </summary>
        public ExchangeMailflowPDto CreateMailflowRule(ExchangeMailflowPDto mailflowRule) { return null; }
        public ExchangeMailflowPDto GetMailflowRule(ExchangeMailflowPDto mailflowRule) { return null; }
        public StatusPDto DeleteMailflowRule(ExchangeMailflowPDto mailflowRule) { return null; }
        public StatusPDto EnableDisableMailFlowRule(ExchangeMailflowPDto mailflowRule) { return null; }
        public OWAMailboxPolicyPDto GetOWAPolicySetting(ExchangePolicySettingPDto policyDto) { return null; }

        /// <summary>
        /// Null is returned for every mailbox, so it cannot be read as "no disabled mailbox
        /// exists".
        /// </summary>
        public ExchangeMailboxDetailsPDto CheckDisabledMbxExists(ExchangeMailboxSettingsPDto mailboxInfo) { return null; }
        /// <summary>
        /// Returns null for any mailbox; sync code that treats null as "not found" will act on
        /// every mailbox alike.
        /// </summary>
        public StatusPDto CheckDisabledMailboxExistsForSync(ExchangeMailboxSettingsPDto mailboxPDto) { return null; }
    }
}
