/*
 * Declares resource-mailbox operations in two groups. The first group takes and returns DTOs. It
 * adds, reads and lists mailboxes, manages delegates and the book-in, request-in and out-of-policy
 * user lists, and handles policy and advanced settings. The second group, for the controller,
 * takes a mailbox id, the apiUserId and usually the caller's permissions, and answers with a
 * finished HttpResponseMessage. The ApiStatus, restResult and OrganizationId properties are read
 * from the same instance that served the call.
 */
using BRARENEX.Workflow.Apis.Models.Exchange;
using BRARENEX.Workflow.Apis.Models.ExchangeServer;
using BRARENEX.Workflow.Apis.Models.Shared;
using BRARENEX.Workflow.Apis.Models.Error;
using BRARENEX.Workflow.Core.DBIContext;
using System.Net.Http;

namespace BRARENEX.Workflow.Apis.Transactions.Interfaces
{
    public interface IExchangeResourceMailboxTransaction
    {
        ExchangeResourceMailboxDto AddExchangeResourceMailbox(ExchangeResourceMailboxDto exgMailboxDetails);
        ExchangeResourceMailboxDto GetResourceMailboxDetails(int exgMailboxId);
        ExchangeResourceMailboxesDto GetAllExchangeResourceMailboxes(ExchangeResourceMailboxSearchDto searchDetails);
        /// <summary>
        /// The DTO-layer writes carry no separate mailbox id, so each ExchangeRecipientListDto must
        /// identify its mailbox.
        /// </summary>
        StatusDto AddDelegatesForResourceMailbox(ExchangeRecipientListDto mbxDet);
        StatusDto UpdateDelegatesForResourceMailbox(ExchangeRecipientListDto mbxDet);
        /// <summary>
        /// Delegates are read as ResourceDelegateListDto, a different type from the
        /// ExchangeRecipientListDto the writes take.
        /// </summary>
        ResourceDelegateListDto GetDelegatesForResourceMailbox(int mailboxId);
        StatusDto RemoveDelegatesForResourceMailbox(ExchangeRecipientListDto mbxDet);        
        StatusDto AddResourceMailboxBookInPolicyRequest(ExchangeRecipientListDto mbxDet);
        /// <summary>
        /// Policy-user reads return PolicyUserListDto while the writes take
        /// ExchangeRecipientListDto, so a read result is not passed straight back into a write.
        /// </summary>
        PolicyUserListDto GetResourceMailboxBookInPolicyUsers(int mailboxId);
        StatusDto RemoveResourceMailboxBookInPolicyUsers(ExchangeRecipientListDto mbxDet);
        StatusDto AddResourceMailboxRequestInPolicyUsers(ExchangeRecipientListDto mbxDet);
        PolicyUserListDto GetResourceMailboxRequestInPolicyUsers(int mailboxId);
        StatusDto RemoveResourceMailboxRequestInPolicyUsers(ExchangeRecipientListDto mbxDet);
        StatusDto AddResourceMailboxOutPolicyUsers(ExchangeRecipientListDto mbxDet);
        PolicyUserListDto GetResourceMailboxOutPolicyUsers(int mailboxId);
        StatusDto RemoveResourceMailboxOutPolicyUsers(ExchangeRecipientListDto mbxDet);
        /// <summary>
        /// The setter and the getter below share ResourceMailboxPropertiesDto, so a read result can
        /// be edited and sent back.
        /// </summary>
        StatusDto UpdateResourceMaiboxPolicySettings(ResourceMailboxPropertiesDto mbxProperties);
        ResourceMailboxPropertiesDto GetResourceMaiboxPolicySettings(int mailboxId);
        /// <summary>
        /// Returns the advanced-properties DTO instead of a StatusDto.
        /// </summary>
        UserMailboxAdvancedPropertiesDto UpdateResourceMailboxAdvancedProperties(UserMailboxAdvancedPropertiesDto mailboxAdvancedProperties);

