/*
 * Declares the contract for an endpoint that performs mail-server provisioning: connectivity
 * checks, server discovery, organizations and mail domains, mailboxes, groups, contacts, public
 * folders, resource mailboxes, mail-flow rules, policies, reports, bulk jobs and import/export.
 * Operations take one or more DTOs from the Common provisioning namespaces, a few with an extra
 * string, int or bool. Results come back as returned DTOs, most often StatusPDto for changes and
 * list or properties DTOs for reads. ConnectTo and UpdateOrganizationAddressLists are the only
 * members that return nothing. The interface extends IDisposable, so a holder of an endpoint can
 * release it with Dispose or a using block.
 */
using System;
using System.Collections.Generic;
using BRARENEX.Common.Provisioning.Dtos;
using BRARENEX.Common.Provisioning.Dtos.ActiveDirectory;
using BRARENEX.Common.Provisioning.Dtos.Exchange;

namespace BRARENEX.Provisioning.Endpoints.Interfaces
{
    /// <summary>
    /// Because the interface inherits IDisposable, every implementation must supply Dispose, and
    /// code that receives an endpoint through this type can call it without casting.
    /// </summary>
    public interface IExchangeServerEndpoint : IDisposable
    {
        #region Connectivity
        /// <summary>
        /// This is the only member taking a ServiceDetailDto, and it returns void. Its outcome
        /// therefore cannot be read from a return value the way CheckConnectivity's status can.
        /// </summary>
        void ConnectTo(ServiceDetailDto serviceDetail);

        /// <summary>
        /// Reports reachability as a StatusPDto built from the same ExchangeSettingsPDto that the
        /// server-listing reads below take.
        /// </summary>
        StatusPDto CheckConnectivity(ExchangeSettingsPDto exchangeSettingsPDto);
        #endregion

        #region Mail Server
        /// <summary>
        /// Domain controllers come back in their own list type, while the four server queries that
        /// follow share ExchangeServerListPDto.
        /// </summary>
        DomainControllerListPDto GetDomainControllers(ExchangeSettingsPDto exchangeSettingsPDto);
        
        /// <summary>
        /// GetExchangeServers, GetClientAccessServers, GetMailboxServers and GetPublicFolderServers
        /// have identical signatures, so one caller code path can consume any of them.
        /// </summary>
        ExchangeServerListPDto GetExchangeServers(ExchangeSettingsPDto exchangeSettingsPDto);

        ExchangeServerListPDto GetClientAccessServers(ExchangeSettingsPDto exchangeSettingsPDto);

        ExchangeServerListPDto GetMailboxServers(ExchangeSettingsPDto exchangeSettingsPDto);

        ExchangeServerListPDto GetPublicFolderServers(ExchangeSettingsPDto exchangeSettingsPDto);
        #endregion

        #region Organization
        /// <summary>
        /// Create, delete and both existence checks take the same ExchangeOrganizationPDto. Each
        /// answers with a StatusPDto rather than a bool, so an existence result has to be read from
        /// the status object.
        /// </summary>
        StatusPDto CreateVirtualOrganization(ExchangeOrganizationPDto orgInfo);

        StatusPDto DeleteVirtualOrganization(ExchangeOrganizationPDto orgInfo);

        StatusPDto CheckVirtualOrganizationExists(ExchangeOrganizationPDto orgInfo);

        StatusPDto CheckOrganizationExist(ExchangeOrganizationPDto orgInfo);

        /// <summary>
        /// Every mail-domain member up to ImportOrganizationMailDomain takes only an
        /// ExchangeMailDomainPDto. The domain, and any new type for UpdateMailDomainType, must be
        /// carried inside that one DTO.
        /// </summary>
        StatusPDto CheckMailDomainExists(ExchangeMailDomainPDto domainInfo);

        StatusPDto AddOrganizationMailDomain(ExchangeMailDomainPDto domainInfo);

        StatusPDto DeleteOrganizationMailDomain(ExchangeMailDomainPDto domainInfo);

        StatusPDto DeleteMailDomainRecipients(ExchangeMailDomainPDto domainInfo);

        StatusPDto UpdateMailDomainType(ExchangeMailDomainPDto domainInfo);

        StatusPDto ImportOrganizationMailDomain(ExchangeMailDomainPDto domainInfo);
        #endregion

        #region User Mailbox
        /// <summary>
        /// The update takes a MailboxActiveSyncSettingsPDto, while the per-mailbox read below
        /// returns a list DTO of that kind.
        /// </summary>
        StatusPDto UpdateUserActiveSyncSettings(MailboxActiveSyncSettingsPDto asSettingsPDto);

        ActiveSyncPolicyListPDto GetAllActiveSyncPoliciesSettings(ExchangeSettingsPDto exchangeSettingsPDto);

        /// <summary>
        /// Returns a list type even though its input describes a single mailbox.
        /// </summary>
        MailboxActiveSyncSettingsListPDto GetUserActiveSyncSettings(ExchangeMailboxSettingsPDto mbxSettingsPDto);

        ExchangeDatabaseListPDto GetMailboxDatabases(ExchangeSettingsPDto exchangeSettingsPDto);

        /// <summary>
        /// Creation answers with a MailboxStatusPDto, unlike DeleteUser and most other mailbox
        /// writes, which answer with StatusPDto.
        /// </summary>
        MailboxStatusPDto CreateUser(ExchangeMailboxSettingsPDto mailboxInfo);

        StatusPDto DeleteUser(ExchangeMailboxSettingsPDto mailboxInfo);

        /// <summary>
        /// The general-settings read returns the same ExchGeneralPropertiesPDto type that
        /// UpdateUserGeneralSettings accepts. A caller can read, change and write the object back.
        /// </summary>
        ExchGeneralPropertiesPDto GetUserGeneralSettings(ExchangeMailboxSettingsPDto mailboxInfo);

        StatusPDto UpdateUserGeneralSettings(ExchangeMailboxSettingsPDto mailboxInfo, ExchGeneralPropertiesPDto oProperties);

        /// <summary>
        /// Advanced settings follow the same read-then-update pairing through
        /// ExchAdvancePropertiesPDto.
        /// </summary>
        ExchAdvancePropertiesPDto GetUserAdvSettings(ExchangeMailboxSettingsPDto mailboxInfo);

