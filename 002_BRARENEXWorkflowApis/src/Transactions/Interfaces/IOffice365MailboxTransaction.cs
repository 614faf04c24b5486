/*
 * Declares the contract for Office 365 user mailbox operations: statistics, details and search;
 * general and advanced properties; password changes; archive mailboxes; email addresses;
 * send-on-behalf users; accepted and rejected senders; full access and send-as permissions;
 * forwarding; litigation hold; the ASync policy; deletion; and list membership. Many groups pair a
 * Get that takes the integer mailbox id with Update, or Add and Remove, methods that take a DTO
 * and return a StatusDto.
 */
using BRARENEX.DAL.Core.Interfaces;
using BRARENEX.Workflow.Apis.Models.Exchange;
using BRARENEX.Workflow.Apis.Models.ExchangeServer;
using BRARENEX.Workflow.Apis.Models.Office365;
using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Transactions.Interfaces
{
    public interface IOffice365MailboxTransaction
    {
        /// <summary>
        /// These two reads are the only members with an optional IUnitOfWork, which defaults to
        /// null, so a caller may pass one in or leave it out.
        /// </summary>
        O365MailboxStatsDto GetUserStatistics(int mailboxId, IUnitOfWork uow = null);
        O365MailboxDto GetO365MailboxDetails(int exgMailboxId, IUnitOfWork uow = null);

        UpdateUserGeneralPropertiesDto GetUserMailboxGeneralProperties(int mailboxId);
        StatusDto UpdateUserMailboxGeneralProperties(UpdateUserGeneralPropertiesDto mailboxGeneralProperties);
        StatusDto ChangeUserMailboxPassword(UserMailboxPasswordDto mailboxInfo);
        O365MailboxesDto GetAllO365Mailboxes(O365MailboxSearchDto searchDetails);
        /// <summary>
        /// Archive operations take request DTOs rather than a bare mailbox id, including the
        /// settings read. Creation returns an ExchangeArchiveMailboxDto.
        /// </summary>
        ExchangeArchiveMailboxDto AddArchiveMailbox(CreateArchiveMailboxDto arcMbxDet);
        ExchangeArchiveMailboxListDto GetArchiveMailboxSettings(GetArchiveMailboxSettingsDto mbcArcSettings);
        StatusDto UpdateArchiveMailboxStatus(UpdateArchiveMailboxStatusDto mailboxInfo);

        /// <summary>
        /// The advanced properties update returns a UserMailboxAdvancedPropertiesDto rather than a
        /// StatusDto, as the litigation hold update also does.
        /// </summary>
        UserMailboxAdvancedPropertiesDto UpdateUserMailboxAdvancedProperties(UserMailboxAdvancedPropertiesDto mailboxAdvancedProperties);
        UserMailboxAdvancedPropertiesDto GetUserMailboxAdvancedProperties(int mailboxId);

        UserMailboxEmailAddressesDto GetUserEmailAddresses(int mailboxId);
        StatusDto AddUserEmailAddresses(AddUserMailboxEmailAddressDto mbxDet);
        StatusDto DeleteUserEmailAddresses(DeleteUserMailboxEmailAddressDto mbxDet);
        StatusDto SetPrimaryEmailAddress(SetPrimaryEmailAddressDto mbxDet);


        ExchangeRecipientListDto GetUserSendOnBehalfUsers(int mailboxId);
        StatusDto AddUserSendOnBehalfUsers(ExchangeRecipientListDto mbxDet);
        StatusDto RemoveUserSendOnBehalfUsers(ExchangeRecipientListDto mbxDet);

        ExchangeRecipientListDto GetUserAcceptedSenders(int mailboxId);
        StatusDto AddUserAcceptedSenders(ExchangeRecipientListDto mbxDet);
        StatusDto RemoveUserAcceptedSenders(ExchangeRecipientListDto mbxDet);

        ExchangeRecipientListDto GetUserRejectedSenders(int mailboxId);
        StatusDto AddUserRejectedSenders(ExchangeRecipientListDto mbxDet);
        StatusDto RemoveUserRejectedSenders(ExchangeRecipientListDto mbxDet);

        ExchangeRecipientListDto GetUserFullAccessPermission(int mailboxId);
        StatusDto AddUserFullAccessPermission(ExchangeRecipientListDto mbxDet);
        StatusDto RemoveUserFullAccessPermission(ExchangeRecipientListDto mbxDet);

        StatusDto AddUserSendAsPermission(ExchangeRecipientListDto mbxDet);
        StatusDto RemoveUserSendAsPermission(ExchangeRecipientListDto mbxDet);
        ExchangeRecipientListDto GetUserSendAsPermission(int mailboxId);

        ExchangeMailboxForwardingDto GetUserForwardingAddress(int mailboxId);
        StatusDto UpdateUserForwardingAddress(ExchangeMailboxForwardingDto mbxDet);

        LitigationHoldSettingsDto GetMailboxLitigationHoldSettings(int mailboxId);
        LitigationHoldSettingsDto UpdateMailboxLitigationHoldSettings(LitigationHoldSettingsDto mbxlitigationHold);

        StatusDto UpdateO365MailboxASyncPolicy(UpdateMailboxASyncDto exgMailboxDetails);
        /// <summary>
        /// The ASync policy read takes a GetExgMailboxASyncPolicyDto rather than a mailbox id, and
        /// the update takes an UpdateMailboxASyncDto.
        /// </summary>
        MailboxActiveSyncSettingsDto GetO365MailboxASyncPolicy(GetExgMailboxASyncPolicyDto mbxASync);
        /// <summary>
        /// Like mail contact deletion, mailbox deletion takes an apiUserId together with the
        /// mailbox id.
        /// </summary>
        StatusDto DeleteO365Mailbox(int exgMailboxId, int apiUserId);

        /// <summary>
        /// The list membership Add and Remove methods return an ExchangeRecipientListDto instead of
        /// a StatusDto, and GetAllListsOfUserMailbox reads by mailbox id.
        /// </summary>
        ExchangeRecipientListDto AddUserMailboxToList(ExchangeRecipientListDto model);
        ExchangeRecipientListDto RemoveUserMailboxFromList(ExchangeRecipientListDto model);
        ExchangeRecipientListDto GetAllListsOfUserMailbox(int mailboxId);
    }
}
