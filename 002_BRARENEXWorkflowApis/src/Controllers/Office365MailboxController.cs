/*
 * Exposes HTTP endpoints under office365/mailboxes that read and change a single Office 365
 * mailbox: details, statistics, general and advanced properties, password, archive, email
 * addresses, delegate and sender lists, memberships, litigation hold and ActiveSync policy. Every
 * per-mailbox action takes the mailbox id from the route and calls CanAccessO365Mailbox with it
 * first. Where the action has a DTO, it then copies the id into that DTO and passes the id or DTO
 * to the injected IOffice365MailboxTransaction. The transaction's result goes to RespondWithCode,
 * which produces the HttpResponseMessage. The list endpoint differs: it checks organization access
 * or host status before searching, and it can return ReplyForbidden without calling the
 * transaction.
 */
#region USING_DIRECTIVES

using System.Net.Http;
using System.Web.Http;
using AutoMapper;
using BRARENEX.Workflow.Apis.Attributes.Filters;
using BRARENEX.Workflow.Apis.Models.Exchange;
using BRARENEX.Workflow.Apis.Models.ExchangeServer;
using BRARENEX.Workflow.Apis.Models.Office365;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;

#endregion USING_DIRECTIVES

namespace BRARENEX.Workflow.Apis.Controllers
{
    /// <summary>
    /// Both class attributes apply to every action below, and the prefix is joined to each Route
    /// template. Route("{mailboxId:int:min(1)}/stats") therefore answers GET
    /// office365/mailboxes/42/stats with mailboxId = 42, and a segment of 0, -5 or "abc" matches no
    /// constrained route.
    /// </summary>
    [ValidateRights]
    [RoutePrefix("office365/mailboxes")]
    public class Office365MailboxController : BaseController
    {
        #region FIELDS

        /// <summary>
        /// Like the other transaction fields, this is readonly and assigned only in the
        /// constructor, so each controller instance keeps the same dependency objects for its whole
        /// lifetime.
        /// </summary>
        private readonly IUserPermissionsTransaction _userPermTransaction;
        /// <summary>
        /// Every mailbox read and change in this controller goes through this object. Each call
        /// receives either the route mailbox id or a DTO whose MailboxId was overwritten with that
        /// id just before the call.
        /// </summary>
        private readonly IOffice365MailboxTransaction _mailboxTransaction;
        private readonly IOrganizationTransaction _organizationTransaction;
        private readonly IQueuedOperationTransaction _queuedOperationTransaction;
        private readonly IServerResourcesReportTransaction _serverResourceTransaction;
        private readonly IServersTransaction _serversTransaction;

        #endregion FIELDS

        #region CONSTRUCTORS [1]

        /// <summary>
        /// The parameters arrive in a different order from the field declarations, and each is
        /// assigned to its field by name. Adding a dependency therefore needs a parameter, a
        /// readonly field and an assignment kept in step.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public Office365MailboxController(IOffice365MailboxTransaction imailboxTransaction
            , IUserPermissionsTransaction userPermTransaction
            , IOrganizationTransaction organizationTransaction
            , IServerResourcesReportTransaction serverResourceTransaction
            , IServersTransaction serversTransaction
            , IQueuedOperationTransaction queuedOperationTransaction)
        {
            // No null checks are made, so a null dependency is stored as given and only shows up
            // when an action dereferences the field.
            _mailboxTransaction = imailboxTransaction;
            _userPermTransaction = userPermTransaction;
            _organizationTransaction = organizationTransaction;
            _serverResourceTransaction = serverResourceTransaction;
            _serversTransaction = serversTransaction;
            _queuedOperationTransaction = queuedOperationTransaction;
        }

        #endregion CONSTRUCTORS [1]
        #region PUBLIC APIs

        /// <summary>
        /// Get a list of Office365Mailbox.
        /// For Office365 providers, If SkuId is returned and the license assignment is complete, then a SystemUserId is expected to be returned.
        /// Otherwise, if the license assignment job is in pending state, then a JobId is expected to be returned.
        /// </summary>
        /// <param name="exgMailboxId"></param>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [HttpGet]
        [Route("{exgMailboxId:int:min(1)}", Name = "GetOffice365MailboxDetails")]
        public HttpResponseMessage GetOffice365MailboxDetails(int exgMailboxId)
        {
            // The access check comes before the transaction call, so the details are only read
            // after CanAccessO365Mailbox has seen this id. The int:min(1) constraint means this
            // line is only reached with ids of 1 or more.
            CanAccessO365Mailbox(exgMailboxId);
            // The transaction's result is forwarded unchanged. Whether it carries a SystemUserId
            // or a JobId is decided inside GetO365MailboxDetails, not here.
            return RespondWithCode(_mailboxTransaction.GetO365MailboxDetails(exgMailboxId));
        }