        StatusPDto UpdateUserAdvSettings(ExchangeMailboxSettingsPDto mailboxInfo, ExchAdvancePropertiesPDto oProperties);

        /// <summary>
        /// Shares its input types with UpdateUserAdvSettings, so the retention values travel in the
        /// same ExchAdvancePropertiesPDto.
        /// </summary>
        StatusPDto UpdateUserRetentionPolicySettings(ExchangeMailboxSettingsPDto mailboxInfo, ExchAdvancePropertiesPDto oProperties);

        StatusPDto CreateArchiveMailbox(ExchangeMailboxSettingsPDto mailboxInfo);

        /// <summary>
        /// The on/off choice for the archive is a separate bool, not a field of the mailbox DTO.
        /// </summary>
        StatusPDto UpdateArchiveMailbox(ExchangeMailboxSettingsPDto mailboxInfo, bool isEnabled);

        ExchangeArchiveMailboxListPDto GetArchiveMailboxSetting(ExchangeMailboxSettingsPDto mailboxInfo);

        /// <summary>
        /// Unlike the other archive members, this takes an ExchangeArchiveMailboxPDto, the element
        /// kind of the list returned by GetArchiveMailboxSetting.
        /// </summary>
        StatusPDto UpdateArchiveMailboxQuota(ExchangeArchiveMailboxPDto mailboxInfo);

        /// <summary>
        /// Disabling returns an ExchangeMailboxDetailsPDto, while EnableMailbox returns only a
        /// StatusPDto. The two calls are not symmetric in what the caller gets back.
        /// </summary>
        ExchangeMailboxDetailsPDto DisableMailbox(ExchangeMailboxSettingsPDto mailboxInfo);

        StatusPDto EnableMailbox(ExchangeMailboxSettingsPDto mailboxInfo);

        /// <summary>
        /// Reading returns an EmailAddressListPDto. The add, delete and set-primary members below
        /// take only the mailbox DTO, so the address they act on has to travel inside it.
        /// </summary>
        EmailAddressListPDto GetUserEmailAddresses(ExchangeMailboxSettingsPDto mailboxInfo);

        StatusPDto AddUserEmailAddress(ExchangeMailboxSettingsPDto mailboxInfo);

        StatusPDto DeleteUserEmailAddress(ExchangeMailboxSettingsPDto mailboxInfo);

        StatusPDto SetPrimaryEmailAddress(ExchangeMailboxSettingsPDto mailboxInfo);

        /// <summary>
        /// The password change uses its own ExchangeMailboxPasswordPDto rather than the mailbox
        /// settings DTO.
        /// </summary>
        StatusPDto ChangeUserPassword(ExchangeMailboxPasswordPDto userMailboxPasswordPDto);

        StatusPDto UpdateUserPasswordResetSetting(ExchangeMailboxSettingsPDto mailboxInfo);

        /// <summary>
        /// Send-on-behalf, accepted-sender and rejected-sender members all use
        /// ExchangeRecipientListPDto for both reads and writes. A list returned by a Get can be
        /// passed straight to the matching Remove.
        /// </summary>
        ExchangeRecipientListPDto GetUserSendOnBehalfUsers(ExchangeMailboxSettingsPDto mailboxInfo);

        StatusPDto AddUserSendOnBehalfUsers(ExchangeMailboxSettingsPDto mailboxInfo, ExchangeRecipientListPDto toUsers);

        StatusPDto RemoveUserSendOnBehalfUsers(ExchangeMailboxSettingsPDto mailboxInfo, ExchangeRecipientListPDto toUsers);

        ExchangeRecipientListPDto GetUserAcceptedSenders(ExchangeMailboxSettingsPDto mailboxInfo);

        StatusPDto AddUserAcceptedSenders(ExchangeMailboxSettingsPDto mailboxInfo, ExchangeRecipientListPDto toUsers);

        StatusPDto RemoveUserAcceptedSenders(ExchangeMailboxSettingsPDto mailboxInfo, ExchangeRecipientListPDto toUsers);

        ExchangeRecipientListPDto GetUserRejectedSenders(ExchangeMailboxSettingsPDto mailboxInfo);

        StatusPDto AddUserRejectedSenders(ExchangeMailboxSettingsPDto mailboxInfo, ExchangeRecipientListPDto toUsers);

        StatusPDto RemoveUserRejectedSenders(ExchangeMailboxSettingsPDto mailboxInfo, ExchangeRecipientListPDto toUsers);

        /// <summary>
        /// Full-access reads return an ExchangePermissionUserListPDto and Add accepts that type.
        /// Remove takes an ExchangeRecipientListPDto instead, so callers removing entries must
        /// build a recipient list.
        /// </summary>
        ExchangePermissionUserListPDto GetUserFullAccessPermission(ExchangeMailboxSettingsPDto mailboxInfo);

        StatusPDto AddUserFullAccessPermission(ExchangeMailboxSettingsPDto mailboxInfo, ExchangePermissionUserListPDto permissionUsers);

        StatusPDto RemoveUserFullAccessPermission(ExchangeMailboxSettingsPDto mailboxInfo, ExchangeRecipientListPDto permissionUsers);

        /// <summary>
        /// Send-as Add and Remove both take recipient lists, while GetUserSendAsPermission returns
        /// a permission-user list. Results from the read need converting before reuse here.
        /// </summary>
        StatusPDto AddUserSendAsPermission(ExchangeMailboxSettingsPDto mailboxInfo, ExchangeRecipientListPDto permissionUsers);

        StatusPDto RemoveUserSendAsPermission(ExchangeMailboxSettingsPDto mailboxInfo, ExchangeRecipientListPDto permissionUsers);

        ExchangePermissionUserListPDto GetUserSendAsPermission(ExchangeMailboxSettingsPDto mailboxInfo);

        ExchangeMailboxForwardingPDto GetUserForwardingAddress(ExchangeMailboxSettingsPDto mailboxInfo);

        /// <summary>
        /// Takes only the forwarding DTO, with no mailbox DTO. The mailbox being changed has to be
        /// identified inside ExchangeMailboxForwardingPDto, which is also what
        /// GetUserForwardingAddress returns.
        /// </summary>
        StatusPDto UpdateUserForwardingAddress(ExchangeMailboxForwardingPDto forwardingInfo);