        #region As ExchangeResourceMailboxController calls them: each answers the HTTP response, ApiStatus tells its outcome
        ApiStatusDto ApiStatus { get; }
        RestResult restResult { get; }
        /// <summary>
        /// Get-only here: callers can read the organization id but not set it through this
        /// interface.
        /// </summary>
        int OrganizationId { get; }
        /// <summary>
        /// Takes the same input type as the DTO-layer add, with the acting user and permissions
        /// added.
        /// </summary>
        HttpResponseMessage AddExchangeResourceMailbox(ExchangeResourceMailboxDto input, int apiUserId, ApiUserContext userPermissions);
        /// <summary>
        /// Takes organizationId explicitly, as DeleteExchangeResourceMailbox does, where the other
        /// calls take only the mailbox id.
        /// </summary>
        HttpResponseMessage GetExchangeResourceMailboxByExgMailboxId(int exgMailboxId, int apiUserId, int organizationId, ApiUserContext userPermissions);
        HttpResponseMessage GetAllExchangeResourceMailboxes(ExchangeResourceMailboxSearchDto searchDto, int apiUserId, ApiUserContext userPermissions);
        /// <summary>
        /// reason is a free string passed along with the enable/disable input.
        /// </summary>
        HttpResponseMessage UpdateExchangeResourceMailbox(int exgMailboxId, ExgMailboxEnableDisableDto input, int apiUserId, ApiUserContext userPermissions, string reason);
        HttpResponseMessage DeleteExchangeResourceMailbox(int exgMailboxId, int apiUserId, int organizationId, ApiUserContext userPermissions);
        HttpResponseMessage AddArchiveMailbox(int mailboxId, CreateArchiveMailboxDto input, int apiUserId, ApiUserContext userPermissions);
        HttpResponseMessage GetArchiveMailboxSettings(int mailboxId, int apiUserId, ApiUserContext userPermissions);
        HttpResponseMessage UpdateArchiveMailbox(int mailboxId, UpdateArchiveMailboxDto input, int apiUserId, ApiUserContext userPermissions);
        /// <summary>
        /// Takes the new archive state as a bool, with no DTO.
        /// </summary>
        HttpResponseMessage UpdateArchiveMailboxStatus(int mailboxId, bool isDisabledArchiveMailbox, int apiUserId, ApiUserContext userPermissions);
        HttpResponseMessage UpdateExchangeResourceMailboxGeneralProperties(int mailboxId, UpdateUserGeneralPropertiesDto input, int apiUserId, ApiUserContext userPermissions);
        HttpResponseMessage GetExchangeResourceMailboxGeneralProperties(int mailboxId, int apiUserId, ApiUserContext userPermissions);
        HttpResponseMessage GetResourceMailboxAdvancedProperties(int mailboxId, int apiUserId, ApiUserContext userPermissions);
        HttpResponseMessage UpdateExchangeResourceMailboxAdvancedProperties(int mailboxId, UserMailboxAdvancedPropertiesDto input, int apiUserId, ApiUserContext userPermissions);
        HttpResponseMessage GetExchangeResourceMailEmailAddresses(int mailboxId, int apiUserId, ApiUserContext userPermissions);
        /// <summary>
        /// The address calls pass the bare address string, not a DTO.
        /// </summary>
        HttpResponseMessage AddResourceMailboxEmailAddresses(int mailboxId, string emailAddress, int apiUserId, ApiUserContext userPermissions);
        HttpResponseMessage DeleteResourceMailboxEmailAddresses(int mailboxId, string emailAddress, int apiUserId, ApiUserContext userPermissions);
        HttpResponseMessage SetPrimaryEmailAddresses(int mailboxId, string emailAddress, int apiUserId, ApiUserContext userPermissions);
        HttpResponseMessage GetSendOnBehalfUsers(int mailboxId, int apiUserId, ApiUserContext userPermissions);
        HttpResponseMessage AddSendOnBehalfUsers(int mailboxId, ExchangeRecipientListDto input, int apiUserId, ApiUserContext userPermissions);
        HttpResponseMessage RemoveSendOnBehalfUsers(int mailboxId, ExchangeRecipientListDto input, int apiUserId, ApiUserContext userPermissions);
        /// <summary>
        /// accepted selects the list to read, so this one getter serves both accepted and rejected
        /// senders. Adding and removing have separate methods for each side.
        /// </summary>
        HttpResponseMessage GetAcceptedSenders(int mailboxId, int apiUserId, ApiUserContext userPermissions, bool accepted);
        HttpResponseMessage AddAcceptedSenders(int mailboxId, ExchangeRecipientListDto input, int apiUserId, ApiUserContext userPermissions);
        HttpResponseMessage RemoveAcceptedSenders(int mailboxId, ExchangeRecipientListDto input, int apiUserId, ApiUserContext userPermissions);
        HttpResponseMessage AddRejectedSenders(int mailboxId, ExchangeRecipientListDto input, int apiUserId, ApiUserContext userPermissions);
        HttpResponseMessage RemoveRejectedSenders(int mailboxId, ExchangeRecipientListDto input, int apiUserId, ApiUserContext userPermissions);
        HttpResponseMessage GetUserFullAccessPermission(int mailboxId, int apiUserId, ApiUserContext userPermissions);
        HttpResponseMessage AddUserFullAccessPermission(int mailboxId, ExchangeRecipientListDto input, int apiUserId, ApiUserContext userPermissions);
        HttpResponseMessage RemoveUserFullAccessPermission(int mailboxId, ExchangeRecipientListDto input, int apiUserId, ApiUserContext userPermissions);
        HttpResponseMessage GetUserSendAsPermission(int mailboxId, int apiUserId, ApiUserContext userPermissions);
        HttpResponseMessage AddUserSendAsPermission(int mailboxId, ExchangeRecipientListDto input, int apiUserId, ApiUserContext userPermissions);
        HttpResponseMessage RemoveUserSendAsPermission(int mailboxId, ExchangeRecipientListDto input, int apiUserId, ApiUserContext userPermissions);
        HttpResponseMessage GetUserForwardingAddress(int mailboxId, int apiUserId, ApiUserContext userPermissions);
        HttpResponseMessage UpdateUserForwardingAddress(int mailboxId, ExchangeMailboxForwardingDto input, int apiUserId, ApiUserContext userPermissions);
        HttpResponseMessage GetResourceMailboxStatistics(int mailboxId, int apiUserId, ApiUserContext userPermissions);
        HttpResponseMessage GetAllListsOfUserMailbox(int mailboxId, int apiUserId, ApiUserContext userPermissions);
        HttpResponseMessage AddUserMailboxToList(int mailboxId, ExchangeRecipientListDto input, int apiUserId, ApiUserContext userPermissions);
        /// <summary>
        /// This is the only call in the group that takes no ApiUserContext.
        /// </summary>
        HttpResponseMessage RemoveUserMailboxFromList(int mailboxId, ExchangeRecipientListDto input, int apiUserId);
        /// <summary>
        /// A call that omits both flags passes isAdd false and isUpdate true.
        /// </summary>
        HttpResponseMessage AddDelegatesForResourceMailbox(int mailboxId, ExchangeRecipientListDto input, int apiUserId, ApiUserContext userPermissions, bool isAdd = false, bool isUpdate = true);
        /// <summary>
        /// withBookingSettings has no default, so each caller has to say whether booking settings
        /// come with the delegates.
        /// </summary>
        HttpResponseMessage GetDelegatesForResourceMailbox(int mailboxId, int apiUserId, ApiUserContext userPermissions, bool withBookingSettings);
        HttpResponseMessage RemoveDelegatesForResourceMailbox(int mailboxId, ExchangeRecipientListDto input, int apiUserId, ApiUserContext userPermissions);
        /// <summary>
        /// The bookIn and requestIn flags travel with the list, so this one method serves more than
        /// one policy list. The getter below takes only requestIn.
        /// </summary>
        HttpResponseMessage AddResourceMailboxRequestInPolicyUsers(int mailboxId, ExchangeRecipientListDto input, int apiUserId, ApiUserContext userPermissions, bool bookIn, bool requestIn);
        HttpResponseMessage GetResourceMailboxRequestInPolicyUsers(int mailboxId, int apiUserId, ApiUserContext userPermissions, bool requestIn);
        /// <summary>
        /// Takes the same pair of flags as the add, so a removal names the list the same way.
        /// </summary>
        HttpResponseMessage RemoveResourceMailboxRequestInPolicyUsers(int mailboxId, ExchangeRecipientListDto input, int apiUserId, ApiUserContext userPermissions, bool bookIn, bool requestIn);
        /// <summary>
        /// The anyone-request-in list has its own add, get and remove methods, which take no flags.
        /// </summary>
        HttpResponseMessage AddResourceMailboxAnyoneRequestInPolicyUsers(int mailboxId, ExchangeRecipientListDto input, int apiUserId, ApiUserContext userPermissions);
        HttpResponseMessage GetResourceMailboxAnyoneRequestInPolicyUsers(int mailboxId, int apiUserId, ApiUserContext userPermissions);
        HttpResponseMessage RemoveResourceMailboxAnyoneRequestInPolicyUsers(int mailboxId, ExchangeRecipientListDto input, int apiUserId, ApiUserContext userPermissions);
        /// <summary>
        /// Same names as the DTO-layer policy-settings members, but these take the mailbox id, user
        /// and permissions and answer HTTP.
        /// </summary>
        HttpResponseMessage UpdateResourceMaiboxPolicySettings(int mailboxId, ResourceMailboxPropertiesDto input, int apiUserId, ApiUserContext userPermissions);
        HttpResponseMessage GetResourceMaiboxPolicySettings(int mailboxId, int apiUserId, ApiUserContext userPermissions);
        #endregion
    }
}