        /// <summary>
        /// Get Exchange Mailboxusage and quota details. 
        /// </summary>
        /// <param name="mailboxId"></param>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [HttpGet]
        [Route("{mailboxId:int:min(1)}/stats")]
        public HttpResponseMessage GetUserStatistics(int mailboxId)
        {
            // Statistics follow the same guard-then-delegate order. Swapping the two lines would
            // query usage and quota before the caller's access to mailbox id is checked.
            CanAccessO365Mailbox(mailboxId);
            return RespondWithCode(_mailboxTransaction.GetUserStatistics(mailboxId));
        }

        /// <summary>
        /// Get Exchange Office 365 Mailbox general Properties. 
        /// </summary>
        /// <param name="mailboxId"></param>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [Route("{mailboxId:int:min(1)}/general-properties", Name = "GetOffice365MailboxGeneralProperties")]
        [HttpGet]
        public HttpResponseMessage GetOffice365MailboxGeneralProperties(int mailboxId)
        {
            // The route name given above is a plain string key, so code that builds links by name
            // depends on it staying unchanged even if the method is renamed.
            CanAccessO365Mailbox(mailboxId);
            return RespondWithCode(_mailboxTransaction.GetUserMailboxGeneralProperties(mailboxId));
        }

        /// <summary>
        /// Update Exchange Office 356 Mailbox General Properties
        /// </summary>
        /// <param name="mailboxId"></param>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [ValidateModel]
        [HttpPut]
        [Audit("Office365Mailbox", "UpdateExgMailboxGeneralProperties", "mailboxId", "")]
        [Route("{mailboxId:int:min(1)}/general-properties")]
        public HttpResponseMessage UpdateExgMailboxGeneralProperties(int mailboxId, UpdateUserGeneralPropertiesDto input)
        {
            // Access is judged on the id from the URL, never on any id the client placed in the
            // request body.
            CanAccessO365Mailbox(mailboxId);
            // Overwriting MailboxId with the route value ties the update to the mailbox that
            // passed the check, and any MailboxId in the JSON body is discarded. For PUT
            // office365/mailboxes/17/general-properties with a body MailboxId of 99, the
            // transaction receives 17.
            input.MailboxId = mailboxId;
            return RespondWithCode(_mailboxTransaction.UpdateUserMailboxGeneralProperties(input));
        }

        /// <summary>
        /// Change Exchange Office 365 Mailbox Password 
        /// </summary>
        /// <param name="mailboxId"></param>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [Route("{mailboxId:int:min(1)}/change-password")]
        [HttpPut]
        [ValidateModel]
        [Audit("Office365Mailbox", "ChangeUserMailboxPassword", "mailboxId", "")]
        public HttpResponseMessage ChangeUserMailboxPassword(int mailboxId, UserMailboxPasswordDto input)
        {
            // The password change is only sent on after the mailbox check, and it uses the same
            // route-over-body rule as the other updates.
            CanAccessO365Mailbox(mailboxId);
            // Apart from this id, the controller reads no property of the DTO; the whole object,
            // password included, is passed to ChangeUserMailboxPassword.
            input.MailboxId = mailboxId;
            return RespondWithCode(_mailboxTransaction.ChangeUserMailboxPassword(input));
        }

        /// <summary>
        /// Get a list of Exchange Office 365 Mailboxes
        /// </summary>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [Route("")]
        [HttpGet]
        public HttpResponseMessage GetAllExgMailboxs([FromUri] O365MailboxSearchDto searchDto)
        {
            // Web API may bind a [FromUri] complex type as null when no query values are sent, so
            // a fresh default search object is used then. This keeps the OrganizationId read below
            // from throwing.
            searchDto = searchDto ?? new O365MailboxSearchDto();
            // This has three outcomes. A positive OrganizationId runs the organization check and
            // then searches. A zero or negative value from a non-host caller returns
            // ReplyForbidden, and nothing is searched. A host with no positive OrganizationId
            // falls through and searches with no organization check applied here. For example,
            // ?OrganizationId=5 checks organization 5, and ?OrganizationId=0 from a non-host is
            // refused.
            if (searchDto.OrganizationId > 0)
                CanAccessO365Organization(searchDto.OrganizationId);
            else if (!IsHost)
                return ReplyForbidden();
            // Both the organization-scoped case and the host case end here, and every field bound
            // from the query string is passed on to GetAllO365Mailboxes.
            return RespondWithCode(_mailboxTransaction.GetAllO365Mailboxes(searchDto));
        }

        #endregion PUBLIC APIs

        #region PUBLIC APIs [USER MAILBOX ADVANCED PROPERTIES]