        ExchangeMailboxStatsPDto GetUserStatistics(ExchangeMailboxSettingsPDto mailboxInfo);

        /// <summary>
        /// Returns the groups tied to one mailbox in the same recipient-list type used by the
        /// sender and permission members.
        /// </summary>
        ExchangeRecipientListPDto GetAllListsOfUser(ExchangeMailboxSettingsPDto mailboxInfo);

        /// <summary>
        /// Selected by organization rather than by mailbox, and returns a sync-specific list DTO.
        /// </summary>
        ExchangeSyncMailboxesListPDto GetMalboxesForSync(ExchangeOrganizationPDto orgDrtails);

        /// <summary>
        /// The write takes the same ExchangeMailboxOutOfOfficePDto that the read below returns,
        /// which allows a read-modify-write round trip.
        /// </summary>
        StatusPDto SetMailboxAutoReplyConfiguration(ExchangeMailboxOutOfOfficePDto mailboxInfo);

        ExchangeMailboxOutOfOfficePDto GetMailboxAutoReplyConfiguration(ExchangeMailboxSettingsPDto mailboxInfo);

        /// <summary>
        /// The only member taking an ExchangeMailboxAdditionalSetingsPDto. It returns a recipient
        /// list.
        /// </summary>
        ExchangeRecipientListPDto GetUserListWithAs(ExchangeMailboxAdditionalSetingsPDto mailboxAdditionalSetingsPDto);
        #endregion

        #region DIstribution Group
        /// <summary>
        /// Group members identify the group through ExchangeGroupSettingPDto. Create and Remove
        /// return only a StatusPDto, not the created group.
        /// </summary>
        StatusPDto CreateList(ExchangeGroupSettingPDto groupInfo);

        StatusPDto RemoveList(ExchangeGroupSettingPDto groupInfo);

        /// <summary>
        /// Returns the same ExchangeDistributionGroupListPDto type as GetAllDynamicLists, so static
        /// and dynamic groups can be listed by shared code.
        /// </summary>
        ExchangeDistributionGroupListPDto GetAllLists(ExchangeGroupSettingPDto groupInfo);

        /// <summary>
        /// The single-member add and remove take only the group DTO, so the member travels inside
        /// it. The bulk variants take a separate MemberListPDto, the type GetListMembers returns.
        /// </summary>
        StatusPDto AddMemberToList(ExchangeGroupSettingPDto groupInfo);

        StatusPDto AddMemberToListBulk(ExchangeGroupSettingPDto groupInfo, MemberListPDto memberListPDto);

        StatusPDto RemoveMemberFromListBulk(ExchangeGroupSettingPDto groupInfo, MemberListPDto memberListPDto);

        /// <summary>
        /// These two litigation-hold members sit among the group members but take a mailbox DTO.
        /// The update accepts the LitigationHoldSettingsPDto type the read returns.
        /// </summary>
        LitigationHoldSettingsPDto GetMailboxLitigationHoldSettings(ExchangeMailboxSettingsPDto mailboxInfo);

        StatusPDto UpdateMailboxLitigationHoldSettings(ExchangeMailboxSettingsPDto mailboxInfo, LitigationHoldSettingsPDto settings);

        StatusPDto RemoveMemberFromList(ExchangeGroupSettingPDto groupInfo);

        MemberListPDto GetListMembers(ExchangeGroupSettingPDto groupInfo);

        StatusPDto UpdateListSettings(ExchangeGroupSettingPDto groupInfo, ExchAdvancePropertiesPDto oProperties);

        ExchAdvancePropertiesPDto GetListSettings(ExchangeGroupSettingPDto groupInfo);

        /// <summary>
        /// Membership is checked from the mailbox side and answered through a StatusPDto, not a
        /// bool.
        /// </summary>
        StatusPDto IsUserMemberOfGroup(ExchangeMailboxSettingsPDto mailboxInfo);

        /// <summary>
        /// Takes only the group DTO, whereas the plural add and remove below take a recipient list.
        /// </summary>
        StatusPDto UpdateListAdministrator(ExchangeGroupSettingPDto groupInfo);

        StatusPDto AddListAdministrators(ExchangeGroupSettingPDto groupInfo, ExchangeRecipientListPDto toUsers);

        /// <summary>
        /// Administrators are read as a MemberListPDto but added and removed as
        /// ExchangeRecipientListPDto. Reusing a read result for removal needs a conversion.
        /// </summary>
        MemberListPDto GetListAdministrators(ExchangeGroupSettingPDto groupInfo);

        StatusPDto RemoveListAdministrators(ExchangeGroupSettingPDto groupInfo, ExchangeRecipientListPDto toUsers);

        /// <summary>
        /// Group address members mirror the mailbox ones. Only the group DTO is passed, so the
        /// address for add, delete or set-primary rides inside it.
        /// </summary>
        EmailAddressListPDto GetListEmailAddresses(ExchangeGroupSettingPDto groupInfo);

        StatusPDto AddListEmailAddress(ExchangeGroupSettingPDto groupInfo);

        StatusPDto DeleteListEmailAddress(ExchangeGroupSettingPDto groupInfo);

        StatusPDto SetListPrimaryEmailAddress(ExchangeGroupSettingPDto groupInfo);

        /// <summary>
        /// Accepted, rejected and send-on-behalf lists for groups use ExchangeRecipientListPDto in
        /// both directions, the same as for mailboxes.
        /// </summary>
        ExchangeRecipientListPDto GetListAcceptedSenders(ExchangeGroupSettingPDto groupInfo);

        StatusPDto AddListAcceptedSenders(ExchangeGroupSettingPDto groupInfo, ExchangeRecipientListPDto toUsers);

        StatusPDto RemoveListAcceptedSenders(ExchangeGroupSettingPDto groupInfo, ExchangeRecipientListPDto toUsers);

        ExchangeRecipientListPDto GetListRejectedSenders(ExchangeGroupSettingPDto groupInfo);

        StatusPDto AddListRejectedSenders(ExchangeGroupSettingPDto groupInfo, ExchangeRecipientListPDto toUsers);

        StatusPDto RemoveListRejectedSenders(ExchangeGroupSettingPDto groupInfo, ExchangeRecipientListPDto toUsers);

