/*
 * Passes the provisioning layer's Exchange operations to a client for a remote agent service named
 * "ExchangeServerService". ConnectTo must run first. It is the only code that gives the client
 * field a value, and every forwarding method dereferences that field, so calling one earlier
 * throws a NullReferenceException. Each forwarding method hands its arguments to the client
 * operation of the same name and returns the reply unchanged. Nothing here validates, maps,
 * retries or catches, so any exception the client raises reaches the caller directly. A group of
 * methods answers null, or nothing, without touching the client, and Dispose gives the client to
 * AgentConnection.Release.
 */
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
    /// Implements IExchangeServerEndpoint for Windows-hosted Exchange through the agent's
    /// IExchangeServerService. The operations that contract lacks return null, or do nothing for
    /// void methods, so callers must treat a null result as "no answer".
    /// </summary>
    public class WinExchangeServerEndpoint : IExchangeServerEndpoint,IDisposable
    {
        /// <summary>
        /// Call exchange service
        /// </summary>
        private ExchangeServerServiceClient client = null;
        private HCLogging log = null;

        /// <summary>
        /// The constructor leaves client null. Only the methods that return null without using the
        /// client can run before ConnectTo has been called.
        /// </summary>
        public WinExchangeServerEndpoint()
        {
            
        }

        /// <summary>
        /// Opens the client to the agent at the address in serviceDetail, replacing a faulted or
        /// closed one.
        /// </summary>
        public void ConnectTo(ServiceDetailDto serviceDetail)
        {
            // When AgentConnection.NeedsNew keeps the current client, serviceDetail is not read at
            // all. Calling ConnectTo again with a different agent address therefore does not
            // redirect a client that is still in use. On the first call the field is still null,
            // and that null is what NeedsNew receives. A new client gets its binding from
            // AgentConnection.Binding(). Its address comes from serviceDetail together with the
            // fixed service name "ExchangeServerService", which is the only part of the address
            // this class supplies.
            if (AgentConnection.NeedsNew(client))
                client = new ExchangeServerServiceClient(AgentConnection.Binding(), AgentConnection.Address(serviceDetail, "ExchangeServerService"));
        }

        public DomainControllerListPDto GetDomainControllers(ExchangeSettingsPDto exchangeSettingsPDto)
        {
            // The domain controller list is returned exactly as the client gives it. A null or
            // empty list is therefore the agent's answer, not something this method produced.
            return client.GetDomainControllers(exchangeSettingsPDto);
        }

        public ExchangeServerListPDto GetExchangeServers(ExchangeSettingsPDto exchangeSettingsPDto)
        {
            // This query and the three that follow take the same ExchangeSettingsPDto and return
            // ExchangeServerListPDto. Any difference between their results comes from the agent,
            // because each method here only calls a differently named client operation with the
            // same argument.
            return client.GetExchangeServers(exchangeSettingsPDto);
        }

        public ExchangeServerListPDto GetClientAccessServers(ExchangeSettingsPDto exchangeSettingsPDto)
        {
            return client.GetClientAccessServers(exchangeSettingsPDto);
        }

        public ExchangeServerListPDto GetMailboxServers(ExchangeSettingsPDto exchangeSettingsPDto)
        {
            return client.GetMailboxServers(exchangeSettingsPDto);
        }

        public ExchangeServerListPDto GetPublicFolderServers(ExchangeSettingsPDto exchangeSettingsPDto)
        {
            return client.GetPublicFolderServers(exchangeSettingsPDto);
        }

        public StatusPDto CreateVirtualOrganization(ExchangeOrganizationPDto orgInfo)
        {
            // Creating or deleting an organization is a single remote call. This class never
            // inspects the StatusPDto that comes back, so whatever state it reports reaches the
            // caller unchanged and is never turned into an exception.
            return client.CreateVirtualOrganization(orgInfo);
        }

        public StatusPDto DeleteVirtualOrganization(ExchangeOrganizationPDto orgInfo)
        {
            return client.DeleteVirtualOrganization(orgInfo);
        }

        public StatusPDto CheckVirtualOrganizationExists(ExchangeOrganizationPDto orgInfo)
        {
            // Existence is reported inside a StatusPDto rather than as a bool, so the caller has
            // to read the outcome from the returned object.
            return client.CheckVirtualOrganizationExists(orgInfo);
        }

        public StatusPDto CheckMailDomainExists(ExchangeMailDomainPDto domainInfo)
        {
            // The mail-domain calls from here down to ImportOrganizationMailDomain each take one
            // ExchangeMailDomainPDto and impose no order among themselves. For example, nothing
            // here stops DeleteOrganizationMailDomain from running before
            // DeleteMailDomainRecipients, so any required sequence is the caller's to keep.
            return client.CheckMailDomainExists(domainInfo);
        }

        public StatusPDto AddOrganizationMailDomain(ExchangeMailDomainPDto domainInfo)
        {
            return client.AddOrganizationMailDomain(domainInfo);
        }

        public StatusPDto DeleteOrganizationMailDomain(ExchangeMailDomainPDto domainInfo)
        {
            return client.DeleteOrganizationMailDomain(domainInfo);
        }

        public StatusPDto DeleteMailDomainRecipients(ExchangeMailDomainPDto domainInfo)
        {
            return client.DeleteMailDomainRecipients(domainInfo);
        }

        public StatusPDto UpdateMailDomainType(ExchangeMailDomainPDto domainInfo)
        {
            return client.UpdateMailDomainType(domainInfo);
        }

        public StatusPDto ImportOrganizationMailDomain(ExchangeMailDomainPDto domainInfo)
        {
            return client.ImportOrganizationMailDomain(domainInfo);
        }

        public StatusPDto UpdateUserActiveSyncSettings(MailboxActiveSyncSettingsPDto asSettingsPDto)
        {
            // ActiveSync settings are written from a MailboxActiveSyncSettingsPDto. The getter
            // below reads them back as a list DTO, keyed by an ExchangeMailboxSettingsPDto. A read
            // and a write for the same user therefore use different input types.
            return client.UpdateUserActiveSyncSettings(asSettingsPDto);
        }

        public MailboxActiveSyncSettingsListPDto GetUserActiveSyncSettings(ExchangeMailboxSettingsPDto mbxSettingsPDto)
        {
            return client.GetUserActiveSyncSettings(mbxSettingsPDto);
        }

        public ExchangeDatabaseListPDto GetMailboxDatabases(ExchangeSettingsPDto exchangeSettingsPDto)
        {
            // Mailbox databases are listed from the same ExchangeSettingsPDto used for server
            // discovery, and the list is returned as the client gives it.
            return client.GetMailboxDatabases(exchangeSettingsPDto);
        }

        public StatusPDto CheckConnectivity(ExchangeSettingsPDto exchangeSettingsPDto)
        {
            // CheckConnectivity is an ordinary remote call, so it also needs ConnectTo first. If
            // the client throws, the exception propagates instead of becoming a StatusPDto,
            // because nothing here catches it.
            return client.CheckConnectivity(exchangeSettingsPDto);
        }

        public MailboxStatusPDto CreateUser(ExchangeMailboxSettingsPDto mailboxInfo)
        {
            // Mailbox creation returns a MailboxStatusPDto, a different type from the StatusPDto
            // that DeleteUser and most other writes return. Callers cannot handle every write
            // result through one type.
            return client.CreateUser(mailboxInfo);
        }

        public StatusPDto DeleteUser(ExchangeMailboxSettingsPDto mailboxInfo)
        {
            return client.DeleteUser(mailboxInfo);
        }

        public ExchGeneralPropertiesPDto GetUserGeneralSettings(ExchangeMailboxSettingsPDto mailboxInfo)
        {
            // General and advanced properties are read and written in pairs. Each update passes
            // the mailbox DTO and a full properties DTO as two separate arguments, both unchanged,
            // so the agent decides which fields are applied.
            return client.GetUserGeneralSettings(mailboxInfo);
        }

        public StatusPDto UpdateUserGeneralSettings(ExchangeMailboxSettingsPDto mailboxInfo, ExchGeneralPropertiesPDto oProperties)
        {
            return client.UpdateUserGeneralSettings(mailboxInfo, oProperties);
        }

        public ExchAdvancePropertiesPDto GetUserAdvSettings(ExchangeMailboxSettingsPDto mailboxInfo)
        {
            return client.GetUserAdvSettings(mailboxInfo);
        }

        public StatusPDto UpdateUserAdvSettings(ExchangeMailboxSettingsPDto mailboxInfo, ExchAdvancePropertiesPDto oProperties)
        {
            return client.UpdateUserAdvSettings(mailboxInfo, oProperties);
        }

        public StatusPDto UpdateUserRetentionPolicySettings(ExchangeMailboxSettingsPDto mailboxInfo, ExchAdvancePropertiesPDto oProperties)
        {
            // Retention-policy updates reuse ExchAdvancePropertiesPDto, the same type
            // UpdateUserAdvSettings takes. The only difference is which client operation receives
            // it.
            return client.UpdateUserRetentionPolicySettings(mailboxInfo, oProperties);
        }

        public StatusPDto CreateArchiveMailbox(ExchangeMailboxSettingsPDto mailboxInfo)
        {
            // CreateArchiveMailbox takes only the mailbox. UpdateArchiveMailbox below adds an
            // isEnabled flag that is passed straight through without any default or check.
            return client.CreateArchiveMailbox(mailboxInfo);
        }

        public StatusPDto UpdateArchiveMailbox(ExchangeMailboxSettingsPDto mailboxInfo, bool isEnabled)
        {
            return client.UpdateArchiveMailbox(mailboxInfo, isEnabled);
        }

        public ExchangeArchiveMailboxListPDto GetArchiveMailboxSetting(ExchangeMailboxSettingsPDto mailboxInfo)
        {
            return client.GetArchiveMailboxSetting(mailboxInfo);
        }

        public StatusPDto UpdateArchiveMailboxQuota(ExchangeArchiveMailboxPDto mailboxInfo)
        {
            // Archive quota changes use their own ExchangeArchiveMailboxPDto instead of the
            // mailbox settings DTO, so the quota values and the mailbox identity travel together
            // in that one object.
            return client.UpdateArchiveMailboxQuota(mailboxInfo);
        }

        public ExchangeMailboxDetailsPDto DisableMailbox(ExchangeMailboxSettingsPDto mailboxInfo)
        {
            // DisableMailbox returns an ExchangeMailboxDetailsPDto, but EnableMailbox below
            // returns a StatusPDto. A disable followed by a re-enable therefore yields two
            // different result types.
            return client.DisableMailbox(mailboxInfo);
        }

        public StatusPDto EnableMailbox(ExchangeMailboxSettingsPDto mailboxInfo)
        {
            return client.EnableMailbox(mailboxInfo);
        }

        public EmailAddressListPDto GetUserEmailAddresses(ExchangeMailboxSettingsPDto mailboxInfo)
        {
            // User addresses follow a pattern that lists, dynamic lists, contacts and public
            // folders repeat further down. A getter returns EmailAddressListPDto, and the add,
            // delete and set-primary calls take only the owner's settings DTO, so the address
            // being changed has to travel inside that DTO.
            return client.GetUserEmailAddresses(mailboxInfo);
        }

        public StatusPDto AddUserEmailAddress(ExchangeMailboxSettingsPDto mailboxInfo)
        {
            return client.AddUserEmailAddress(mailboxInfo);
        }

        public StatusPDto DeleteUserEmailAddress(ExchangeMailboxSettingsPDto mailboxInfo)
        {
            return client.DeleteUserEmailAddress(mailboxInfo);
        }

        public StatusPDto SetPrimaryEmailAddress(ExchangeMailboxSettingsPDto mailboxInfo)
        {
            return client.SetPrimaryEmailAddress(mailboxInfo);
        }

        public StatusPDto ChangeUserPassword(ExchangeMailboxPasswordPDto userMailboxPasswordPDto)
        {
            // Password changes use their own ExchangeMailboxPasswordPDto.
            // UpdateUserPasswordResetSetting below takes its input from the ordinary mailbox
            // settings DTO instead.
            return client.ChangeUserPassword(userMailboxPasswordPDto);
        }

        public StatusPDto UpdateUserPasswordResetSetting(ExchangeMailboxSettingsPDto mailboxInfo)
        {
            return client.UpdateUserPasswordResetSetting(mailboxInfo);
        }

        public ExchangeRecipientListPDto GetUserSendOnBehalfUsers(ExchangeMailboxSettingsPDto mailboxInfo)
        {
            // A user's send-on-behalf, accepted-sender and rejected-sender lists all use
            // ExchangeRecipientListPDto for reading and for the add and remove arguments. A list
            // returned by a getter is therefore already of the type those calls accept.
            return client.GetUserSendOnBehalfUsers(mailboxInfo);
        }

        public StatusPDto AddUserSendOnBehalfUsers(ExchangeMailboxSettingsPDto mailboxInfo, ExchangeRecipientListPDto toUsers)
        {
            return client.AddUserSendOnBehalfUsers(mailboxInfo, toUsers);
        }

        public StatusPDto RemoveUserSendOnBehalfUsers(ExchangeMailboxSettingsPDto mailboxInfo, ExchangeRecipientListPDto toUsers)
        {
            return client.RemoveUserSendOnBehalfUsers(mailboxInfo, toUsers);
        }

        public ExchangeMailboxStatsPDto GetUserStatistics(ExchangeMailboxSettingsPDto mailboxInfo)
        {
            // Statistics and the lists a user belongs to are single reads that return the client's
            // DTO unchanged.
            return client.GetUserStatistics(mailboxInfo);
        }

        public  ExchangeRecipientListPDto GetAllListsOfUser(ExchangeMailboxSettingsPDto mailboxInfo)
        {
            return client.GetAllListsOfUser(mailboxInfo);
        }

        /// <summary>
        /// The mailboxes of the organization on the Exchange server, for a sync loop.
        /// </summary>
        public ExchangeSyncMailboxesListPDto GetMalboxesForSync(ExchangeOrganizationPDto orgDrtails)
        {
            // The whole organization goes in as one ExchangeOrganizationPDto and the mailbox list
            // comes back in one reply. This method adds no paging or batching of its own.
            return client.GetMalboxesForSync(orgDrtails);
        }

        public StatusPDto SetMailboxAutoReplyConfiguration(ExchangeMailboxOutOfOfficePDto mailboxInfo)
        {
            // This method and the two after it never touch the client. They return null even
            // before ConnectTo, never raise a client exception, and do not read the DTO passed in.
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
            return client.GetUserAcceptedSenders(mailboxInfo);
        }

        public StatusPDto AddUserAcceptedSenders(ExchangeMailboxSettingsPDto mailboxInfo, ExchangeRecipientListPDto toUsers)
        {
            // Adding or removing accepted senders takes the recipients as a second argument next
            // to the mailbox DTO. The add and remove calls for rejected senders below do the same.
            return client.AddUserAcceptedSenders(mailboxInfo, toUsers);
        }

        public StatusPDto RemoveUserAcceptedSenders(ExchangeMailboxSettingsPDto mailboxInfo, ExchangeRecipientListPDto toUsers)
        {
            return client.RemoveUserAcceptedSenders(mailboxInfo, toUsers);
        }

        public ExchangeRecipientListPDto GetUserRejectedSenders(ExchangeMailboxSettingsPDto mailboxInfo)
        {
            return client.GetUserRejectedSenders(mailboxInfo);
        }

        public StatusPDto AddUserRejectedSenders(ExchangeMailboxSettingsPDto mailboxInfo, ExchangeRecipientListPDto toUsers)
        {
            return client.AddUserRejectedSenders(mailboxInfo, toUsers);
        }

        public StatusPDto RemoveUserRejectedSenders(ExchangeMailboxSettingsPDto mailboxInfo, ExchangeRecipientListPDto toUsers)
        {
            return client.RemoveUserRejectedSenders(mailboxInfo, toUsers);
        }

        public ExchangePermissionUserListPDto GetUserFullAccessPermission(ExchangeMailboxSettingsPDto mailboxInfo)
        {
            // Full-access permission is read as an ExchangePermissionUserListPDto and added from
            // one, but RemoveUserFullAccessPermission below takes an ExchangeRecipientListPDto. A
            // list returned by the getter cannot be passed to the remove call as it is.
            return client.GetUserFullAccessPermission(mailboxInfo);
        }

        public StatusPDto AddUserFullAccessPermission(ExchangeMailboxSettingsPDto mailboxInfo, ExchangePermissionUserListPDto permissionUsers)
        {
            return client.AddUserFullAccessPermission(mailboxInfo, permissionUsers);
        }

        public StatusPDto RemoveUserFullAccessPermission(ExchangeMailboxSettingsPDto mailboxInfo, ExchangeRecipientListPDto permissionUsers)
        {
            return client.RemoveUserFullAccessPermission(mailboxInfo, permissionUsers);
        }

        public StatusPDto AddUserSendAsPermission(ExchangeMailboxSettingsPDto mailboxInfo, ExchangeRecipientListPDto permissionUsers)
        {
            // Send-as uses a different split. Add and remove take ExchangeRecipientListPDto, while
            // GetUserSendAsPermission returns ExchangePermissionUserListPDto.
            return client.AddUserSendAsPermission(mailboxInfo, permissionUsers);
        }

        public StatusPDto RemoveUserSendAsPermission(ExchangeMailboxSettingsPDto mailboxInfo, ExchangeRecipientListPDto permissionUsers)
        {
            return client.RemoveUserSendAsPermission(mailboxInfo, permissionUsers);
        }

        public ExchangePermissionUserListPDto GetUserSendAsPermission(ExchangeMailboxSettingsPDto mailboxInfo)
        {
            return client.GetUserSendAsPermission(mailboxInfo);
        }

        public ExchangeMailboxForwardingPDto GetUserForwardingAddress(ExchangeMailboxSettingsPDto mailboxInfo)
        {
            // Forwarding is read using the mailbox DTO but written from an
            // ExchangeMailboxForwardingPDto alone. The update therefore has to carry the mailbox
            // identity inside the forwarding DTO.
            return client.GetUserForwardingAddress(mailboxInfo);
        }

        public StatusPDto UpdateUserForwardingAddress(ExchangeMailboxForwardingPDto forwardingInfo)
        {
            return client.UpdateUserForwardingAddress(forwardingInfo);
        }

        public StatusPDto CreateList(ExchangeGroupSettingPDto groupInfo)
        {
            // Distribution-list calls take one ExchangeGroupSettingPDto. AddMemberToList and
            // RemoveMemberFromList have no second argument, so the member being changed is carried
            // inside that DTO.
            return client.CreateList(groupInfo);
        }

        public StatusPDto RemoveList(ExchangeGroupSettingPDto groupInfo)
        {
            return client.RemoveList(groupInfo);
        }

        public StatusPDto AddMemberToList(ExchangeGroupSettingPDto groupInfo)
        {
            return client.AddMemberToList(groupInfo);
        }

        public StatusPDto AddMemberToListBulk(ExchangeGroupSettingPDto groupInfo, MemberListPDto memberListPDto) 
        {
            // The two bulk member calls return null without using the client or the
            // MemberListPDto. For membership changes, only AddMemberToList and
            // RemoveMemberFromList reach the agent.
            return null;
        }

        public StatusPDto RemoveMemberFromListBulk(ExchangeGroupSettingPDto groupInfo, MemberListPDto memberListPDto)
        {
            return null;
        }

        public LitigationHoldSettingsPDto GetMailboxLitigationHoldSettings(ExchangeMailboxSettingsPDto mailboxInfo) 
        {
            // Litigation hold is read as LitigationHoldSettingsPDto and written with the same
            // type, so a value returned here can be changed and passed to the update below.
            return client.GetMailboxLitigationHoldSettings(mailboxInfo);
        }
        public StatusPDto UpdateMailboxLitigationHoldSettings(ExchangeMailboxSettingsPDto mailboxInfo, LitigationHoldSettingsPDto settings)
        {
            return client.UpdateMailboxLitigationHoldSettings(mailboxInfo, settings);
        }

        public StatusPDto RemoveMemberFromList(ExchangeGroupSettingPDto groupInfo)
        {
            return client.RemoveMemberFromList(groupInfo);
        }

        public MemberListPDto GetListMembers(ExchangeGroupSettingPDto groupInfo)
        {
            // GetListMembers returns MemberListPDto, the same type GetListAdministrators returns,
            // even though adding administrators takes an ExchangeRecipientListPDto.
            return client.GetListMembers(groupInfo);
        }

        public StatusPDto UpdateListSettings(ExchangeGroupSettingPDto groupInfo, ExchAdvancePropertiesPDto oProperties)
        {
            // List settings reuse ExchAdvancePropertiesPDto, the properties type used for
            // mailboxes, contacts and public folders. The update sends the whole object and leaves
            // field selection to the agent.
            return client.UpdateListSettings(groupInfo, oProperties);
        }

        public ExchAdvancePropertiesPDto GetListSettings(ExchangeGroupSettingPDto groupInfo)
        {
            return client.GetListSettings(groupInfo);
        }

        public StatusPDto IsUserMemberOfGroup(ExchangeMailboxSettingsPDto mailboxInfo)
        {
            // IsUserMemberOfGroup and UpdateListAdministrator answer null without a remote call.
            // Among the administrator operations, only the add, get and remove calls below reach
            // the agent.
            return null;
        }

        public StatusPDto UpdateListAdministrator(ExchangeGroupSettingPDto groupInfo)
        {
            return null;
        }

        public StatusPDto AddListAdministrators(ExchangeGroupSettingPDto groupInfo, ExchangeRecipientListPDto toUsers)
        {
            return client.AddListAdministrators(groupInfo, toUsers);
        }

        public MemberListPDto GetListAdministrators(ExchangeGroupSettingPDto groupInfo)
        {
            return client.GetListAdministrators(groupInfo);
        }

        public StatusPDto RemoveListAdministrators(ExchangeGroupSettingPDto groupInfo, ExchangeRecipientListPDto toUsers)
        {
            return client.RemoveListAdministrators(groupInfo, toUsers);
        }

        public ExchangeDistributionGroupListPDto GetAllLists(ExchangeGroupSettingPDto groupInfo)
        {
            // Static and dynamic lists come from separate client operations that take the same
            // ExchangeGroupSettingPDto and return the same list type. A caller who wants both has
            // to make two calls and merge the results itself.
            return client.GetAllLists(groupInfo);
        }

        public ExchangeDistributionGroupListPDto GetAllDynamicLists(ExchangeGroupSettingPDto groupInfo)
        {
            return client.GetAllDynamicLists(groupInfo);
        }


        public EmailAddressListPDto GetListEmailAddresses(ExchangeGroupSettingPDto groupInfo)
        {
            return client.GetListEmailAddresses(groupInfo);
        }

        public StatusPDto AddListEmailAddress(ExchangeGroupSettingPDto groupInfo)
        {
            return client.AddListEmailAddress(groupInfo);
        }

        public StatusPDto DeleteListEmailAddress(ExchangeGroupSettingPDto groupInfo)
        {
            return client.DeleteListEmailAddress(groupInfo);
        }

        public StatusPDto SetListPrimaryEmailAddress(ExchangeGroupSettingPDto groupInfo)
        {
            return client.SetListPrimaryEmailAddress(groupInfo);
        }

        public ExchangeRecipientListPDto GetListAcceptedSenders(ExchangeGroupSettingPDto groupInfo)
        {
            // The list sender, send-on-behalf and send-as calls mirror the user ones, with
            // ExchangeGroupSettingPDto in place of the mailbox DTO. Send-as is again read as
            // ExchangePermissionUserListPDto but changed with ExchangeRecipientListPDto.
            return client.GetListAcceptedSenders(groupInfo);
        }

        public StatusPDto AddListAcceptedSenders(ExchangeGroupSettingPDto groupInfo, ExchangeRecipientListPDto toUsers)
        {
            return client.AddListAcceptedSenders(groupInfo, toUsers);
        }

        public StatusPDto RemoveListAcceptedSenders(ExchangeGroupSettingPDto groupInfo, ExchangeRecipientListPDto toUsers)
        {
            return client.RemoveListAcceptedSenders(groupInfo, toUsers);
        }

        public ExchangeRecipientListPDto GetListRejectedSenders(ExchangeGroupSettingPDto groupInfo)
        {
            return client.GetListRejectedSenders(groupInfo);
        }

        public StatusPDto AddListRejectedSenders(ExchangeGroupSettingPDto groupInfo, ExchangeRecipientListPDto toUsers)
        {
            return client.AddListRejectedSenders(groupInfo, toUsers);
        }

        public StatusPDto RemoveListRejectedSenders(ExchangeGroupSettingPDto groupInfo, ExchangeRecipientListPDto toUsers)
        {
            return client.RemoveListRejectedSenders(groupInfo, toUsers);
        }

        public ExchangeRecipientListPDto GetListsSendOnBehalfUsers(ExchangeGroupSettingPDto groupInfo)
        {
            return client.GetListsSendOnBehalfUsers(groupInfo);
        }

        public StatusPDto AddListSendOnBehalfUsers(ExchangeGroupSettingPDto groupInfo, ExchangeRecipientListPDto toUsers)
        {
            return client.AddListSendOnBehalfUsers(groupInfo, toUsers);
        }

        public StatusPDto RemoveListSendOnBehalfUsers(ExchangeGroupSettingPDto groupInfo, ExchangeRecipientListPDto toUsers)
        {
            return client.RemoveListSendOnBehalfUsers(groupInfo, toUsers);
        }

        public StatusPDto AddListSendAsPermission(ExchangeGroupSettingPDto groupInfo, ExchangeRecipientListPDto permissionUsers)
        {
            return client.AddListSendAsPermission(groupInfo, permissionUsers);
        }

        public StatusPDto RemoveListSendAsPermission(ExchangeGroupSettingPDto groupInfo, ExchangeRecipientListPDto permissionUsers)
        {
            return client.RemoveListSendAsPermission(groupInfo, permissionUsers);
        }

        public ExchangePermissionUserListPDto GetListSendAsPermission(ExchangeGroupSettingPDto groupInfo)
        {
            return client.GetListSendAsPermission(groupInfo);
        }

        

        public ExchGeneralPropertiesPDto CreateContact(ExchangeContactSettingPDto contactInfo)
        {
            // Contact creation returns ExchGeneralPropertiesPDto, the type
            // GetContactGeneralSettings reads, rather than a status. Every other contact write
            // returns StatusPDto.
            return client.CreateContact(contactInfo);
        }

        public StatusPDto DeleteContact(ExchangeContactSettingPDto contactInfo)
        {
            return client.DeleteContact(contactInfo);
        }

        public StatusPDto DisableContact(ExchangeContactSettingPDto contactInfo)
        {
            // Disable and enable each take only the contact DTO, so the resulting state depends
            // only on which of the two methods is called.
            return client.DisableContact(contactInfo);
        }

        public StatusPDto EnableContact(ExchangeContactSettingPDto contactInfo)
        {
            return client.EnableContact(contactInfo);
        }

        public StatusPDto UpdateContactAdvancedSettings(ExchangeContactSettingPDto contactInfo, ExchAdvancePropertiesPDto oProperties)
        {
            return client.UpdateContactAdvancedSettings(contactInfo, oProperties);
        }

        public ExchAdvancePropertiesPDto GetContactAdvancedSettings(ExchangeContactSettingPDto contactInfo)
        {
            return client.GetContactAdvancedSettings(contactInfo);
        }

        public StatusPDto UpdateContactGeneralSettings(ExchangeContactSettingPDto contactInfo, ExchGeneralPropertiesPDto oProperties)
        {
            return client.UpdateContactGeneralSettings(contactInfo, oProperties);
        }

        public ExchGeneralPropertiesPDto GetContactGeneralSettings(ExchangeContactSettingPDto contactInfo)
        {
            return client.GetContactGeneralSettings(contactInfo);
        }

        public StatusPDto AddContactAcceptedSenders(ExchangeContactSettingPDto contactInfo, ExchangeRecipientListPDto senders)
        {
            // The senders to add or remove arrive as a separate ExchangeRecipientListPDto and are
            // forwarded unchanged together with the contact DTO.
            return client.AddContactAcceptedSenders(contactInfo, senders);
        }

        public StatusPDto RemoveContactAcceptedSenders(ExchangeContactSettingPDto contactInfo, ExchangeRecipientListPDto senders)
        {
            return client.RemoveContactAcceptedSenders(contactInfo, senders);
        }

        public ExchangeRecipientListPDto GetMailContactAcceptedSenders(ExchangeContactSettingPDto contactInfo)
        {
            return client.GetMailContactAcceptedSenders(contactInfo);
        }

        public StatusPDto AddContactRejectedSenders(ExchangeContactSettingPDto contactInfo, ExchangeRecipientListPDto senders)
        {
            return client.AddContactRejectedSenders(contactInfo, senders);
        }

        public StatusPDto RemoveContactRejectedSenders(ExchangeContactSettingPDto contactInfo, ExchangeRecipientListPDto senders)
        {
            return client.RemoveContactRejectedSenders(contactInfo, senders);
        }

        public ExchangeRecipientListPDto GetMailContactRejectedSenders(ExchangeContactSettingPDto contactInfo)
        {
            return client.GetMailContactRejectedSenders(contactInfo);
        }

        public ExchangeContactsListPDto GetContacts(ExchangeContactSettingPDto contactInfo)
        {
            return client.GetContacts(contactInfo);
        }

        public StatusPDto CheckContactExist(ExchangeContactSettingPDto contactInfo)
        {
            // CheckContactExist returns null without a remote call. A caller has to learn whether
            // a contact exists through GetContacts or another forwarding call.
            return null;
        }

        public ExchangeBulkMailContactListPDto GetBulkMailContactFeasibility(ExchangeSettingsPDto exchangeSettingsPDto, ExchangeBulkMailContactListPDto bulkUsers)
        {
            // The bulk contact check sends both the settings and the candidate list, and the reply
            // has the same list type as the input.
            return client.GetBulkMailContactFeasibility(exchangeSettingsPDto, bulkUsers);
        }

        public ExchangeBulkDistributionGroupListPDto GetBulkDistributionListFeasibility(ExchangeSettingsPDto exchangeSettingsPDto, ExchangeBulkDistributionGroupListPDto bulkLists)
        {
            // This distribution-list feasibility check returns null with no remote call.
            // GetBulkDistributionListCreationFeasibility near the end takes the same argument
            // types and does reach the agent.
            return null;
        }

        public EmailAddressListPDto GetContactEmailAddresses(ExchangeContactSettingPDto contactInfo)
        {
            return client.GetContactEmailAddresses(contactInfo);
        }

        public StatusPDto AddContactEmailAddress(ExchangeContactSettingPDto contactInfo)
        {
            return client.AddContactEmailAddress(contactInfo);
        }

        public StatusPDto RemoveContactEmailAddress(ExchangeContactSettingPDto contactInfo)
        {
            return client.RemoveContactEmailAddress(contactInfo);
        }

        public StatusPDto SetContactPrimaryEmailAddress(ExchangeContactSettingPDto contactInfo)
        {
            return client.SetContactPrimaryEmailAddress(contactInfo);
        }

        public MailboxStatusPDto SetupOrganizationJournalRule(JournalRulePDto journalRulePDto)
        {
            // Journal rule setup returns MailboxStatusPDto, like CreateUser, while the update and
            // remove calls return StatusPDto. The getter takes a JournalRulePDto and returns that
            // same type.
            return client.SetupOrganizationJournalRule(journalRulePDto);
        }

        public StatusPDto RemoveOrganizationJournalRule(JournalRulePDto journalRulePDto)
        {
            return client.RemoveOrganizationJournalRule(journalRulePDto);
        }

        public StatusPDto UpdateOrganizationJournalRule(JournalRulePDto journalRulePDto)
        {
            return client.UpdateOrganizationJournalRule(journalRulePDto);
        }

        public JournalRulePDto GetOrganizationJournalRule(JournalRulePDto journalRulePDto)
        {
            return client.GetOrganizationJournalRule(journalRulePDto);
        }

        public StatusPDto AddOrganizationDisclaimer(ExchangeMailDisclaimerPDto mailDisclaimerPDto)
        {
            // Disclaimers are added, updated and toggled with ExchangeMailDisclaimerPDto, but
            // removed and read with an OrganizationPDto. Removal names only the organization, and
            // the getter returns a list for it.
            return client.AddOrganizationDisclaimer(mailDisclaimerPDto);
        }

        public StatusPDto RemoveOrganizationDisclaimer(OrganizationPDto orgPdto)
        {
            return client.RemoveOrganizationDisclaimer(orgPdto);
        }

        public StatusPDto UpdateOrganizationDisclaimer(ExchangeMailDisclaimerPDto mailDisclaimerPDto)
        {
            return client.UpdateOrganizationDisclaimer(mailDisclaimerPDto);
        }
        public ExchangeMailDisclaimerListPDto GetOrganizationDisclaimer(OrganizationPDto orgPdto)
        {
            return client.GetOrganizationDisclaimer(orgPdto);
        }

        public StatusPDto EnableDisableOrganizationDisclaimer(ExchangeMailDisclaimerPDto mailDisclaimerPDto)
        {
            return client.EnableDisableOrganizationDisclaimer(mailDisclaimerPDto);
        }

        public StatusPDto AddOrganizationBlockedDomainsRule(BlockedDomainsRulePDto blockedDomainsRulePDto)
        {
            // Every blocked-domain rule call uses BlockedDomainsRulePDto, including the getter,
            // which takes and returns that type. EnableDisableOrganizationBlockedDomainsRule has
            // no flag argument and forwards the DTO alone.
            return client.AddOrganizationBlockedDomainsRule(blockedDomainsRulePDto);
        }

        public StatusPDto RemoveOrganizationBlockedDomainsRule(BlockedDomainsRulePDto blockedDomainsRulePDto)
        {
            return client.RemoveOrganizationBlockedDomainsRule(blockedDomainsRulePDto);
        }

        public StatusPDto UpdateOrganizationBlockedDomainsRule(BlockedDomainsRulePDto blockedDomainsRulePDto)
        {
            return client.UpdateOrganizationBlockedDomainsRule(blockedDomainsRulePDto);
        }

        public BlockedDomainsRulePDto GetOrganizationBlockedDomainsRule(BlockedDomainsRulePDto blockedDomainsRulePDto)
        {
            return client.GetOrganizationBlockedDomainsRule(blockedDomainsRulePDto);
        }

        public StatusPDto EnableDisableOrganizationBlockedDomainsRule(BlockedDomainsRulePDto blockedDomainsRulePDto)
        {
            return client.EnableDisableOrganizationBlockedDomainsRule(blockedDomainsRulePDto);
        }

        public StatusPDto CreatePublicFolder(ExchangePFSettingPDto pfInfo)
        {
            // CreatePublicFolder and CreatePublicFolderEx take the same ExchangePFSettingPDto and
            // differ only in the client operation they call. Choosing between them is left to the
            // caller.
            return client.CreatePublicFolder(pfInfo);
        }

        public StatusPDto CreatePublicFolderEx(ExchangePFSettingPDto pfInfo)
        {
            return client.CreatePublicFolderEx(pfInfo);
        }

        public StatusPDto DeletePublicFolder(ExchangePFSettingPDto pfInfo)
        {
            return client.DeletePublicFolder(pfInfo);
        }

        public StatusPDto AddPublicFolderClientPermission(ExchangePFSettingPDto pfInfo)
        {
            // Client permissions are added, removed and updated from the folder DTO alone, and
            // read back as an ExchangePFUsersListPDto.
            return client.AddPublicFolderClientPermission(pfInfo);
        }

        public StatusPDto RemovePublicFolderClientPermission(ExchangePFSettingPDto pfInfo)
        {
            return client.RemovePublicFolderClientPermission(pfInfo);
        }

        public StatusPDto UpdatePublicFolderClientPermission(ExchangePFSettingPDto pfInfo)
        {
            return client.UpdatePublicFolderClientPermission(pfInfo);
        }

        public ExchangePFUsersListPDto GetPublicFolderClientPermission(ExchangePFSettingPDto pfInfo)
        {
            return client.GetPublicFolderClientPermission(pfInfo);
        }

        public StatusPDto MailEnablePublicFolder(ExchangePFSettingPDto pfInfo)
        {
            // Mail-enabling and mail-disabling are separate calls. GetPFEmailAddress returns a
            // single EmailAddressPDto, while GetPublicFolderEmailAddresses below returns the list
            // type.
            return client.MailEnablePublicFolder(pfInfo);
        }

        public StatusPDto MailDisablePublicFolder(ExchangePFSettingPDto pfInfo)
        {
            return client.MailDisablePublicFolder(pfInfo);
        }

        public EmailAddressPDto GetPFEmailAddress(ExchangePFSettingPDto pfInfo)
        {
            return client.GetPFEmailAddress(pfInfo);
        }

        public ExchangePublicFolderPDto GetPFType(ExchangePFSettingPDto pfInfo)
        {
            return client.GetPFType(pfInfo);
        }

        public ExchangePublicFoldersListPDto GetPublicFoldersQuota(ExchangePFSettingPDto pfInfo)
        {
            // The quota read takes one ExchangePFSettingPDto but returns the list type
            // ExchangePublicFoldersListPDto.
            return client.GetPublicFoldersQuota(pfInfo);
        }

        public StatusPDto UpdatePublicFolderSettings(ExchangePFSettingPDto pfInfo, ExchAdvancePropertiesPDto oProperties)
        {
            // Folder settings and folder mail settings are two separate get and update pairs over
            // the same ExchAdvancePropertiesPDto type. Writing one does not go through the other's
            // client operation.
            return client.UpdatePublicFolderSettings(pfInfo, oProperties);
        }

        public ExchAdvancePropertiesPDto GetPublicFolderSettings(ExchangePFSettingPDto pfInfo)
        {
            return client.GetPublicFolderSettings(pfInfo);
        }

        public StatusPDto UpdatePublicFolderMailSettings(ExchangePFSettingPDto pfInfo, ExchAdvancePropertiesPDto oProperties)
        {
            return client.UpdatePublicFolderMailSettings(pfInfo, oProperties);
        }
        public ExchAdvancePropertiesPDto GetPublicFolderMailSettings(ExchangePFSettingPDto pfInfo)
        {
            return client.GetPublicFolderMailSettings(pfInfo);
        }

        public EmailAddressListPDto GetPublicFolderEmailAddresses(ExchangePFSettingPDto pfInfo)
        {
            return client.GetPublicFolderEmailAddresses(pfInfo);
        }

        public StatusPDto AddPublicFolderEmailAddress(ExchangePFSettingPDto pfInfo)
        {
            return client.AddPublicFolderEmailAddress(pfInfo);
        }

        public StatusPDto DeletePublicFolderEmailAddress(ExchangePFSettingPDto pfInfo)
        {
            return client.DeletePublicFolderEmailAddress(pfInfo);
        }

        public StatusPDto SetPublicFolderPrimaryEmailAddress(ExchangePFSettingPDto pfInfo)
        {
            return client.SetPublicFolderPrimaryEmailAddress(pfInfo);
        }

        public ExchangeRecipientListPDto GetPublicFolderAcceptedSenders(ExchangePFSettingPDto pfInfo)
        {
            return client.GetPublicFolderAcceptedSenders(pfInfo);
        }

        public StatusPDto AddPublicFolderAcceptedSenders(ExchangePFSettingPDto pfInfo, ExchangeRecipientListPDto toUsers)
        {
            return client.AddPublicFolderAcceptedSenders(pfInfo, toUsers);
        }

        public StatusPDto RemovePublicFolderAcceptedSenders(ExchangePFSettingPDto pfInfo, ExchangeRecipientListPDto toUsers)
        {
            return client.RemovePublicFolderAcceptedSenders(pfInfo, toUsers);
        }

        public ExchangeRecipientListPDto GetPublicFolderRejectedSenders(ExchangePFSettingPDto pfInfo)
        {
            return client.GetPublicFolderRejectedSenders(pfInfo);
        }

        public StatusPDto AddPublicFolderRejectedSenders(ExchangePFSettingPDto pfInfo, ExchangeRecipientListPDto toUsers)
        {
            return client.AddPublicFolderRejectedSenders(pfInfo, toUsers);
        }

        public StatusPDto RemovePublicFolderRejectedSenders(ExchangePFSettingPDto pfInfo, ExchangeRecipientListPDto toUsers)
        {
            return client.RemovePublicFolderRejectedSenders(pfInfo, toUsers);
        }

        public PfForwardingListPDto GetPublicFolderForwardingAddresses(ExchangePFSettingPDto pfInfo)
        {
            // Folder forwarding is read as a PfForwardingListPDto. It is written from the folder
            // DTO plus an ExchangeMailboxForwardingPDto, the same forwarding type user mailboxes
            // use.
            return client.GetPublicFolderForwardingAddresses(pfInfo);
        }

        public StatusPDto UpdatePublicFolderForwardingAddresses(ExchangePFSettingPDto pfInfo, ExchangeMailboxForwardingPDto forwardingInfo)
        {
            return client.UpdatePublicFolderForwardingAddresses(pfInfo, forwardingInfo);
        }

        public StatusPDto CreatePublicFolderMailbox(ExchangePFSettingPDto pfInfo, bool bIsExcludedFromServingHierarchy)
        {
            // The hierarchy flag is forwarded unchanged. This method neither defaults it nor
            // checks it against the folder settings.
            return client.CreatePublicFolderMailbox(pfInfo, bIsExcludedFromServingHierarchy);
        }

        public StatusPDto DeletePublicFolderMailbox(ExchangePFSettingPDto pfInfo)
        {
            return client.DeletePublicFolderMailbox(pfInfo);
        }

        public ExchAdvancePropertiesPDto GetPFMailboxSettings(ExchangePFSettingPDto pfInfo)
        {
            return client.GetPFMailboxSettings(pfInfo);
        }

        public StatusPDto UpdatePFMailboxSettings(ExchangePFSettingPDto pfInfo, ExchAdvancePropertiesPDto oProperties)
        {
            return client.UpdatePFMailboxSettings(pfInfo, oProperties);
        }

        public ExchangeRecipientListPDto GetPublicFolderMailboxes(ExchangePFSettingPDto pfInfo)
        {
            // GetPublicFolderMailboxes and GetPublicFolderMailboxesEx take the same argument and
            // return the same ExchangeRecipientListPDto type. They differ only in the client
            // operation they call.
            return client.GetPublicFolderMailboxes(pfInfo);
        }

        public ExchangeRecipientListPDto GetPublicFolderMailboxesEx(ExchangePFSettingPDto pfInfo)
        {
            return client.GetPublicFolderMailboxesEx(pfInfo);
        }

        public MailboxStatusPDto CreateResourceMailbox(ExchangeMailboxSettingsPDto mbxSettingsPDto)
        {
            // Resource mailbox creation returns MailboxStatusPDto, like CreateUser. The resource
            // list below is fetched per organization through an ExchangeOrganizationPDto.
            return client.CreateResourceMailbox(mbxSettingsPDto);
        }

        public StatusPDto CheckPublicFolderExists(OrganizationalUnitPDto orgUnitPDto)
        {
            // This check takes an OrganizationalUnitPDto, not the folder DTO the other folder
            // calls use, and reports through StatusPDto.
            return client.CheckPublicFolderExists(orgUnitPDto);
        }

        public ResourceMailboxListPDto GetResourceMailboxList(ExchangeOrganizationPDto exgOrgPDto)
        {
            return client.GetResourceMailboxList(exgOrgPDto);
        }

        public StatusPDto AddDelegatesForResourceMailbox(ExchangeMailboxSettingsPDto exgMbxMailboxSettingsPDto, ExchangeRecipientListPDto toUsers)
        {
            // Delegates and the three booking policy groups below (book-in, request-in and out)
            // each have add, get and remove calls, and delegates also have an update call with the
            // same arguments as add. Writes take the mailbox plus an ExchangeRecipientListPDto.
            // The delegate getter returns ResourceDelegateListPDto and the policy getters return
            // PolicyUserListPDto.
            return client.AddDelegatesForResourceMailbox(exgMbxMailboxSettingsPDto, toUsers);
        }

        public StatusPDto UpdateDelegatesForResourceMailbox(ExchangeMailboxSettingsPDto exgMbxMailboxSettingsPDto, ExchangeRecipientListPDto toUsers)
        {
            return client.UpdateDelegatesForResourceMailbox(exgMbxMailboxSettingsPDto, toUsers);
        }

        public ResourceDelegateListPDto GetDelegatesForResourceMailbox(ExchangeMailboxSettingsPDto exgMbxMailboxSettingsPDto)
        {
            return client.GetDelegatesForResourceMailbox(exgMbxMailboxSettingsPDto);
        }

        public StatusPDto RemoveDelegatesForResourceMailbox(ExchangeMailboxSettingsPDto exgMbxMailboxSettingsPDto, ExchangeRecipientListPDto toUsers)
        {
            return client.RemoveDelegatesForResourceMailbox(exgMbxMailboxSettingsPDto, toUsers);
        }

        public StatusPDto AddResourceMailboxBookInPolicyRequest(ExchangeMailboxSettingsPDto mbxSettingsPDto, ExchangeRecipientListPDto toUsers)
        {
            return client.AddResourceMailboxBookInPolicyRequest(mbxSettingsPDto, toUsers);
        }

        public PolicyUserListPDto GetResourceMailboxBookInPolicyUsers(ExchangeMailboxSettingsPDto mbxSettingsPDto)
        {
            return client.GetResourceMailboxBookInPolicyUsers(mbxSettingsPDto);
        }

        public StatusPDto RemoveResourceMailboxBookInPolicyUsers(ExchangeMailboxSettingsPDto mbxSettingsPDto, ExchangeRecipientListPDto toUsers)
        {
            return client.RemoveResourceMailboxBookInPolicyUsers(mbxSettingsPDto, toUsers);
        }

        public StatusPDto AddResourceMailboxRequestInPolicyUsers(ExchangeMailboxSettingsPDto mbxSettingsPDto, ExchangeRecipientListPDto toUsers)
        {
            return client.AddResourceMailboxRequestInPolicyUsers(mbxSettingsPDto, toUsers);
        }

        public PolicyUserListPDto GetResourceMailboxRequestInPolicyUsers(ExchangeMailboxSettingsPDto mbxSettingsPDto)
        {
            return client.GetResourceMailboxRequestInPolicyUsers(mbxSettingsPDto);
        }

        public StatusPDto RemoveResourceMailboxRequestInPolicyUsers(ExchangeMailboxSettingsPDto mbxSettingsPDto, ExchangeRecipientListPDto toUsers)
        {
            return client.RemoveResourceMailboxRequestInPolicyUsers(mbxSettingsPDto, toUsers);
        }

        public StatusPDto AddResourceMailboxOutPolicyUsers(ExchangeMailboxSettingsPDto mbxSettingsPDto, ExchangeRecipientListPDto toUsers)
        {
            return client.AddResourceMailboxOutPolicyUsers(mbxSettingsPDto, toUsers);
        }

        public PolicyUserListPDto GetResourceMailboxOutPolicyUsers(ExchangeMailboxSettingsPDto mbxSettingsPDto)
        {
            return client.GetResourceMailboxOutPolicyUsers(mbxSettingsPDto);
        }

        public StatusPDto RemoveResourceMailboxOutPolicyUsers(ExchangeMailboxSettingsPDto mbxSettingsPDto, ExchangeRecipientListPDto toUsers)
        {
            return client.RemoveResourceMailboxOutPolicyUsers(mbxSettingsPDto, toUsers);
        }

        public StatusPDto UpdateResourceMaiboxPolicySettings(ExchangeMailboxSettingsPDto exgMbxMailboxSettingsPDto, ResourceMailboxPropertiesPDto oProperties)
        {
            // Policy settings are read and written as ResourceMailboxPropertiesPDto together with
            // the mailbox DTO, and the update sends the whole properties object.
            return client.UpdateResourceMaiboxPolicySettings(exgMbxMailboxSettingsPDto, oProperties);
        }

        public ResourceMailboxPropertiesPDto GetResourceMaiboxPolicySettings(ExchangeMailboxSettingsPDto exgMbxMailboxSettingsPDto)
        {
            return client.GetResourceMaiboxPolicySettings(exgMbxMailboxSettingsPDto);
        }

        public StatusPDto CreateExchangeDatabaseEx(ExchangeDatabasePDto mbxDatbasePDto)
        {
            // Database create, delete, mount and dismount each take one ExchangeDatabasePDto.
            // Nothing here orders them, so any required sequence between them is up to the caller.
            return client.CreateExchangeDatabaseEx(mbxDatbasePDto);
        }

        public StatusPDto DeleteExchangeDatabase(ExchangeDatabasePDto mbxDatbasePDto)
        {
            return client.DeleteExchangeDatabase(mbxDatbasePDto);
        }

        public StatusPDto MountExchangeDatabase(ExchangeDatabasePDto mbxDatbasePDto)
        {
            return client.MountExchangeDatabase(mbxDatbasePDto);
        }

        public StatusPDto DismountExchangeDatabase(ExchangeDatabasePDto mbxDatbasePDto)
        {
            return client.DismountExchangeDatabase(mbxDatbasePDto);
        }

        public ExchangeOrganizationListPDto SyncOrgMailboxDatabase(ExchangeOrganizationListPDto orgLis)
        {
            // This method only returns the reply and writes nothing back into orgLis, so callers
            // should use the returned list.
            return client.SyncOrgMailboxDatabase(orgLis);
        }

        public ExchangeGenericReportListPDto CreateGenericReport(ExchangeGenericReportInputPDto exgGenericReportPDto)
        {
            // A generic report is produced in one call from the input DTO, with no paging added
            // here.
            return client.CreateGenericReport(exgGenericReportPDto);
        }

        public ExchangeMailboxesProtocolListPDto GetUserListWithProtocolDetails(ExchangeOrganizationPDto orgDetails)
        {
            // Both protocol reads are keyed only by an ExchangeOrganizationPDto. The single-user
            // call therefore has to find its user from data inside that DTO.
            return client.GetUserListWithProtocolDetails(orgDetails);
        }

        public ExchangeMailboxProtocolPDto GetUserWithProtocolDetails(ExchangeOrganizationPDto orgDetails)
        {
            return client.GetUserWithProtocolDetails(orgDetails);
        }

        public MessageTrackingListPdto GetMessageTraceReport(ExchangeMessageTraceReportsSearchPDto messageTraceSearchDetais)
        {
            // Message trace reports return null with no remote call. GetMessageTracking below does
            // reach the agent, using a different search DTO.
            return null;
        }

        public TrackingEventListPDto GetMessageTracking(ExchangeMessageTraceSearchPDto messageTraceSearchDetails)
        {
            return client.GetMessageTracking(messageTraceSearchDetails);
        }

        public ActiveSyncPolicyListPDto GetAllActiveSyncPoliciesSettings(ExchangeSettingsPDto exchangeSettingsPDto)
        {
            // ActiveSync policies are listed from the settings or addressed one at a time through
            // ExchangePolicySettingPDto. Create and update send that DTO plus an
            // ActiveSyncPolicyPDto, while delete and make-default need only the policy DTO.
            return client.GetAllActiveSyncPoliciesSettings(exchangeSettingsPDto);
        }

        public ActiveSyncPolicyPDto GetActiveSyncPolicySettings(ExchangePolicySettingPDto activeSyncPolicySto)
        {
            return client.GetActiveSyncPolicySettings(activeSyncPolicySto);
        }

        public StatusPDto UpdateActiveSyncPolicySettings(ExchangePolicySettingPDto activeSyncPolicySto, ActiveSyncPolicyPDto asProperties)
        {
            return client.UpdateActiveSyncPolicySettings(activeSyncPolicySto, asProperties);
        }

        public StatusPDto CreateActiveSyncPolicy(ExchangePolicySettingPDto activeSyncPolicySto, ActiveSyncPolicyPDto asProperties)
        {
            return client.CreateActiveSyncPolicy(activeSyncPolicySto, asProperties);
        }

        public StatusPDto DeleteActiveSyncPolicy(ExchangePolicySettingPDto activeSyncPolicySto)
        {
            return client.DeleteActiveSyncPolicy(activeSyncPolicySto);
        }

        public StatusPDto MakeActiveSyncPolicyAsDefault(ExchangePolicySettingPDto activeSyncPolicySto)
        {
            return client.MakeActiveSyncPolicyAsDefault(activeSyncPolicySto);
        }

        public StatusPDto UpdateOutlookAnywhere(OutlookAnywhrPDto outLookPDto)
        {
            // Outlook Anywhere is both updated and listed from an OutlookAnywhrPDto.
            return client.UpdateOutlookAnywhere(outLookPDto);
        }

        public OutlookAnywhrListPDto GetOutlookAnywhereServers(OutlookAnywhrPDto outlookAnywhrPDto)
        {
            return client.GetOutlookAnywhereServers(outlookAnywhrPDto);
        }

        public StatusPDto SetPublicFolderPermissionsForUser(ExchangeMailboxSettingsPDto mbxSettingsPDto)
        {
            // Public-folder permission is granted per user from the mailbox DTO, or for domain
            // users from the folder DTO. Each is one remote call.
            return client.SetPublicFolderPermissionsForUser(mbxSettingsPDto);
        }

        public StatusPDto SetPFPermissionForDomainUsers(ExchangePFSettingPDto pfInfo)
        {
            return client.SetPFPermissionForDomainUsers(pfInfo);
        }

        public StatusPDto AddUsersToJournalDistributionGroup(JournalRulePDto journalRulePDto)
        {
            // These two calls put users into the journal group and the blocked-domains group. The
            // second takes only the organization DTO, so this code does not choose which users are
            // added.
            return client.AddUsersToJournalDistributionGroup(journalRulePDto);
        }

        public StatusPDto AddUsersInBlockedDomainsRuleDG(ExchangeOrganizationPDto orgPdto) 
        {
            return client.AddUsersInBlockedDomainsRuleDG(orgPdto);
        }

        public ExchangeBulkUserListPDto GetBulkUserCreationFeasibility(ExchangeSettingsPDto exchangeSettingsPDto, ExchangeRecipientListPDto exchageListPDto)
        {
            // This method and the two bulk user methods after it answer null without a remote call
            // and read none of their arguments, including szOrgOU. UpdateBulkUserOWAPolicySettings
            // and UpdateBulkUserASyncPolicySettings near the end take the same
            // ExchangeBulkUpdateUserListPDto as UpdateBulkUserSettings and do reach the agent.
            return null;
        }

        public ExchangeBulkUserListPDto CreateUsersInBulk(ExchangeBulkUserListPDto bulkUsers, ExchangeMailboxSettingsPDto mailboxInfo, ExchGeneralPropertiesPDto oGProperties, string szOrgOU)
        {
            return null;
        }

        public ExchangeBulkUpdateUserListPDto UpdateBulkUserSettings(ExchangeBulkUpdateUserListPDto mailboxInfo)
        {
            return null;
        }

        /// <summary>
        /// Export and import requests of a mailbox's PST file, named by the request name given.
        /// </summary>
        public StatusPDto CreateMailboxExportRequest(ExchangeMailboxExportRequestPDto pDto)
        {
            // Export and import each take their own request DTO and return StatusPDto. Progress is
            // read afterwards through the status readers below.
            return client.CreateMailboxExportRequest(pDto);
        }

        public StatusPDto CreateMailboxImportRequest(ExchangeMailboxImportRequestPDto pDto)
        {
            return client.CreateMailboxImportRequest(pDto);
        }

        /// <summary>
        /// The state of the mailbox's export or import request.
        /// </summary>
        public ExgMbExportReqStatPDto GetExgMbExportReqStat(ExgMbImportExportReqStatInputPDto pDto)
        {
            // Both status readers take the same ExgMbImportExportReqStatInputPDto but return
            // different types, so the caller must pick the method that matches the kind of
            // request. CancelPSTRequest uses its own DTO.
            return client.GetExgMbExportReqStat(pDto);
        }

        public ExgMbImportReqStatPDto GetExgMbImportReqStat(ExgMbImportExportReqStatInputPDto pDto)
        {
            return client.GetExgMbImportReqStat(pDto);
        }

        public StatusPDto CancelPSTRequest(ExchangeMailboxPSTCancelRequestPDto pDto)
        {
            return client.CancelPSTRequest(pDto);
        }

        public ExchangeMailboxUserPhotoPdto SetUserPhoto(ExchangeMailboxUserPhotoPdto pDto)
        {
            // SetUserPhoto returns the photo DTO rather than a status, and RemoveUserPhoto returns
            // StatusPDto. GetUserPhoto takes and returns the same photo type.
            return client.SetUserPhoto(pDto);
        }

        public ExchangeMailboxUserPhotoPdto GetUserPhoto(ExchangeMailboxUserPhotoPdto pDto)
        {
            return client.GetUserPhoto(pDto);
        }

        public StatusPDto RemoveUserPhoto(ExchangeMailboxUserPhotoPdto pDto)
        {
            return client.RemoveUserPhoto(pDto);
        }

        public StatusPDto ChangeMailboxType(ExchangeChangeMailboxTypePDto pDto)
        {
            // Returns null with no remote call, and the DTO passed in is not read.
            return null;
        }

        public StatusPDto SetAccountExpiryDate(ExchangeUpdateAccountExpiryDatePDto accountExpiryDatePDto)
        {
            // Expiry is read with the same DTO type used to set it. SetUserAccountControl below
            // returns null without a remote call.
            return client.SetAccountExpiryDate(accountExpiryDatePDto);
        }

        public ExchangeUpdateAccountExpiryDatePDto GetAccountExpiryDate(ExchangeUpdateAccountExpiryDatePDto accountExpiryDatePDto)
        {
            return client.GetAccountExpiryDate(accountExpiryDatePDto);
        }

        public StatusPDto SetUserAccountControl(ExchangeUpdateAccountControlPDto accountControlPDto)
        {
            return null;
        }

        public ExchangeMailboxEmailSignaturePDto GetEmailSignature(ExchangeMailboxEmailSignaturePDto pDto)
        {
            // The signature getter and setter both return null without using the client or the DTO
            // passed in.
            return null;
        }

        public StatusPDto SetEmailSignature(ExchangeMailboxEmailSignaturePDto pDto)
        {
            return null;
        }

        public StatusPDto CreateDynamicList(ExchangeDynamicGroupSettingPDto pDto)
        {
            // Dynamic lists are created and removed with ExchangeDynamicGroupSettingPDto. Settings
            // and rule updates use ExchangeDynamicGroupUpdateSettingsPDto.
            return client.CreateDynamicList(pDto);
        }
        public StatusPDto UpdateDynamicListSettings(ExchangeDynamicGroupUpdateSettingsPDto groupInfo)
        {
            return client.UpdateDynamicListSettings(groupInfo);
        }

        public StatusPDto UpdateDynamicListRules(ExchangeDynamicGroupUpdateSettingsPDto groupInfo)
        {
            return client.UpdateDynamicListRules(groupInfo);
        }

        public StatusPDto RemoveDynamicList(ExchangeDynamicGroupSettingPDto groupInfo)
        {
            return client.RemoveDynamicList(groupInfo);
        }

        public StatusPDto RemoveDynamicListRule(ExchangeDynamicGroupUpdateSettingsPDto groupInfo, string ruleName)
        {
            // ruleName is forwarded as it is. This method does not check it for null or empty, so
            // any validation is done by the agent.
            return client.RemoveDynamicListRule(groupInfo, ruleName);
        }

        public ExchangeDynamicGroupRulesPDto GetDynamicListRules(ExchangeDynamicGroupRulesPDto groupInfo)
        {
            // The rule getter and the advanced-property getter each take and return the same DTO
            // type.
            return client.GetDynamicListRules(groupInfo);
        }

        public ExchangeDynamicListAdvPropPDto GetDynamicListAdvProp(ExchangeDynamicListAdvPropPDto groupInfo)
        {
            return client.GetDynamicListAdvProp(groupInfo);
        }

        public EmailAddressListPDto GetDynamicListEmailAddresses(ExchangeGroupSettingPDto groupInfo)
        {
            // The dynamic-list address, sender, send-on-behalf and send-as calls repeat the
            // static-list ones but call the client's DynamicList operations. Using a static-list
            // method on a dynamic list reaches a different agent operation.
            return client.GetDynamicListEmailAddresses(groupInfo);
        }

        public StatusPDto AddDynamicListEmailAddress(ExchangeGroupSettingPDto groupInfo)
        {
            return client.AddDynamicListEmailAddress(groupInfo);
        }

        public StatusPDto DeleteDynamicListEmailAddress(ExchangeGroupSettingPDto groupInfo)
        {
            return client.DeleteDynamicListEmailAddress(groupInfo);
        }

        public StatusPDto SetDynamicListPrimaryEmailAddress(ExchangeGroupSettingPDto groupInfo)
        {
            return client.SetDynamicListPrimaryEmailAddress(groupInfo);
        }

        public ExchangeRecipientListPDto GetDynamicListAcceptedSenders(ExchangeGroupSettingPDto groupInfo)
        {
            return client.GetDynamicListAcceptedSenders(groupInfo);
        }

        public StatusPDto AddDynamicListAcceptedSenders(ExchangeGroupSettingPDto groupInfo, ExchangeRecipientListPDto toUsers)
        {
            return client.AddDynamicListAcceptedSenders(groupInfo, toUsers);
        }

        public ExchangeRecipientListPDto GetDynamicListRejectedSenders(ExchangeGroupSettingPDto groupInfo)
        {
            return client.GetDynamicListRejectedSenders(groupInfo);
        }

        public StatusPDto AddDynamicListRejectedSenders(ExchangeGroupSettingPDto groupInfo, ExchangeRecipientListPDto toUsers)
        {
            return client.AddDynamicListRejectedSenders(groupInfo, toUsers);
        }

        public StatusPDto RemoveDynamicListRejectedSenders(ExchangeGroupSettingPDto groupInfo, ExchangeRecipientListPDto toUsers)
        {
            return client.RemoveDynamicListRejectedSenders(groupInfo, toUsers);
        }

        public StatusPDto RemoveDynamicListAcceptedSenders(ExchangeGroupSettingPDto groupInfo, ExchangeRecipientListPDto toUsers)
        {
            return client.RemoveDynamicListAcceptedSenders(groupInfo, toUsers);
        }

        public ExchangeRecipientListPDto GetDynamicListsSendOnBehalfUsers(ExchangeGroupSettingPDto groupInfo)
        {
            return client.GetDynamicListsSendOnBehalfUsers(groupInfo);
        }

        public StatusPDto AddDynamicListSendOnBehalfUsers(ExchangeGroupSettingPDto groupInfo, ExchangeRecipientListPDto toUsers)
        {
            return client.AddDynamicListSendOnBehalfUsers(groupInfo, toUsers);
        }

        public StatusPDto RemoveDynamicListSendOnBehalfUsers(ExchangeGroupSettingPDto groupInfo, ExchangeRecipientListPDto toUsers)
        {
            return client.RemoveDynamicListSendOnBehalfUsers(groupInfo, toUsers);
        }

        public ExchangePermissionUserListPDto GetDynamicListSendAsPermission(ExchangeGroupSettingPDto groupInfo)
        {
            // Dynamic-list send-as follows the static-list split: it is read as
            // ExchangePermissionUserListPDto and changed with ExchangeRecipientListPDto.
            return client.GetDynamicListSendAsPermission(groupInfo);
        }

        public StatusPDto AddDynamicListSendAsPermission(ExchangeGroupSettingPDto groupInfo, ExchangeRecipientListPDto permissionUsers)
        {
            return client.AddDynamicListSendAsPermission(groupInfo, permissionUsers);
        }

        public StatusPDto RemoveDynamicListSendAsPermission(ExchangeGroupSettingPDto groupInfo, ExchangeRecipientListPDto permissionUsers)
        {
            return client.RemoveDynamicListSendAsPermission(groupInfo, permissionUsers);
        }

        public InactiveUserListPDto GetInActiveMailboxes(ExchangeOrganizationPDto orgOU, int inactiveDays)
        {
            // Returns null without a remote call, and inactiveDays is not read.
            return null;
        }

        public ExchangeBulkDistributionGroupListPDto GetBulkDistributionListCreationFeasibility(ExchangeSettingsPDto exchangeSettingsPDto, ExchangeBulkDistributionGroupListPDto exchageListPDto)
        {
            // Unlike GetBulkDistributionListFeasibility above, this feasibility check calls the
            // agent.
            return client.GetBulkDistributionListCreationFeasibility(exchangeSettingsPDto, exchageListPDto);
        }

        /// <summary>
        /// Closes the client, or aborts it when faulted; calling Dispose more than once has no
        /// effect.
        /// </summary>
        public void Dispose()
        {
            // Release receives the field as it stands, which is null if ConnectTo never ran. The
            // field is not cleared afterwards, so a later ConnectTo sees the released client and
            // relies on AgentConnection.NeedsNew to replace it.
            AgentConnection.Release(client);
        }

        /// <summary>
        public ExchangeBulkUserPDto CreateSingleUserUsingBulk(ExchangeBulkUserPDto bulkUsers, ExchangeMailboxSettingsPDto mailboxInfo, ExchGeneralPropertiesPDto oGProperties, string szOrgOU) { return null; }
        /// <summary>
        /// This forwards like CheckVirtualOrganizationExists but through a different client
        /// operation, and both report through StatusPDto.
        /// </summary>
        public StatusPDto CheckOrganizationExist(ExchangeOrganizationPDto orgInfo) { return client.CheckOrganizationExist(orgInfo); }
        /// <summary>
        /// Nothing is returned, so the only sign of failure a caller can get is an exception from
        /// the client.
        /// </summary>
        public void UpdateOrganizationAddressLists(ExchangeSettingsPDto exgSettings, string orgName) {
            client.UpdateOrganizationAddressLists(exgSettings, orgName);
        }

        /// <summary>
        /// OWA policy calls cover a single-user read and update, two list getters, and a bulk
        /// update. GetAllOWAMailboxPolicies and GetOWAMailboxPolicies take the same argument and
        /// differ only in the client operation they call.
        /// </summary>
        public StatusPDto UpdateMailboxOWAPolicy(MailboxOWAPolicySettingsPDto owaSettingsPDto) { return client.UpdateMailboxOWAPolicy(owaSettingsPDto); }
        public MailboxOWAPolicySettingsPDto GetUserOWASettings(ExchangeMailboxSettingsPDto mbxSettingsPDto) { return client.GetUserOWASettings(mbxSettingsPDto); }
        public OWAMailboxPolicyListPDto GetAllOWAMailboxPolicies(ExchangeSettingsPDto exchangeSettingsPDto) { return client.GetAllOWAMailboxPolicies(exchangeSettingsPDto); }
        public OWAMailboxPolicyListPDto GetOWAMailboxPolicies(ExchangeSettingsPDto exchangeSettingsPDto) { return client.GetOWAMailboxPolicies(exchangeSettingsPDto); }
        /// <summary>
        /// Both bulk policy updates return an ExchangeBulkUpdateUserListPDto rather than a single
        /// status.
        /// </summary>
        public ExchangeBulkUpdateUserListPDto UpdateBulkUserOWAPolicySettings(ExchangeBulkUpdateUserListPDto mailboxInfo) { return client.UpdateBulkUserOWAPolicySettings(mailboxInfo); }
        public ExchangeBulkUpdateUserListPDto UpdateBulkUserASyncPolicySettings(ExchangeBulkUpdateUserListPDto mailboxInfo) { return client.UpdateBulkUserASyncPolicySettings(mailboxInfo); }
        /// <summary>
        /// Mail flow create and get return ExchangeMailflowPDto, while delete and enable/disable
        /// return StatusPDto. All four take the same DTO type.
        /// </summary>
        public ExchangeMailflowPDto CreateMailflowRule(ExchangeMailflowPDto mailflowRule) { return client.CreateMailflowRule(mailflowRule); }
        public ExchangeMailflowPDto GetMailflowRule(ExchangeMailflowPDto mailflowRule) { return client.GetMailflowRule(mailflowRule); }
        public StatusPDto DeleteMailflowRule(ExchangeMailflowPDto mailflowRule) { return client.DeleteMailflowRule(mailflowRule); }
        public StatusPDto EnableDisableMailFlowRule(ExchangeMailflowPDto mailflowRule) { return client.EnableDisableMailFlowRule(mailflowRule); }
        /// <summary>
        /// A single OWA policy is read through ExchangePolicySettingPDto, the type the ActiveSync
        /// policy calls also take.
        /// </summary>
        public OWAMailboxPolicyPDto GetOWAPolicySetting(ExchangePolicySettingPDto policyDto) { return client.GetOWAPolicySetting(policyDto); }

        /// <summary>
        /// Returns ExchangeMailboxDetailsPDto, the same type DisableMailbox returns.
        /// </summary>
        public ExchangeMailboxDetailsPDto CheckDisabledMbxExists(ExchangeMailboxSettingsPDto mailboxInfo) { return client.CheckDisabledMbxExists(mailboxInfo); }
        /// <summary>
        /// Returns null without a remote call, unlike CheckDisabledMbxExists above.
        /// </summary>
        public StatusPDto CheckDisabledMailboxExistsForSync(ExchangeMailboxSettingsPDto mailboxPDto) { return null; }
    }
}