        /// <summary>
        /// Creates archive mailbox for the user
        /// </summary>
        /// <param name="mailboxId"></param>
        /// <param name="arcMbxDet"></param>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [HttpPost]
        [Audit("Office365Mailbox", "AddArchiveMailbox", "mailboxId", "")]
        [Route("{mailboxId:int:min(1)}/archive-mailbox")]
        [ValidateModel]
        public HttpResponseMessage AddArchiveMailbox(int mailboxId, CreateArchiveMailboxDto arcMbxDet)
        {
            // Creating an archive uses POST on archive-mailbox. Reading uses GET on the same path,
            // and enabling or disabling uses a separate enable-disable path.
            CanAccessO365Mailbox(mailboxId);
            // The route id replaces whatever MailboxId the body carried, so the archive is created
            // only for the mailbox that was just checked.
            arcMbxDet.MailboxId = mailboxId;
            return RespondWithCode(_mailboxTransaction.AddArchiveMailbox(arcMbxDet));
        }

        /// <summary>
        /// Gets the archive mailbox details.
        /// </summary>
        /// <param name="mailboxId"></param>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [Route("{mailboxId:int:min(1)}/archive-mailbox")]
        [HttpGet]
        public HttpResponseMessage GetArchiveMailboxSettings(int mailboxId)
        {
            CanAccessO365Mailbox(mailboxId);
            // Unlike most GET actions here, which pass the bare id, this one wraps it in a new
            // GetArchiveMailboxSettingsDto. Only MailboxId is set; any other property keeps its
            // default value.
            return RespondWithCode(_mailboxTransaction.GetArchiveMailboxSettings(new GetArchiveMailboxSettingsDto { MailboxId = mailboxId }));
        }

        /// <summary>
        /// updates the user mailbox archive status
        /// </summary>
        /// <param name="mailboxId"></param>
        /// <param name="arcMbxDet"></param>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [Route("{mailboxId:int:min(1)}/archive-mailbox/enable-disable")]
        [Audit("Office365Mailbox", "UpdateArchiveMailboxStatus", "mailboxId", "")]
        [HttpPut]
        [ValidateModel]
        public HttpResponseMessage UpdateArchiveMailboxStatus(int mailboxId, UpdateArchiveMailboxStatusDto arcMbxDet)
        {
            // Status changes have their own enable-disable sub-path with PUT, so they cannot be
            // confused with the POST that creates the archive.
            CanAccessO365Mailbox(mailboxId);
            // The id is copied after the check and before the call; reversing that order would not
            // change the value sent, but the check must still precede the transaction call.
            arcMbxDet.MailboxId = mailboxId;
            return RespondWithCode(_mailboxTransaction.UpdateArchiveMailboxStatus(arcMbxDet));
        }

        /// <summary>
        /// Get a list of Email Addresses assigned to the Exchange User Mailbox
        /// </summary>
        /// <param name="mailboxId"></param>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [HttpGet]
        [Route("{mailboxId:int:min(1)}/email-addresses")]
        public HttpResponseMessage GetUserMailboxEmailAddresses(int mailboxId)
        {
            // GET, POST, DELETE and PUT share the email-addresses template, and the HTTP verb
            // alone selects list, add, delete or set-primary. This action is the read.
            CanAccessO365Mailbox(mailboxId);
            return RespondWithCode(_mailboxTransaction.GetUserEmailAddresses(mailboxId));
        }

        /// <summary>
        /// Adds Email Address(es) to the Exchange User Mailbox
        /// </summary>
        /// <param name="mailboxId"></param>
        /// <param name="mbxDet"></param>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [ValidateModel]
        [Audit("Office365Mailbox", "AddUserMailboxEmailAddresses", "mailboxId", "")]
        [HttpPost]
        [Route("{mailboxId:int:min(1)}/email-addresses")]
        public HttpResponseMessage AddUserMailboxEmailAddresses(int mailboxId, AddUserMailboxEmailAddressDto mbxDet)
        {
            // Adding addresses is checked against the route id like every other write in this
            // controller.
            CanAccessO365Mailbox(mailboxId);
            // After this assignment, any MailboxId sent in the body is ignored by the transaction,
            // because it sees only the route value.
            mbxDet.MailboxId = mailboxId;
            return RespondWithCode(_mailboxTransaction.AddUserEmailAddresses(mbxDet));
        }