        ExchangeRecipientListPDto GetListsSendOnBehalfUsers(ExchangeGroupSettingPDto groupInfo);

        StatusPDto AddListSendOnBehalfUsers(ExchangeGroupSettingPDto groupInfo, ExchangeRecipientListPDto toUsers);

        StatusPDto RemoveListSendOnBehalfUsers(ExchangeGroupSettingPDto groupInfo, ExchangeRecipientListPDto toUsers);

        /// <summary>
        /// As with mailboxes, send-as writes take recipient lists while the read returns an
        /// ExchangePermissionUserListPDto.
        /// </summary>
        StatusPDto AddListSendAsPermission(ExchangeGroupSettingPDto groupInfo, ExchangeRecipientListPDto permissionUsers);

        StatusPDto RemoveListSendAsPermission(ExchangeGroupSettingPDto groupInfo, ExchangeRecipientListPDto permissionUsers);

        ExchangePermissionUserListPDto GetListSendAsPermission(ExchangeGroupSettingPDto groupInfo);

        ExchangeDistributionGroupListPDto GetAllDynamicLists(ExchangeGroupSettingPDto groupInfo);
        #endregion

        #region Mail Contact
        /// <summary>
        /// Contact creation returns an ExchGeneralPropertiesPDto rather than a status. That is the
        /// same type that GetContactGeneralSettings returns and UpdateContactGeneralSettings
        /// accepts.
        /// </summary>
        ExchGeneralPropertiesPDto CreateContact(ExchangeContactSettingPDto contactInfo);

        StatusPDto DeleteContact(ExchangeContactSettingPDto contactInfo);

        /// <summary>
        /// Disable and enable both answer with StatusPDto, unlike the mailbox pair, where disabling
        /// returns details.
        /// </summary>
        StatusPDto DisableContact(ExchangeContactSettingPDto contactInfo);

        StatusPDto EnableContact(ExchangeContactSettingPDto contactInfo);

        /// <summary>
        /// Advanced and general contact settings each form a read/update pair over
        /// ExchAdvancePropertiesPDto and ExchGeneralPropertiesPDto.
        /// </summary>
        StatusPDto UpdateContactAdvancedSettings(ExchangeContactSettingPDto contactInfo, ExchAdvancePropertiesPDto oProperties);

        ExchAdvancePropertiesPDto GetContactAdvancedSettings(ExchangeContactSettingPDto contactInfo);

        StatusPDto UpdateContactGeneralSettings(ExchangeContactSettingPDto contactInfo, ExchGeneralPropertiesPDto oProperties);

        ExchGeneralPropertiesPDto GetContactGeneralSettings(ExchangeContactSettingPDto contactInfo);

        /// <summary>
        /// The sender lists to add or remove are passed as ExchangeRecipientListPDto, the type the
        /// matching Get members return.
        /// </summary>
        StatusPDto AddContactAcceptedSenders(ExchangeContactSettingPDto contactInfo, ExchangeRecipientListPDto szSenders);

        StatusPDto RemoveContactAcceptedSenders(ExchangeContactSettingPDto contactInfo, ExchangeRecipientListPDto szSenders);

        ExchangeRecipientListPDto GetMailContactAcceptedSenders(ExchangeContactSettingPDto contactInfo);

        StatusPDto AddContactRejectedSenders(ExchangeContactSettingPDto contactInfo, ExchangeRecipientListPDto szSenders);

        StatusPDto RemoveContactRejectedSenders(ExchangeContactSettingPDto contactInfo, ExchangeRecipientListPDto szSenders);

        ExchangeRecipientListPDto GetMailContactRejectedSenders(ExchangeContactSettingPDto contactInfo);

        ExchangeContactsListPDto GetContacts(ExchangeContactSettingPDto contactInfo);

        StatusPDto CheckContactExist(ExchangeContactSettingPDto contactInfo);

        /// <summary>
        /// Takes and returns ExchangeBulkMailContactListPDto, so the answer comes back in the same
        /// shape as the input list.
        /// </summary>
        ExchangeBulkMailContactListPDto GetBulkMailContactFeasibility(ExchangeSettingsPDto exchangeSettingsPDto, ExchangeBulkMailContactListPDto bulkUsers);

        /// <summary>
        /// Contact address members follow the list pattern, but removal is named
        /// RemoveContactEmailAddress, where mailboxes and groups use Delete.
        /// </summary>
        EmailAddressListPDto GetContactEmailAddresses(ExchangeContactSettingPDto contactInfo);

        StatusPDto AddContactEmailAddress(ExchangeContactSettingPDto contactInfo);

        StatusPDto RemoveContactEmailAddress(ExchangeContactSettingPDto contactInfo);

        StatusPDto SetContactPrimaryEmailAddress(ExchangeContactSettingPDto contactInfo);
        #endregion

        #region Mailflow Policies

        #region Journal Policies

        /// <summary>
        /// Setting up a journal rule returns a MailboxStatusPDto. Removal and update return
        /// StatusPDto.
        /// </summary>
        MailboxStatusPDto SetupOrganizationJournalRule(JournalRulePDto journalRulePDto);

        StatusPDto RemoveOrganizationJournalRule(JournalRulePDto journalRulePDto);

        StatusPDto UpdateOrganizationJournalRule(JournalRulePDto journalRulePDto);

        /// <summary>
        /// The read takes and returns JournalRulePDto, so the input object also serves as the query
        /// key.
        /// </summary>
        JournalRulePDto GetOrganizationJournalRule(JournalRulePDto journalRulePDto);

        #endregion

        #region Mail Message Disclaimer(Signature)

        /// <summary>
        /// Add, update and enable/disable take an ExchangeMailDisclaimerPDto. Remove and Get take
        /// only an OrganizationPDto, and Get returns a list.
        /// </summary>
        StatusPDto AddOrganizationDisclaimer(ExchangeMailDisclaimerPDto mailDisclaimerPDto);

        StatusPDto RemoveOrganizationDisclaimer(OrganizationPDto orgPdto);

        StatusPDto UpdateOrganizationDisclaimer(ExchangeMailDisclaimerPDto mailDisclaimerPDto);

        ExchangeMailDisclaimerListPDto GetOrganizationDisclaimer(OrganizationPDto orgPdto);

        StatusPDto EnableDisableOrganizationDisclaimer(ExchangeMailDisclaimerPDto mailDisclaimerPDto);

        #endregion

        #region DLP Policies

        /// <summary>
        /// Every blocked-domains member takes a BlockedDomainsRulePDto, and the read returns that
        /// same type.
        /// </summary>
        StatusPDto AddOrganizationBlockedDomainsRule(BlockedDomainsRulePDto blockedDomainsRulePDto);

        StatusPDto RemoveOrganizationBlockedDomainsRule(BlockedDomainsRulePDto blockedDomainsRulePDto);

        StatusPDto UpdateOrganizationBlockedDomainsRule(BlockedDomainsRulePDto blockedDomainsRulePDto);

        BlockedDomainsRulePDto GetOrganizationBlockedDomainsRule(BlockedDomainsRulePDto blockedDomainsRulePDto);

        StatusPDto EnableDisableOrganizationBlockedDomainsRule(BlockedDomainsRulePDto blockedDomainsRulePDto);

        #endregion

        #endregion

        #region Public Folders
        /// <summary>
        /// CreatePublicFolder and CreatePublicFolderEx have identical signatures, so the caller's
        /// choice of method is the only thing that tells them apart.
        /// </summary>
        StatusPDto CreatePublicFolder(ExchangePFSettingPDto pfInfo);

        StatusPDto CreatePublicFolderEx(ExchangePFSettingPDto pfInfo);

        StatusPDto DeletePublicFolder(ExchangePFSettingPDto pfInfo);

        /// <summary>
        /// The client-permission add, remove and update take only ExchangePFSettingPDto, so the
        /// user and rights must be inside it. The read returns an ExchangePFUsersListPDto.
        /// </summary>
        StatusPDto AddPublicFolderClientPermission(ExchangePFSettingPDto pfInfo);

        StatusPDto RemovePublicFolderClientPermission(ExchangePFSettingPDto pfInfo);

        StatusPDto UpdatePublicFolderClientPermission(ExchangePFSettingPDto pfInfo);

        ExchangePFUsersListPDto GetPublicFolderClientPermission(ExchangePFSettingPDto pfInfo);

        StatusPDto MailEnablePublicFolder(ExchangePFSettingPDto pfInfo);

        StatusPDto MailDisablePublicFolder(ExchangePFSettingPDto pfInfo);

        /// <summary>
        /// Returns a single EmailAddressPDto, while GetPublicFolderEmailAddresses below returns the
        /// full EmailAddressListPDto.
        /// </summary>
        EmailAddressPDto GetPFEmailAddress(ExchangePFSettingPDto pfInfo);

        ExchangePublicFolderPDto GetPFType(ExchangePFSettingPDto pfInfo);

        ExchangePublicFoldersListPDto GetPublicFoldersQuota(ExchangePFSettingPDto pfInfo);

        /// <summary>
        /// General and mail settings for folders are two separate read/update pairs over
        /// ExchAdvancePropertiesPDto.
        /// </summary>
        StatusPDto UpdatePublicFolderSettings(ExchangePFSettingPDto pfInfo, ExchAdvancePropertiesPDto oProperties);

        ExchAdvancePropertiesPDto GetPublicFolderSettings(ExchangePFSettingPDto pfInfo);

        StatusPDto UpdatePublicFolderMailSettings(ExchangePFSettingPDto pfInfo, ExchAdvancePropertiesPDto oProperties);

        ExchAdvancePropertiesPDto GetPublicFolderMailSettings(ExchangePFSettingPDto pfInfo);

        EmailAddressListPDto GetPublicFolderEmailAddresses(ExchangePFSettingPDto pfInfo);

        StatusPDto AddPublicFolderEmailAddress(ExchangePFSettingPDto pfInfo);

        StatusPDto DeletePublicFolderEmailAddress(ExchangePFSettingPDto pfInfo);

        StatusPDto SetPublicFolderPrimaryEmailAddress(ExchangePFSettingPDto pfInfo);

        /// <summary>
        /// Folder sender lists use ExchangeRecipientListPDto in both directions, matching mailboxes
        /// and groups.
        /// </summary>
        ExchangeRecipientListPDto GetPublicFolderAcceptedSenders(ExchangePFSettingPDto pfInfo);

        StatusPDto AddPublicFolderAcceptedSenders(ExchangePFSettingPDto pfInfo, ExchangeRecipientListPDto toUsers);

        StatusPDto RemovePublicFolderAcceptedSenders(ExchangePFSettingPDto pfInfo, ExchangeRecipientListPDto toUsers);

        ExchangeRecipientListPDto GetPublicFolderRejectedSenders(ExchangePFSettingPDto pfInfo);

        StatusPDto AddPublicFolderRejectedSenders(ExchangePFSettingPDto pfInfo, ExchangeRecipientListPDto toUsers);

        StatusPDto RemovePublicFolderRejectedSenders(ExchangePFSettingPDto pfInfo, ExchangeRecipientListPDto toUsers);

        /// <summary>
        /// Forwarding is read as a PfForwardingListPDto but written with the mailbox
        /// ExchangeMailboxForwardingPDto plus the folder DTO. The read and write types differ.
        /// </summary>
        PfForwardingListPDto GetPublicFolderForwardingAddresses(ExchangePFSettingPDto pfInfo);

        StatusPDto UpdatePublicFolderForwardingAddresses(ExchangePFSettingPDto pfInfo, ExchangeMailboxForwardingPDto forwardingInfo);

        #endregion

        #region PF Mailbox
        /// <summary>
        /// The hierarchy flag is passed as a separate bool rather than inside the folder DTO.
        /// </summary>
        StatusPDto CreatePublicFolderMailbox(ExchangePFSettingPDto pfInfo, bool bIsExcludedFromServingHierarchy);

        StatusPDto DeletePublicFolderMailbox(ExchangePFSettingPDto pfInfo);

        ExchAdvancePropertiesPDto GetPFMailboxSettings(ExchangePFSettingPDto pfInfo);

        StatusPDto UpdatePFMailboxSettings(ExchangePFSettingPDto pfInfo, ExchAdvancePropertiesPDto oProperties);

        /// <summary>
        /// GetPublicFolderMailboxes and GetPublicFolderMailboxesEx have identical signatures and
        /// return types.
        /// </summary>
        ExchangeRecipientListPDto GetPublicFolderMailboxes(ExchangePFSettingPDto pfInfo);