        /// <summary>
        /// Deletes Email Address(es) to the Exchange User Mailbox
        /// </summary>
        /// <param name="mailboxId"></param>
        /// <param name="mbxDet"></param>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [ValidateModel]
        [Audit("Office365Mailbox", "DeleteUserMailboxEmailAddresses", "mailboxId", "")]
        [HttpDelete]
        [Route("{mailboxId:int:min(1)}/email-addresses")]
        public HttpResponseMessage DeleteUserMailboxEmailAddresses(int mailboxId, [FromUri] DeleteUserMailboxEmailAddressDto mbxDet)
        {
            // This DELETE binds its DTO with [FromUri], from the query string, while the other
            // DELETE actions here use [FromBody]. The addresses to remove must therefore be sent
            // as query parameters on this route.
            CanAccessO365Mailbox(mailboxId);
            // The query string cannot redirect the delete to another mailbox, because its
            // MailboxId value is replaced here.
            mbxDet.MailboxId = mailboxId;
            return RespondWithCode(_mailboxTransaction.DeleteUserEmailAddresses(mbxDet));
        }

        /// <summary>
        /// Set email addresses as primary
        /// </summary>
        /// <param name="mailboxId"></param>
        /// <param name="mbxDet"></param>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [HttpPut]
        [Audit("Office365Mailbox", "SetPrimaryEmailAddresses", "mailboxId", "")]
        [Route("{mailboxId:int:min(1)}/email-addresses")]
        [ValidateModel]
        public HttpResponseMessage SetPrimaryEmailAddresses(int mailboxId, SetPrimaryEmailAddressDto mbxDet)
        {
            // PUT on email-addresses marks an address as primary; it does not replace the address
            // list the way a PUT might suggest.
            CanAccessO365Mailbox(mailboxId);
            // The route id is written into the DTO so that the primary address is set on the
            // checked mailbox.
            mbxDet.MailboxId = mailboxId;
            return RespondWithCode(_mailboxTransaction.SetPrimaryEmailAddress(mbxDet));
        }

        /// <summary>
        /// Get the list of user accounts that the user mailbox can send email on the behalf
        /// </summary>
        /// <param name="mailboxId"></param>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [HttpGet]
        [Route("{mailboxId:int:min(1)}/send-on-behalf")]
        public HttpResponseMessage GetUserSendOnBehalfUsers(int mailboxId)
        {
            // This returns the accounts that may send on this mailbox's behalf. The list is read
            // after the access check, like every read in this controller.
            CanAccessO365Mailbox(mailboxId);
            return RespondWithCode(_mailboxTransaction.GetUserSendOnBehalfUsers(mailboxId));
        }

        /// <summary>
        /// Add the list of user accounts that the user mailbox can send email on the behalf
        /// </summary>
        /// <param name="mailboxId"></param>
        /// <param name="mbxDet"></param>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [HttpPut]
        [Audit("Office365Mailbox", "AddUserSendOnBehalfUsers", "mailboxId", "")]
        [Route("{mailboxId:int:min(1)}/send-on-behalf")]
        [ValidateModel]
        public HttpResponseMessage AddUserSendOnBehalfUsers(int mailboxId, ExchangeRecipientListDto mbxDet)
        {
            // PUT on send-on-behalf adds entries, and removal is done by DELETE on the same path.
            // Both use ExchangeRecipientListDto, the same shape used here for the accepted,
            // rejected, full-access, send-as and membership lists.
            CanAccessO365Mailbox(mailboxId);
            // Because the DTO type is shared by many actions, the MailboxId override is what ties
            // each of them to the route mailbox, whatever list the request is editing.
            mbxDet.MailboxId = mailboxId;
            return RespondWithCode(_mailboxTransaction.AddUserSendOnBehalfUsers(mbxDet));
        }

        /// <summary>
        /// Removes send-on-behalf entries. The recipient list is read from the request body even
        /// though the verb is DELETE, so clients must send a body with this request.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [HttpDelete]
        [Route("{mailboxId:int:min(1)}/send-on-behalf")]
        [Audit("Office365Mailbox", "RemoveUserSendOnBehalfUsers", "mailboxId", "")]
        [ValidateModel]
        public HttpResponseMessage RemoveUserSendOnBehalfUsers(int mailboxId, [FromBody] ExchangeRecipientListDto mbxDet)
        {
            // The check uses the route id, and the body only supplies the recipients to remove.
            CanAccessO365Mailbox(mailboxId);
            // The route id is written into the DTO before removal so that
            // RemoveUserSendOnBehalfUsers acts on the checked mailbox.
            mbxDet.MailboxId = mailboxId;
            return RespondWithCode(_mailboxTransaction.RemoveUserSendOnBehalfUsers(mbxDet));
        }