        ExchangeRecipientListPDto GetPublicFolderMailboxesEx(ExchangePFSettingPDto pfInfo);
        #endregion

        #region Resource Mailbox
        /// <summary>
        /// Resource creation returns a MailboxStatusPDto, matching CreateUser.
        /// </summary>
        MailboxStatusPDto CreateResourceMailbox(ExchangeMailboxSettingsPDto mbxSettingsPDto);

        /// <summary>
        /// Placed among the resource members but takes an OrganizationalUnitPDto, the only member
        /// that does.
        /// </summary>
        StatusPDto CheckPublicFolderExists(OrganizationalUnitPDto orgUnitPDto);

        ResourceMailboxListPDto GetResourceMailboxList(ExchangeOrganizationPDto exgOrgPDto);

        /// <summary>
        /// Delegates are added, updated and removed with a recipient list but read as a
        /// ResourceDelegateListPDto.
        /// </summary>
        StatusPDto AddDelegatesForResourceMailbox(ExchangeMailboxSettingsPDto exgMbxMailboxSettingsPDto, ExchangeRecipientListPDto toUsers);

        StatusPDto UpdateDelegatesForResourceMailbox(ExchangeMailboxSettingsPDto exgMbxMailboxSettingsPDto, ExchangeRecipientListPDto toUsers);

        ResourceDelegateListPDto GetDelegatesForResourceMailbox(ExchangeMailboxSettingsPDto exgMbxMailboxSettingsPDto);

        StatusPDto RemoveDelegatesForResourceMailbox(ExchangeMailboxSettingsPDto exgMbxMailboxSettingsPDto, ExchangeRecipientListPDto toUsers);

        /// <summary>
        /// The book-in, request-in and out policy groups each read a PolicyUserListPDto and write
        /// with recipient lists. Removal needs a list in the recipient shape.
        /// </summary>
        StatusPDto AddResourceMailboxBookInPolicyRequest(ExchangeMailboxSettingsPDto mbxSettingsPDto, ExchangeRecipientListPDto toUsers);

        PolicyUserListPDto GetResourceMailboxBookInPolicyUsers(ExchangeMailboxSettingsPDto mbxSettingsPDto);

        StatusPDto RemoveResourceMailboxBookInPolicyUsers(ExchangeMailboxSettingsPDto mbxSettingsPDto, ExchangeRecipientListPDto toUsers);

        StatusPDto AddResourceMailboxRequestInPolicyUsers(ExchangeMailboxSettingsPDto mbxSettingsPDto, ExchangeRecipientListPDto toUsers);

        PolicyUserListPDto GetResourceMailboxRequestInPolicyUsers(ExchangeMailboxSettingsPDto mbxSettingsPDto);

        StatusPDto RemoveResourceMailboxRequestInPolicyUsers(ExchangeMailboxSettingsPDto mbxSettingsPDto, ExchangeRecipientListPDto toUsers);

        StatusPDto AddResourceMailboxOutPolicyUsers(ExchangeMailboxSettingsPDto mbxSettingsPDto, ExchangeRecipientListPDto toUsers);

        PolicyUserListPDto GetResourceMailboxOutPolicyUsers(ExchangeMailboxSettingsPDto mbxSettingsPDto);

        StatusPDto RemoveResourceMailboxOutPolicyUsers(ExchangeMailboxSettingsPDto mbxSettingsPDto, ExchangeRecipientListPDto toUsers);

        /// <summary>
        /// The policy settings update takes the ResourceMailboxPropertiesPDto type the read below
        /// returns.
        /// </summary>
        StatusPDto UpdateResourceMaiboxPolicySettings(ExchangeMailboxSettingsPDto exgMbxMailboxSettingsPDto, ResourceMailboxPropertiesPDto oProperties);

        ResourceMailboxPropertiesPDto GetResourceMaiboxPolicySettings(ExchangeMailboxSettingsPDto exgMbxMailboxSettingsPDto);
        #endregion

        #region Organization Database
        /// <summary>
        /// Create, delete, mount and dismount all take the same ExchangeDatabasePDto and answer
        /// with StatusPDto.
        /// </summary>
        StatusPDto CreateExchangeDatabaseEx(ExchangeDatabasePDto mbxDatbasePDto);

        StatusPDto DeleteExchangeDatabase(ExchangeDatabasePDto mbxDatbasePDto);

        StatusPDto MountExchangeDatabase(ExchangeDatabasePDto mbxDatbasePDto);

        StatusPDto DismountExchangeDatabase(ExchangeDatabasePDto mbxDatbasePDto);

        /// <summary>
        /// Takes and returns an ExchangeOrganizationListPDto, so results come back in the same list
        /// type that was sent.
        /// </summary>
        ExchangeOrganizationListPDto SyncOrgMailboxDatabase(ExchangeOrganizationListPDto orgLis);
        #endregion

        #region ExchangeReports

        ExchangeGenericReportListPDto CreateGenericReport(ExchangeGenericReportInputPDto exgGenericReportPDto);

        /// <summary>
        /// The list and single protocol reads both take an ExchangeOrganizationPDto. The single one
        /// still identifies its mailbox through that organization DTO.
        /// </summary>
        ExchangeMailboxesProtocolListPDto GetUserListWithProtocolDetails(ExchangeOrganizationPDto orgDetails);

        ExchangeMailboxProtocolPDto GetUserWithProtocolDetails(ExchangeOrganizationPDto orgDetails);

        #endregion

        #region Message Tracking Report

        /// <summary>
        /// Trace reports and tracking events use different search DTOs and different result lists.
        /// </summary>
        MessageTrackingListPdto GetMessageTraceReport(ExchangeMessageTraceReportsSearchPDto messageTraceSearchDetais);

        TrackingEventListPDto GetMessageTracking(ExchangeMessageTraceSearchPDto messageTraceSearchDetails);

        #endregion

        #region ActiveSync Policies

        /// <summary>
        /// Create and update take the policy key DTO plus an ActiveSyncPolicyPDto. That is the type
        /// the read returns, which allows read-modify-write.
        /// </summary>
        ActiveSyncPolicyPDto GetActiveSyncPolicySettings(ExchangePolicySettingPDto activeSyncPolicySto);

        StatusPDto UpdateActiveSyncPolicySettings(ExchangePolicySettingPDto activeSyncPolicySto, ActiveSyncPolicyPDto asProperties);

        StatusPDto CreateActiveSyncPolicy(ExchangePolicySettingPDto activeSyncPolicySto, ActiveSyncPolicyPDto asProperties);

        StatusPDto DeleteActiveSyncPolicy(ExchangePolicySettingPDto activeSyncPolicySto);

        StatusPDto MakeActiveSyncPolicyAsDefault(ExchangePolicySettingPDto activeSyncPolicySto);

        #endregion

        #region Outlook Anywhere
        /// <summary>
        /// Outlook Anywhere update and server read both take OutlookAnywhrPDto. The read returns a
        /// list.
        /// </summary>
        StatusPDto UpdateOutlookAnywhere(OutlookAnywhrPDto outLookPDto);

        OutlookAnywhrListPDto GetOutlookAnywhereServers(OutlookAnywhrPDto outlookAnywhrPDto);
        #endregion

        /// <summary>
        /// Sets folder permissions from the mailbox side, while the next member works from a folder
        /// DTO.
        /// </summary>
        StatusPDto SetPublicFolderPermissionsForUser(ExchangeMailboxSettingsPDto mbxSettingsPDto);

        StatusPDto SetPFPermissionForDomainUsers(ExchangePFSettingPDto pfInfo);

        /// <summary>
        /// Takes the journal rule DTO, the same input SetupOrganizationJournalRule uses.
        /// </summary>
        StatusPDto AddUsersToJournalDistributionGroup(JournalRulePDto journalRulePDto);

        /// <summary>
        /// Takes only an organization DTO, with no rule DTO.
        /// </summary>
        StatusPDto AddUsersInBlockedDomainsRuleDG(ExchangeOrganizationPDto orgPdto);

        #region Bulk Mailbox Creation
        /// <summary>
        /// The feasibility checks take the server settings plus a candidate list and return a bulk
        /// list type.
        /// </summary>
        ExchangeBulkUserListPDto GetBulkUserCreationFeasibility(ExchangeSettingsPDto exchangeSettingsPDto, ExchangeRecipientListPDto exchageListPDto);

        ExchangeBulkDistributionGroupListPDto GetBulkDistributionListCreationFeasibility(ExchangeSettingsPDto exchangeSettingsPDto, ExchangeBulkDistributionGroupListPDto exchageListPDto);

        /// <summary>
        /// The bulk and single creations take the same extra inputs: mailbox settings, general
        /// properties and szOrgOU. Each returns the bulk type it received.
        /// </summary>
        ExchangeBulkUserListPDto CreateUsersInBulk(ExchangeBulkUserListPDto bulkUsers, ExchangeMailboxSettingsPDto mailboxInfo, ExchGeneralPropertiesPDto oGProperties, string szOrgOU);

        ExchangeBulkUserPDto CreateSingleUserUsingBulk(ExchangeBulkUserPDto bulkUsers, ExchangeMailboxSettingsPDto mailboxInfo, ExchGeneralPropertiesPDto oGProperties, string szOrgOU);

        /// <summary>
        /// Takes and returns ExchangeBulkUpdateUserListPDto. UpdateBulkUserOWAPolicySettings and
        /// UpdateBulkUserASyncPolicySettings share this signature.
        /// </summary>
        ExchangeBulkUpdateUserListPDto UpdateBulkUserSettings(ExchangeBulkUpdateUserListPDto mailboxInfo);

        #endregion

        #region Import Export

        /// <summary>
        /// Export and import requests use separate DTOs, but both status reads take
        /// ExgMbImportExportReqStatInputPDto.
        /// </summary>
        StatusPDto CreateMailboxExportRequest(ExchangeMailboxExportRequestPDto pDto);

        StatusPDto CreateMailboxImportRequest(ExchangeMailboxImportRequestPDto pDto);

        ExgMbExportReqStatPDto GetExgMbExportReqStat(ExgMbImportExportReqStatInputPDto pDto);

        ExgMbImportReqStatPDto GetExgMbImportReqStat(ExgMbImportExportReqStatInputPDto pDto);

        StatusPDto CancelPSTRequest(ExchangeMailboxPSTCancelRequestPDto pDto);

        #endregion

        /// <summary>
        /// Set and Get take and return ExchangeMailboxUserPhotoPdto, while Remove answers only with
        /// a StatusPDto.
        /// </summary>
        ExchangeMailboxUserPhotoPdto SetUserPhoto(ExchangeMailboxUserPhotoPdto pDto);

        ExchangeMailboxUserPhotoPdto GetUserPhoto(ExchangeMailboxUserPhotoPdto pDto);

        StatusPDto RemoveUserPhoto(ExchangeMailboxUserPhotoPdto pDto);

        StatusPDto ChangeMailboxType(ExchangeChangeMailboxTypePDto pDto);

        /// <summary>
        /// The expiry read takes and returns ExchangeUpdateAccountExpiryDatePDto, the same type the
        /// setter accepts.
        /// </summary>
        StatusPDto SetAccountExpiryDate(ExchangeUpdateAccountExpiryDatePDto accountExpiryDatePDto);

        ExchangeUpdateAccountExpiryDatePDto GetAccountExpiryDate(ExchangeUpdateAccountExpiryDatePDto accountExpiryDatePDto);

        /// <summary>
        /// The signature read returns the ExchangeMailboxEmailSignaturePDto type SetEmailSignature
        /// takes.
        /// </summary>
        ExchangeMailboxEmailSignaturePDto GetEmailSignature(ExchangeMailboxEmailSignaturePDto pDto);

        StatusPDto SetEmailSignature(ExchangeMailboxEmailSignaturePDto pDto);

        #region Dynamic List Policies

        /// <summary>
        /// Creating and removing a dynamic group use ExchangeDynamicGroupSettingPDto. Settings and
        /// rule updates use ExchangeDynamicGroupUpdateSettingsPDto.
        /// </summary>
        StatusPDto CreateDynamicList(ExchangeDynamicGroupSettingPDto pDto);

        StatusPDto UpdateDynamicListSettings(ExchangeDynamicGroupUpdateSettingsPDto groupInfo);