        /// <summary>
        /// Get Office365 mailbox provider advanced properties
        /// </summary>
        /// <param name="mailboxId"></param>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [HttpGet]
        [Route("{mailboxId:int:min(1)}/advanced-properties", Name = "GetOffice365UserMailboxAdvancedProperties")]
        public HttpResponseMessage GetOffice365UserMailboxAdvancedProperties(int mailboxId)
        {
            // Advanced properties are read for the checked id. This route is named, like the
            // details and general-properties reads, so it can be found by that string name.
            CanAccessO365Mailbox(mailboxId);
            return RespondWithCode(_mailboxTransaction.GetUserMailboxAdvancedProperties(mailboxId));
        }

        /// <summary>
        /// Update Exchange Office 365 User Mailbox Advanced Properties
        /// </summary>
        /// <param name="mailboxId"></param>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [Audit("Office365Mailbox", "UpdateUserMailboxAdvancedProperties", "mailboxId", "")]
        [ValidateModel]
        [HttpPut]
        [Route("{mailboxId:int:min(1)}/advanced-properties")]
        public HttpResponseMessage UpdateUserMailboxAdvancedProperties(int mailboxId, UserMailboxAdvancedPropertiesDto input)
        {
            // Any change to the advanced properties is checked first against the mailbox in the
            // URL.
            CanAccessO365Mailbox(mailboxId);
            // The client-sent MailboxId in UserMailboxAdvancedPropertiesDto is replaced by the
            // route value before the update is handed on.
            input.MailboxId = mailboxId;
            return RespondWithCode(_mailboxTransaction.UpdateUserMailboxAdvancedProperties(input));
        }

        /// <summary>
        /// Get Accepted Senders only for Office 365
        /// </summary>
        /// <param name="mailboxId"></param>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [HttpGet]
        [Route("{mailboxId:int:min(1)}/accepted-senders")]
        public HttpResponseMessage GetUserAcceptedSenders(int mailboxId)
        {
            // This reads the list of senders the mailbox accepts, after the same access check.
            CanAccessO365Mailbox(mailboxId);
            return RespondWithCode(_mailboxTransaction.GetUserAcceptedSenders(mailboxId));
        }

        /// <summary>
        /// Add Accepted Senders only for Office 365
        /// </summary>
        /// <param name="mailboxId"></param>
        /// <param name="mbxDet"></param>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [Audit("Office365Mailbox", "AddUserAcceptedSenders", "mailboxId", "")]
        [ValidateModel]
        [Route("{mailboxId:int:min(1)}/accepted-senders")]
        [HttpPut]
        public HttpResponseMessage AddUserAcceptedSenders(int mailboxId, ExchangeRecipientListDto mbxDet)
        {
            // PUT adds accepted senders and DELETE on the same path removes them, both with an
            // ExchangeRecipientListDto.
            CanAccessO365Mailbox(mailboxId);
            // The route id wins over the body's id, so the senders are added to the checked
            // mailbox.
            mbxDet.MailboxId = mailboxId;
            return RespondWithCode(_mailboxTransaction.AddUserAcceptedSenders(mbxDet));
        }

        /// <summary>
        /// Remove Accepted Senders only for Office 365
        /// </summary>
        /// <param name="mailboxId"></param>
        /// <param name="mbxDet"></param>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [Audit("Office365Mailbox", "RemoveUserAcceptedSenders", "mailboxId", "")]
        [HttpDelete]
        [Route("{mailboxId:int:min(1)}/accepted-senders")]
        [ValidateModel]
        public HttpResponseMessage RemoveUserAcceptedSenders(int mailboxId, [FromBody] ExchangeRecipientListDto mbxDet)
        {
            // Removal reads its recipient list [FromBody] on a DELETE request, as the other list
            // removals here do, apart from email addresses.
            CanAccessO365Mailbox(mailboxId);
            // The route id is set before RemoveUserAcceptedSenders, so only the checked mailbox's
            // accepted senders change.
            mbxDet.MailboxId = mailboxId;
            return RespondWithCode(_mailboxTransaction.RemoveUserAcceptedSenders(mbxDet));
        }

        /// <summary>
        /// Get Rejected Senders only for Office 365
        /// </summary>
        /// <param name="mailboxId"></param>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [HttpGet]
        [Route("{mailboxId:int:min(1)}/rejected-senders")]
        public HttpResponseMessage GetUserRejectedSenders(int mailboxId)
        {
            // This reads the rejected-senders list, the counterpart of accepted-senders, for the
            // checked mailbox.
            CanAccessO365Mailbox(mailboxId);
            return RespondWithCode(_mailboxTransaction.GetUserRejectedSenders(mailboxId));
        }

        /// <summary>
        /// Add Rejected Senders only for Office 365
        /// </summary>
        /// <param name="mailboxId"></param>
        /// <param name="mbxDet"></param>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [ValidateModel]
        [Audit("Office365Mailbox", "AddUserRejectedSenders", "mailboxId", "")]
        [Route("{mailboxId:int:min(1)}/rejected-senders")]
        [HttpPut]
        public HttpResponseMessage AddUserRejectedSenders(int mailboxId, ExchangeRecipientListDto mbxDet)
        {
            // Adding rejected senders follows the same PUT-to-add pattern as accepted senders.
            CanAccessO365Mailbox(mailboxId);
            // The route value is copied into the shared recipient DTO so the add targets the
            // checked mailbox.
            mbxDet.MailboxId = mailboxId;
            return RespondWithCode(_mailboxTransaction.AddUserRejectedSenders(mbxDet));
        }

        /// <summary>
        /// Remove rejected senders only for Office 365
        /// </summary>
        /// <param name="mailboxId"></param>
        /// <param name="mbxDet"></param>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [Audit("Office365Mailbox", "RemoveUserRejectedSenders", "mailboxId", "")]
        [HttpDelete]
        [Route("{mailboxId:int:min(1)}/rejected-senders")]
        [ValidateModel]
        public HttpResponseMessage RemoveUserRejectedSenders(int mailboxId, [FromBody] ExchangeRecipientListDto mbxDet)
        {
            // Rejected senders are removed by DELETE with a body on the same path used to add
            // them.
            CanAccessO365Mailbox(mailboxId);
            // Overwriting MailboxId keeps the removal on the route mailbox even if the body names
            // another.
            mbxDet.MailboxId = mailboxId;
            return RespondWithCode(_mailboxTransaction.RemoveUserRejectedSenders(mbxDet));
        }

        /// <param name="mailboxId"></param>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [HttpGet]
        [Route("{mailboxId:int:min(1)}/full-access-permissions")]
        public HttpResponseMessage GetUserFullAccessPermission(int mailboxId)
        {
            // This reads the full-access permission list after the mailbox check. Its route has
            // the same int:min(1) constraint as the other actions.
            CanAccessO365Mailbox(mailboxId);
            return RespondWithCode(_mailboxTransaction.GetUserFullAccessPermission(mailboxId));
        }

        /// <summary>
        /// Grants full-access permission for the recipients in the body. PUT adds and DELETE
        /// removes, both on the full-access-permissions path.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [ValidateModel]
        [Audit("Office365Mailbox", "AddUserFullAccessPermission", "mailboxId", "")]
        [Route("{mailboxId:int:min(1)}/full-access-permissions")]
        [HttpPut]
        public HttpResponseMessage AddUserFullAccessPermission(int mailboxId, ExchangeRecipientListDto mbxDet)
        {
            // The check runs on the route id before any permission is granted.
            CanAccessO365Mailbox(mailboxId);
            // The route id replaces the body's id, so permissions are added only to the checked
            // mailbox.
            mbxDet.MailboxId = mailboxId;
            return RespondWithCode(_mailboxTransaction.AddUserFullAccessPermission(mbxDet));
        }

        /// <summary>
        /// Remove mailboxes user has full acces
        /// </summary>
        /// <param name="mailboxId"></param>
        /// <param name="mbxDet"></param>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [Audit("Office365Mailbox", "RemoveUserFullAccessPermission", "mailboxId", "")]
        [ValidateModel]
        [Route("{mailboxId:int:min(1)}/full-access-permissions")]
        [HttpDelete]
        public HttpResponseMessage RemoveUserFullAccessPermission(int mailboxId, [FromBody] ExchangeRecipientListDto mbxDet)
        {
            // Full-access removal also reads its list from the body on DELETE.
            CanAccessO365Mailbox(mailboxId);
            // The route mailbox id is enforced on the DTO before removal.
            mbxDet.MailboxId = mailboxId;
            return RespondWithCode(_mailboxTransaction.RemoveUserFullAccessPermission(mbxDet));
        }

        /// <summary>
        ///  Add the user mailboxes that the user can send email as other users
        /// </summary>
        /// <param name="mailboxId"></param>
        /// <param name="mbxDet"></param>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [ValidateModel]
        [Audit("Office365Mailbox", "AddUserSendAsPermission", "mailboxId", "")]
        [HttpPut]
        [Route("{mailboxId:int:min(1)}/send-as-permissions")]
        public HttpResponseMessage AddUserSendAsPermission(int mailboxId, ExchangeRecipientListDto mbxDet)
        {
            // Send-as grants use PUT on send-as-permissions, after the same access check.
            CanAccessO365Mailbox(mailboxId);
            // The shared DTO receives the route id, so the send-as grant applies to the checked
            // mailbox.
            mbxDet.MailboxId = mailboxId;
            return RespondWithCode(_mailboxTransaction.AddUserSendAsPermission(mbxDet));
        }