        StatusPDto UpdateDynamicListRules(ExchangeDynamicGroupUpdateSettingsPDto groupInfo);

        /// <summary>
        /// The rule and advanced-property reads each take and return the same DTO type.
        /// </summary>
        ExchangeDynamicGroupRulesPDto GetDynamicListRules(ExchangeDynamicGroupRulesPDto groupInfo);

        ExchangeDynamicListAdvPropPDto GetDynamicListAdvProp(ExchangeDynamicListAdvPropPDto groupInfo);

        /// <summary>
        /// Dynamic group address, sender, send-on-behalf and send-as members take the same
        /// ExchangeGroupSettingPDto as the static group members.
        /// </summary>
        EmailAddressListPDto GetDynamicListEmailAddresses(ExchangeGroupSettingPDto groupInfo);

        StatusPDto AddDynamicListEmailAddress(ExchangeGroupSettingPDto groupInfo);

        StatusPDto DeleteDynamicListEmailAddress(ExchangeGroupSettingPDto groupInfo);

        StatusPDto SetDynamicListPrimaryEmailAddress(ExchangeGroupSettingPDto groupInfo);

        ExchangeRecipientListPDto GetDynamicListAcceptedSenders(ExchangeGroupSettingPDto groupInfo);

        StatusPDto AddDynamicListAcceptedSenders(ExchangeGroupSettingPDto groupInfo, ExchangeRecipientListPDto toUsers);

        ExchangeRecipientListPDto GetDynamicListRejectedSenders(ExchangeGroupSettingPDto groupInfo);

        StatusPDto AddDynamicListRejectedSenders(ExchangeGroupSettingPDto groupInfo, ExchangeRecipientListPDto toUsers);

        StatusPDto RemoveDynamicListRejectedSenders(ExchangeGroupSettingPDto groupInfo, ExchangeRecipientListPDto toUsers);

        ExchangeRecipientListPDto GetDynamicListsSendOnBehalfUsers(ExchangeGroupSettingPDto groupInfo);

        StatusPDto AddDynamicListSendOnBehalfUsers(ExchangeGroupSettingPDto groupInfo, ExchangeRecipientListPDto toUsers);

        StatusPDto RemoveDynamicListSendOnBehalfUsers(ExchangeGroupSettingPDto groupInfo, ExchangeRecipientListPDto toUsers);

        StatusPDto RemoveDynamicListAcceptedSenders(ExchangeGroupSettingPDto groupInfo, ExchangeRecipientListPDto toUsers);

        /// <summary>
        /// Send-as for dynamic groups follows the static pattern: a permission-user list is read,
        /// recipient lists are written.
        /// </summary>
        ExchangePermissionUserListPDto GetDynamicListSendAsPermission(ExchangeGroupSettingPDto groupInfo);

        StatusPDto AddDynamicListSendAsPermission(ExchangeGroupSettingPDto groupInfo, ExchangeRecipientListPDto permissionUsers);

        StatusPDto RemoveDynamicListSendAsPermission(ExchangeGroupSettingPDto groupInfo, ExchangeRecipientListPDto permissionUsers);

        /// <summary>
        /// The rule to drop is named by a separate string next to the update DTO.
        /// </summary>
        StatusPDto RemoveDynamicListRule(ExchangeDynamicGroupUpdateSettingsPDto groupInfo, string ruleName);

        StatusPDto RemoveDynamicList(ExchangeDynamicGroupSettingPDto groupInfo);
        #endregion

        /// <summary>
        /// The inactivity threshold is a plain int count of days.
        /// </summary>
        InactiveUserListPDto GetInActiveMailboxes(ExchangeOrganizationPDto orgOU, int inactiveDays);

        /// <summary>
        /// The second member returning void. The organization name is a separate string beside the
        /// settings DTO.
        /// </summary>
        void UpdateOrganizationAddressLists(ExchangeSettingsPDto exgSettings, string orgName);

        StatusPDto UpdateMailboxOWAPolicy(MailboxOWAPolicySettingsPDto owaSettingsPDto);

        MailboxOWAPolicySettingsPDto GetUserOWASettings(ExchangeMailboxSettingsPDto mbxSettingsPDto);

        /// <summary>
        /// GetAllOWAMailboxPolicies and GetOWAMailboxPolicies have identical signatures and return
        /// types.
        /// </summary>
        OWAMailboxPolicyListPDto GetAllOWAMailboxPolicies(ExchangeSettingsPDto exchangeSettingsPDto);

        OWAMailboxPolicyListPDto GetOWAMailboxPolicies(ExchangeSettingsPDto exchangeSettingsPDto);

        ExchangeBulkUpdateUserListPDto UpdateBulkUserOWAPolicySettings(ExchangeBulkUpdateUserListPDto mailboxInfo);

        /// <summary>
        /// Reads one policy through ExchangePolicySettingPDto, the same key type the ActiveSync
        /// policy members use.
        /// </summary>
        OWAMailboxPolicyPDto GetOWAPolicySetting(ExchangePolicySettingPDto policyDto);

        ExchangeBulkUpdateUserListPDto UpdateBulkUserASyncPolicySettings(ExchangeBulkUpdateUserListPDto mailboxInfo);

        #region Management Policies
        /// <summary>
        /// Creation and read both return an ExchangeMailflowPDto, while delete and enable/disable
        /// answer with StatusPDto.
        /// </summary>
        ExchangeMailflowPDto CreateMailflowRule(ExchangeMailflowPDto mailflowRules);

        ExchangeMailflowPDto GetMailflowRule(ExchangeMailflowPDto mailflowRule);

        StatusPDto DeleteMailflowRule(ExchangeMailflowPDto mailflowRule);

        StatusPDto EnableDisableMailFlowRule(ExchangeMailflowPDto mailflowRule);
        #endregion

        #region Disabled Mailbox

        /// <summary>
        /// Returns a details DTO for the disabled mailbox, while the sync variant below answers
        /// only with a StatusPDto.
        /// </summary>
        ExchangeMailboxDetailsPDto CheckDisabledMbxExists(ExchangeMailboxSettingsPDto mailboxInfo);

        StatusPDto CheckDisabledMailboxExistsForSync(ExchangeMailboxSettingsPDto mailboxPDto);

        #endregion

    }
}