        /// <summary>
        /// Remove the list of user mailboxes that the user can sent email as other user
        /// </summary>
        /// <param name="mailboxId"></param>
        /// <param name="mbxDet"></param>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [Route("{mailboxId:int:min(1)}/send-as-permissions")]
        [HttpDelete]
        [ValidateModel]
        [Audit("Office365Mailbox", "RemoveUserSendAsPermission", "mailboxId", "")]
        public HttpResponseMessage RemoveUserSendAsPermission(int mailboxId, [FromBody] ExchangeRecipientListDto mbxDet)
        {
            // Send-as removal uses DELETE with a body on the path used to grant it.
            CanAccessO365Mailbox(mailboxId);
            // Setting MailboxId here stops a body value from steering removal to another mailbox.
            mbxDet.MailboxId = mailboxId;
            return RespondWithCode(_mailboxTransaction.RemoveUserSendAsPermission(mbxDet));
        }

        /// <summary>
        /// Ge the list of users that the user sent email as them
        /// </summary>
        /// <param name="mailboxId"></param>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [Route("{mailboxId:int:min(1)}/send-as-permissions")]
        [HttpGet]
        public HttpResponseMessage GetUserSendAsPermission(int mailboxId)
        {
            // The send-as list is read with GET on the same path where PUT adds and DELETE
            // removes.
            CanAccessO365Mailbox(mailboxId);
            return RespondWithCode(_mailboxTransaction.GetUserSendAsPermission(mailboxId));
        }

        /// <summary>
        /// Get the forwarding address for Office 365 user mailbox
        /// </summary>
        /// <param name="mailboxId"></param>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [HttpGet]
        [Route("{mailboxId:int:min(1)}/forwarding-address")]
        public HttpResponseMessage GetUserForwardingAddress(int mailboxId)
        {
            // This returns the mailbox's forwarding settings after the access check.
            CanAccessO365Mailbox(mailboxId);
            return RespondWithCode(_mailboxTransaction.GetUserForwardingAddress(mailboxId));
        }

        /// <summary>
        /// Update forwarding address Settings for user mailbox
        /// </summary>
        /// <param name="mailboxId"></param>
        /// <param name="mbxDet"></param>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [HttpPut]
        [Audit("Office365Mailbox", "UpdateUserForwardingAddress", "mailboxId", "")]
        [ValidateModel]
        [Route("{mailboxId:int:min(1)}/forwarding-address")]
        public HttpResponseMessage UpdateUserForwardingAddress(int mailboxId, ExchangeMailboxForwardingDto mbxDet)
        {
            // A forwarding change is a single PUT with an ExchangeMailboxForwardingDto, not the
            // add and remove pair used for recipient lists.
            CanAccessO365Mailbox(mailboxId);
            // The route id is written into the forwarding DTO so the new settings apply to the
            // checked mailbox.
            mbxDet.MailboxId = mailboxId;
            return RespondWithCode(_mailboxTransaction.UpdateUserForwardingAddress(mbxDet));
        }

        /// <summary>
        /// Get the distribution lists that user mailbox subscribed to
        /// </summary>
        /// <param name="mailboxId"></param>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [Route("{mailboxId:int:min(1)}/memberships")]
        [HttpGet]
        public HttpResponseMessage GetAllListsOfUserMailbox(int mailboxId)
        {
            // This lists the lists the mailbox belongs to; the id is checked first, as in every
            // other per-mailbox read.
            CanAccessO365Mailbox(mailboxId);
            return RespondWithCode(_mailboxTransaction.GetAllListsOfUserMailbox(mailboxId));
        }

        /// <summary>
        /// Add user mailbox to the list
        /// </summary>
        /// <param name="mailboxId"></param>
        /// <param name="input"></param>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [HttpPut]
        [Audit("Office365Mailbox", "AddUserMailboxToList", "mailboxId", "")]
        [ValidateModel]
        [Route("{mailboxId:int:min(1)}/memberships")]
        public HttpResponseMessage AddUserMailboxToList(int mailboxId, ExchangeRecipientListDto input)
        {
            // PUT adds the mailbox to the lists named in the body, and DELETE on memberships
            // removes it.
            CanAccessO365Mailbox(mailboxId);
            // The route value replaces the body's MailboxId, so the mailbox that joins is always
            // the one in the URL.
            input.MailboxId = mailboxId;
            return RespondWithCode(_mailboxTransaction.AddUserMailboxToList(input));
        }

        /// <summary>
        /// Remove user mailboxfrom list
        /// </summary>
        /// <param name="mailboxId"></param>
        /// <param name="input"></param>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [Route("{mailboxId:int:min(1)}/memberships")]
        [HttpDelete]
        [ValidateModel]
        [Audit("Office365Mailbox", "RemoveUserMailboxFromList", "mailboxId", "")]
        public HttpResponseMessage RemoveUserMailboxFromList(int mailboxId, [FromBody] ExchangeRecipientListDto input)
        {
            // Leaving lists reads the recipient list from the body on DELETE and checks the route
            // id first.
            CanAccessO365Mailbox(mailboxId);
            // The route id is enforced on the DTO before RemoveUserMailboxFromList runs.
            input.MailboxId = mailboxId;
            return RespondWithCode(_mailboxTransaction.RemoveUserMailboxFromList(input));
        }

        #endregion PUBLIC APIs [USER MAILBOX ADVANCED PROPERTIES]
        #region PUBLIC APIs [LITIGATION HOLD]
        /// <summary>
        /// Get Litigation hold settings
        /// </summary>
        /// <param name="mailboxId"></param>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [Route("{mailboxId:int:min(1)}/litigation-hold")]
        [HttpGet]
        public HttpResponseMessage GetMailboxLitigationHoldSettings(int mailboxId)
        {
            // Litigation hold settings are read with the bare id after the check.
            CanAccessO365Mailbox(mailboxId);
            return RespondWithCode(_mailboxTransaction.GetMailboxLitigationHoldSettings(mailboxId));
        }

        /// <summary>
        /// Update Litigation hold settings
        /// </summary>
        /// <param name="mailboxId"></param>
        /// <param name="mbxLitigationHoldSettingsDto"></param>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [Route("{mailboxId:int:min(1)}/litigation-hold")]
        [HttpPut]
        [Audit("Office365Mailbox", "UpdateMailboxLitigationHoldSettings", "mailboxId", "")]
        [ValidateModel]
        public HttpResponseMessage UpdateMailboxLitigationHoldSettings(int mailboxId, LitigationHoldSettingsDto mbxLitigationHoldSettingsDto)
        {
            // Updating litigation hold checks the route mailbox before anything is passed on.
            CanAccessO365Mailbox(mailboxId);
            // Copying the id into LitigationHoldSettingsDto ties the hold change to the checked
            // mailbox rather than to any id in the body.
            mbxLitigationHoldSettingsDto.MailboxId = mailboxId;
            return RespondWithCode(_mailboxTransaction.UpdateMailboxLitigationHoldSettings(mbxLitigationHoldSettingsDto));
        }
        #endregion PUBLIC APIs [LITIGATION HOLD]
        #region GET ASYNCPOLICY
        /// <summary>
        /// Update Exchange Office 365 Mailbox ASync policy
        /// </summary>
        /// <param name="exgMailboxId"></param>
        /// <returns>HttpResponseMessage</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [Route("{exgMailboxId}/async-policies")]
        [ValidateModel]
        [Audit("Office365Mailbox", "UpdateExgMailboxASyncPolicy", "exgMailboxId", "input.ActiveSyncMailboxPolicy")]
        [HttpPut]
        public HttpResponseMessage UpdateExgMailboxASyncPolicy(int exgMailboxId, UpdateMailboxASyncDto input)
        {
            // These two ActiveSync routes use {exgMailboxId} with no int or min(1) constraint,
            // unlike the rest. The template matches any segment, conversion to int happens during
            // parameter binding, and a value such as 0 can reach CanAccessO365Mailbox here.
            CanAccessO365Mailbox(exgMailboxId);
            // The Audit strings on this action name exgMailboxId and input.ActiveSyncMailboxPolicy
            // literally. The compiler does not check string contents, so renaming the parameter or
            // that DTO property leaves them stale.
            input.MailboxId = exgMailboxId;
            // The policy update receives the DTO with the route id already set, after the access
            // check.
            return RespondWithCode(_mailboxTransaction.UpdateO365MailboxASyncPolicy(input));
        }

        /// <summary>
        /// Get Exchange Office 356 ASyncPolicy
        /// </summary>
        /// <param name="exgMailboxId"></param>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [Route("{exgMailboxId}/async-policies", Name = "GetOffice365MailboxASyncPolicy")]
        [HttpGet]
        public HttpResponseMessage GetOffice365MailboxASyncPolicy(int exgMailboxId)
        {
            // The access check runs on the unconstrained route id before the policy is read.
            CanAccessO365Mailbox(exgMailboxId);
            // As with the archive settings read, the id is wrapped in a new
            // GetExgMailboxASyncPolicyDto. Only MailboxId is set, and other properties keep their
            // defaults.
            return RespondWithCode(_mailboxTransaction.GetO365MailboxASyncPolicy(new GetExgMailboxASyncPolicyDto { MailboxId = exgMailboxId }));
        }
        #endregion
    }
}
