/*
 * Exposes HTTP endpoints under exchange/resource-mailboxes for creating, reading, changing and
 * deleting Exchange resource mailboxes and their settings: archive mailbox, general and advanced
 * properties, email addresses, sender lists, permissions, forwarding, memberships, delegates and
 * booking policies. Nearly every action is a one-line pass-through. It forwards the route id and
 * the bound body to a method on the resource mailbox transaction, adds the caller id and
 * permissions inherited from BaseController, and wraps the returned value with ResponseMessage.
 * Only the create action does more: it first asks ResourceConfigHelper whether to go on, then
 * builds its own success response from the transaction's status and result. Rights checks, model
 * validation and audit entries are declared through attributes rather than written in the method
 * bodies.
 */
using BRARENEX.Workflow.Apis.Attributes;
using BRARENEX.Workflow.Apis.Attributes.Filters;
using BRARENEX.Workflow.Apis.Helpers;
using BRARENEX.Workflow.Apis.Models.Error;
using System.Linq;
using BRARENEX.Workflow.Apis.Models.Exchange;
using BRARENEX.Workflow.Apis.Models;
using System.Web.Http;
using BRARENEX.Workflow.Apis.Models.ExchangeServer;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;
using BRARENEX.Workflow.Core.DBIContext;
using System.Net.Http;
using BRARENEX.Workflow.Core.Resource_Config;

namespace BRARENEX.Workflow.Apis.Controllers
{
    /// <summary>
    /// The prefix is joined to each action's Route template, so an empty template maps to the
    /// collection URL itself and the {exgMailboxId} and {mailboxId} templates map below it.
    /// ValidateRights is declared once on the class, so it applies to every action here rather than
    /// being repeated per method.
    /// </summary>
    [RoutePrefix("exchange/resource-mailboxes")]
    [ValidateRights]
    public class ExchangeResourceMailboxController : BaseController
    {
        readonly IUserPermissionsTransaction _userPermTransaction;
        readonly IExgMailboxTransaction _imailboxTransaction;
        /// <summary>
        /// The transaction that every action delegates to. Some actions also read its state
        /// directly: OrganizationId in the details and delete calls, and ApiStatus and restResult
        /// after a create. Those reads see whatever the object holds at that moment.
        /// </summary>
        readonly IExchangeResourceMailboxTransaction _exgResourceMailboxTransaction;
        readonly IOrganizationTransaction _organizationTransaction;
        /// <summary>
        /// Used only by the create action, which hands it to
        /// ResourceConfigHelper.IsExchangeResourceMailbox together with the organization id from
        /// the request body.
        /// </summary>
        readonly IExgConfTransaction _exchangeTransaction;

        /// <summary>
        /// Receives the five transactions by constructor injection and stores them in readonly
        /// fields, so each reference is fixed for the life of the controller instance.
        /// </summary>
        public ExchangeResourceMailboxController(IExgMailboxTransaction imailboxTransaction,
            IUserPermissionsTransaction userPermTransaction, IExchangeResourceMailboxTransaction exgResourceMailboxTransaction,
            IOrganizationTransaction organizationTransaction, IExgConfTransaction exchangeTransaction)
        {
            _userPermTransaction = userPermTransaction;
            _imailboxTransaction = imailboxTransaction;
            _exgResourceMailboxTransaction = exgResourceMailboxTransaction;
            _organizationTransaction = organizationTransaction;
            _exchangeTransaction = exchangeTransaction;
        }

        /// <summary>
        /// POST to the collection URL creates a resource mailbox. Its Audit attribute names no
        /// route parameter, since no mailbox id exists before the call, and points at
        /// input.DisplayName instead.
        /// </summary>
        [Route("")]
        [HttpPost]
        [Audit("ExchangeResourceMailbox", "AddExchangeResourceMailbox", "", "input.DisplayName")]
        [ValidateModel]
        public HttpResponseMessage AddExchangeResourceMailbox(ExchangeResourceMailboxDto input)
        {
            // One variable holds first the precheck result and then the add result; whichever is
            // returned depends on the checks below.
            HttpResponseMessage response;
            // Precheck. The helper returns a ready response to send back when creation must not go
            // ahead, or null to continue. The organization id is taken from the body and cast to
            // int before the helper runs.
            response = ResourceConfigHelper.IsExchangeResourceMailbox(_exchangeTransaction, (int)input.OrganizationId);
            // Any non-null precheck response ends the request here, before the add transaction is
            // called, so nothing is created in that case.
            if (response != null)
            {
                return response;
            }
            // Performs the creation with the caller id and permissions. The returned response is
            // sent back only on failure; on success a new response is built from the transaction's
            // state instead.
            response = _exgResourceMailboxTransaction.AddExchangeResourceMailbox(input, ConditionalApiUserId, UserPermissions);
            // Success is judged by ApiStatus.ErrorMessage being null as read after the add, not by
            // the response value the add returned. The check must therefore stay after the add
            // call.
            if (_exgResourceMailboxTransaction.ApiStatus.ErrorMessage == null) {
                // Builds a Success body whose only field is the ID, derived from restResult["ID"]
                // through GetIDValue, and uses the status code recorded in ApiStatus. For example,
                // if ApiStatus.StatusCode is Created, the client receives Created with just that
                // ID in the body.
                return Request.CreateResponse(_exgResourceMailboxTransaction.ApiStatus.StatusCode, new BRARENEX.Workflow.Apis.Models.Success { ID = ResourceConfigHelper.GetIDValue(_exgResourceMailboxTransaction.restResult["ID"]) });

            }
            else
            {
                // On error the transaction's own response goes back as it is, so its status and
                // error content reach the client unchanged.
                return response;
            }


        }

        /// <summary>
        /// Get Resource Mailbox Details By exgMailboxId
        /// </summary>
        /// <param name="exgMailboxId"></param>
        /// <returns></returns>
        [Route("{exgMailboxId:int:min(1)}", Name = "GetResourceMailboxDetails")]
        [HttpGet]
        public HttpResponseMessage GetResourceMailboxDetails(int exgMailboxId)
        {
            // The organization id comes from the transaction's OrganizationId property, not from
            // the request, and is cast to int. The min(1) constraint means a URL with an id of
            // zero or less never matches this route. The route name lets other code build a link
            // to this URL by name.
            return ResponseMessage(_exgResourceMailboxTransaction.GetExchangeResourceMailboxByExgMailboxId(exgMailboxId, ConditionalApiUserId, (int)_exgResourceMailboxTransaction.OrganizationId, UserPermissions));
        }

        /// <summary>
        /// Get All Resource Mailboxes
        /// </summary>
        /// <param name="searchDto"></param>
        /// <returns></returns>
        [Route("")]
        [HttpGet]
        [ValidateModel]
        public HttpResponseMessage GetAllExchangeResourceMailboxs([FromUri]ExchangeResourceMailboxSearchDto searchDto)
        {
            // [FromUri] binds the search criteria from the query string, and ValidateModel applies
            // to them. The DTO is passed on unchanged, so any filtering or paging is left to the
            // transaction.
            return ResponseMessage(_exgResourceMailboxTransaction.GetAllExchangeResourceMailboxes(searchDto,ConditionalApiUserId,UserPermissions));
        }

        /// <summary>
        /// Enable or Disable Existing Resource Mailbox
        /// </summary>
        /// <param name="exgMailboxId"></param>
        /// <param name="input"></param>
        /// <returns></returns>
        [Route("{exgMailboxId:int:min(1)}/enable-disable")]
        [HttpPut]
        [ValidateModel]
        [Audit("ExchangeResourceMailbox", "UpdateExchangeResourceMailbox", "exgMailboxId", "")]
        public HttpResponseMessage UpdateExchangeResourceMailbox(int exgMailboxId, ExgMailboxEnableDisableDto input)
        {
            // The enable or disable choice travels in the bound input. The trailing null fills the
            // transaction method's fifth parameter.
            return ResponseMessage(_exgResourceMailboxTransaction.UpdateExchangeResourceMailbox(exgMailboxId,input, ConditionalApiUserId, UserPermissions, null));
        }

        /// <summary>
        ///  Delete Exchange Resource Mailbox
        /// </summary>
        /// <param name="exgMailboxId"></param>
        /// <returns></returns>
        [Route("{exgMailboxId:int:min(1)}")]
        [HttpDelete]
        [Audit("ExchangeResourceMailbox", "DeleteExchangeResourceMailbox", "exgMailboxId", "")]
        public HttpResponseMessage DeleteExchangeResourceMailbox(int exgMailboxId)
        {
            // Like the details GET, this takes the organization id from the transaction rather
            // than from the request. No body is read; the route id alone selects the mailbox.
            return ResponseMessage(_exgResourceMailboxTransaction.DeleteExchangeResourceMailbox(exgMailboxId, ConditionalApiUserId, (int)_exgResourceMailboxTransaction.OrganizationId, UserPermissions));
        }

        /// <summary>
        /// The archive-mailbox path carries three verbs: POST calls AddArchiveMailbox, GET calls
        /// GetArchiveMailboxSettings and PUT calls UpdateArchiveMailbox. Enabling or disabling the
        /// archive has its own enable-disable subpath.
        /// </summary>
        [Route("{mailboxId:int:min(1)}/archive-mailbox")]
        [HttpPost]
        [ValidateModel]
        [Audit("ExchangeResourceMailbox", "AddArchiveResourceMailbox", "mailboxId", "")]
        public HttpResponseMessage AddArchiveResourceMailbox(int mailboxId, CreateArchiveMailboxDto arcMbxDet)
        {
            // The archive details body goes to AddArchiveMailbox as bound, together with the
            // caller context.
            return ResponseMessage(_exgResourceMailboxTransaction.AddArchiveMailbox(mailboxId, arcMbxDet, ConditionalApiUserId, UserPermissions));
        }

        [Route("{mailboxId:int:min(1)}/archive-mailbox")]
        [HttpGet]
        public HttpResponseMessage GetArchiveResourceMailboxSettings(int mailboxId)
        {
            // No body is read here. The mailbox id from the route and the caller context are all
            // the settings lookup receives.
            return ResponseMessage(_exgResourceMailboxTransaction.GetArchiveMailboxSettings(mailboxId, ConditionalApiUserId, UserPermissions));
        }

        [Route("{mailboxId:int:min(1)}/archive-mailbox")]
        [HttpPut]
        [ValidateModel]
        [Audit("ExchangeResourceMailbox", "UpdateArchiveResourceMailbox", "mailboxId", "")]
        public HttpResponseMessage UpdateArchiveResourceMailbox(int mailboxId, UpdateArchiveMailboxDto arcMbxDet)
        {
            // Same URL as the archive POST. Web API picks this action by the PUT verb, and the
            // update DTO type differs from the create one.
            return ResponseMessage(_exgResourceMailboxTransaction.UpdateArchiveMailbox(mailboxId, arcMbxDet, ConditionalApiUserId, UserPermissions));
        }

        /// <summary>
        /// This path is separate from the plain archive PUT, so a status change does not require
        /// sending the full archive settings.
        /// </summary>
        [Route("{mailboxId:int:min(1)}/archive-mailbox/enable-disable")]
        [HttpPut]
        [ValidateModel]
        [Audit("ExchangeResourceMailbox", "UpdateArchiveResourceMailboxStatus", "mailboxId", "arcMbxDet.IsDisabledArchiveMailbox")]
        public HttpResponseMessage UpdateArchiveResourceMailboxStatus(int mailboxId, UpdateArchiveMailboxStatusDto arcMbxDet)
        {
            // Only the IsDisabledArchiveMailbox flag from the body is passed on. The Audit
            // attribute names the same field next to the mailbox id.
            return ResponseMessage(_exgResourceMailboxTransaction.UpdateArchiveMailboxStatus(mailboxId, arcMbxDet.IsDisabledArchiveMailbox, ConditionalApiUserId, UserPermissions));
        }

        [Route("{mailboxId:int:min(1)}/general-properties")]
        [HttpPut]
        [ValidateModel]
        [Audit("ExchangeResourceMailbox", "UpdateExchangeResourceMailboxGeneralProperties", "exgMailboxId", "")]
        public HttpResponseMessage UpdateExchangeResourceMailboxGeneralProperties(int mailboxId, UpdateUserGeneralPropertiesDto input)
        {
            // The general-properties body is forwarded as bound, with the caller id and
            // permissions.
            return ResponseMessage(_exgResourceMailboxTransaction.UpdateExchangeResourceMailboxGeneralProperties(mailboxId, input, ConditionalApiUserId, UserPermissions));
        }

        /// <summary>
        /// Get the resource mailbox general Properties by mailboxId
        /// </summary>
        /// <param name="mailboxId"></param>
        /// <returns></returns>
        [Route("{mailboxId:int:min(1)}/general-properties", Name = "GetExchangeResourceMailboxGeneralProperties")]
        [HttpGet]
        public HttpResponseMessage GetExchangeResourceMailboxGeneralProperties(int mailboxId)
        {
            // The route name GetExchangeResourceMailboxGeneralProperties lets other code build a
            // link to this URL by name.
            return ResponseMessage(_exgResourceMailboxTransaction.GetExchangeResourceMailboxGeneralProperties(mailboxId, ConditionalApiUserId, UserPermissions));
        }

        /// <summary>
        /// GET and PUT share the advanced-properties path. This GET also has a route name for link
        /// generation.
        /// </summary>
        [Route("{mailboxId:int:min(1)}/advanced-properties", Name = "GetExchangeResourceMailboxAdvancedProperties")]
        [HttpGet]
        public HttpResponseMessage GetExchangeResourceMailboxAdvancedProperties(int mailboxId)
        {
            return ResponseMessage(_exgResourceMailboxTransaction.GetResourceMailboxAdvancedProperties(mailboxId, ConditionalApiUserId, UserPermissions));
        }
         
        [Route("{mailboxId:int:min(1)}/advanced-properties")]
        [HttpPut]
        [ValidateModel]
        [Audit("ExchangeResourceMailbox", "UpdateExchangeResourceMailboxAdvancedProperties", "mailboxId", "")]
        public HttpResponseMessage UpdateExchangeResourceMailboxAdvancedProperties(int mailboxId, UserMailboxAdvancedPropertiesDto input)
        {
            // The advanced-properties body is handed as bound to the resource-mailbox update
            // method along with the caller context.
            return ResponseMessage(_exgResourceMailboxTransaction.UpdateExchangeResourceMailboxAdvancedProperties(mailboxId, input, ConditionalApiUserId, UserPermissions));

        }

        /// <summary>
        /// GET, POST, DELETE and PUT share the email-addresses path. They list, add, remove and set
        /// the primary address respectively.
        /// </summary>
        [Route("{mailboxId:int:min(1)}/email-addresses")]
        [HttpGet]
        public HttpResponseMessage GetResourceMailboxEmailAddresses(int mailboxId)
        {
            // Returns the addresses the transaction reports for the mailbox. No body or query is
            // read.
            return ResponseMessage(_exgResourceMailboxTransaction.GetExchangeResourceMailEmailAddresses(mailboxId, ConditionalApiUserId, UserPermissions));
        }

        [Route("{mailboxId:int:min(1)}/email-addresses")]
        [HttpPost]
        [ValidateModel]
        [Audit("ExchangeResourceMailbox", "AddResourceMailboxEmailAddresses", "mailboxId", "mbxDet.EmailAddress")]
        public HttpResponseMessage AddResourceMailboxEmailAddresses(int mailboxId, AddUserMailboxEmailAddressDto mbxDet)
        {
            // Only the EmailAddress string is taken from the body. The DTO object itself is not
            // passed to the transaction.
            return ResponseMessage(_exgResourceMailboxTransaction.AddResourceMailboxEmailAddresses(mailboxId, mbxDet.EmailAddress, ConditionalApiUserId, UserPermissions));
        }

        /// <summary>
        /// DELETE binds its DTO from the query string through [FromUri], unlike the recipient-list
        /// deletions further down, which read a body. Clients pass the address as a query parameter
        /// named after the EmailAddress property.
        /// </summary>
        [Route("{mailboxId:int:min(1)}/email-addresses")]
        [HttpDelete]
        [ValidateModel]
        [Audit("ExchangeResourceMailbox", "DeleteResourceMailboxEmailAddresses", "mailboxId", "mbxDet.EmailAddress")]
        public HttpResponseMessage DeleteResourceMailboxEmailAddresses(int mailboxId, [FromUri]DeleteUserMailboxEmailAddressDto mbxDet)
        {
            // As with the add, only the single address string is forwarded for removal.
            return ResponseMessage(_exgResourceMailboxTransaction.DeleteResourceMailboxEmailAddresses(mailboxId, mbxDet.EmailAddress, ConditionalApiUserId, UserPermissions));

        }

        /// <summary>
        /// PUT on this path does not add an address. It calls SetPrimaryEmailAddresses with the
        /// given address.
        /// </summary>
        [Route("{mailboxId:int:min(1)}/email-addresses")]
        [HttpPut]
        [ValidateModel]
        [Audit("ExchangeResourceMailbox", "SetPrimaryEmailAddresses", "mailboxId", "mbxDet.EmailAddress")]
        public HttpResponseMessage SetPrimaryEmailAddresses(int mailboxId, SetPrimaryEmailAddressDto mbxDet)
        {
            // The address in the body is passed alone, so one call changes at most the one address
            // it names.
            return ResponseMessage(_exgResourceMailboxTransaction.SetPrimaryEmailAddresses(mailboxId, mbxDet.EmailAddress, ConditionalApiUserId, UserPermissions));
        }

        /// <summary>
        /// GET reads the send-on-behalf recipients, PUT calls AddSendOnBehalfUsers and DELETE calls
        /// RemoveSendOnBehalfUsers, all on the same path.
        /// </summary>
        [Route("{mailboxId:int:min(1)}/send-on-behalf")]
        [HttpGet]
        [ValidateModel]
        public HttpResponseMessage GetResourceMailboxSendOnBehalfUsers(int mailboxId)
        {
            return ResponseMessage(_exgResourceMailboxTransaction.GetSendOnBehalfUsers(mailboxId, ConditionalApiUserId, UserPermissions));
        }

        [Route("{mailboxId:int:min(1)}/send-on-behalf")]
        [HttpPut]
        [ValidateModel]
        [Audit("ExchangeResourceMailbox", "AddResourceMailboxSendOnBehalfUsers", "mailboxId", "")]
        public HttpResponseMessage AddResourceMailboxSendOnBehalfUsers(int mailboxId, ExchangeRecipientListDto mbxDet)
        {
            // The whole recipient list DTO is forwarded, so one request can carry several
            // recipients.
            return ResponseMessage(_exgResourceMailboxTransaction.AddSendOnBehalfUsers(mailboxId, mbxDet, ConditionalApiUserId, UserPermissions));
            
        }

        [Route("{mailboxId:int:min(1)}/send-on-behalf")]
        [HttpDelete]
        [ValidateModel]
        [Audit("ExchangeResourceMailbox", "RemoveResourceMailboxSendOnBehalfUsers", "mailboxId", "")]
        public HttpResponseMessage RemoveResourceMailboxSendOnBehalfUsers(int mailboxId, [FromBody]ExchangeRecipientListDto mbxDet)
        {
            // The DELETE reads the recipient list from the request body, marked [FromBody], so
            // clients must send a body with this DELETE.
            return ResponseMessage(_exgResourceMailboxTransaction.RemoveSendOnBehalfUsers(mailboxId, mbxDet, ConditionalApiUserId, UserPermissions));
            
        }
        
        ///<summary>
        ///  Get Resource Mailbox Accepted Senders
        /// </summary>
        /// <param name="mailboxId"></param>
        /// <returns></returns>
        [Route("{mailboxId:int:min(1)}/accepted-senders")]
        [HttpGet]
        [ValidateModel]
        public HttpResponseMessage GetResourceMailboxAcceptedSenders(int mailboxId)
        {
            // Accepted and rejected senders share one read method. The trailing true is passed
            // here, and the rejected-senders GET passes false to the same method.
            return ResponseMessage(_exgResourceMailboxTransaction.GetAcceptedSenders(mailboxId, ConditionalApiUserId, UserPermissions,true));
        }
        ///<summary>
        ///  Add Resource Mailbox Accepted Senders
        /// </summary>
        /// <param name="mailboxId"></param>
        /// <param name="mbxDet"></param>
        /// <returns></returns>
        [Route("{mailboxId:int:min(1)}/accepted-senders")]
        [HttpPut]
        [ValidateModel]
        [Audit("ExchangeResourceMailbox", "AddResourceMailboxAcceptedSenders", "mailboxId", "")]
        public HttpResponseMessage AddResourceMailboxAcceptedSenders(int mailboxId, ExchangeRecipientListDto mbxDet)
        {
            // Adding uses the dedicated AddAcceptedSenders method; only the read is shared with
            // the rejected list.
            return ResponseMessage(_exgResourceMailboxTransaction.AddAcceptedSenders(mailboxId, mbxDet, ConditionalApiUserId, UserPermissions));

        }
        ///<summary>
        ///  Remove Resource Mailbox Accepted Senders
        /// </summary>
        /// <param name="mailboxId"></param>
        /// <param name="mbxDet"></param>
        /// <returns></returns>
        [Route("{mailboxId:int:min(1)}/accepted-senders")]
        [HttpDelete]
        [ValidateModel]
        [Audit("ExchangeResourceMailbox", "RemoveResourceMailboxAcceptedSenders", "mailboxId", "")]
        public HttpResponseMessage RemoveResourceMailboxAcceptedSenders(int mailboxId, [FromBody]ExchangeRecipientListDto mbxDet)
        {
            // The DELETE carries its recipient list in the body, as on the other recipient
            // removals in this controller.
            return ResponseMessage(_exgResourceMailboxTransaction.RemoveAcceptedSenders(mailboxId, mbxDet, ConditionalApiUserId, UserPermissions));
        }

        /// <summary>
        /// GET, PUT and DELETE on rejected-senders mirror the accepted-senders trio.
        /// </summary>
        [Route("{mailboxId:int:min(1)}/rejected-senders")]
        [HttpGet]
        public HttpResponseMessage GetResourceMailboxRejectedSenders(int mailboxId)
        {
            // This also calls GetAcceptedSenders, with false as the final flag. That flag alone
            // separates this result from the accepted-senders GET.
            return ResponseMessage(_exgResourceMailboxTransaction.GetAcceptedSenders(mailboxId, ConditionalApiUserId, UserPermissions,false));
        }

        [Route("{mailboxId:int:min(1)}/rejected-senders")]
        [HttpPut]
        [ValidateModel]
        [Audit("ExchangeResourceMailbox", "AddResourceMailboxRejectedSenders", "mailboxId", "")]
        public HttpResponseMessage AddResourceMailboxRejectedSenders(int mailboxId, ExchangeRecipientListDto mbxDet)
        {
            // Unlike the read, the write uses its own AddRejectedSenders method with no flag.
            return ResponseMessage(_exgResourceMailboxTransaction.AddRejectedSenders(mailboxId, mbxDet, ConditionalApiUserId, UserPermissions));
        }

        [Route("{mailboxId:int:min(1)}/rejected-senders")]
        [HttpDelete]
        [ValidateModel]
        [Audit("ExchangeResourceMailbox", "RemoveResourceMailboxRejectedSenders", "mailboxId", "")]
        public HttpResponseMessage RemoveResourceMailboxRejectedSenders(int mailboxId, [FromBody]ExchangeRecipientListDto mbxDet)
        {
            // Removal also has its own method, RemoveRejectedSenders, and takes its list from the
            // body.
            return ResponseMessage(_exgResourceMailboxTransaction.RemoveRejectedSenders(mailboxId, mbxDet, ConditionalApiUserId, UserPermissions));
        }
        /// <summary>
        /// Get Resource Mailbox Full Access permission Users
        /// </summary>
        /// <param name="mailboxId"></param>
        /// <returns></returns>
        [Route("{mailboxId:int:min(1)}/full-access-permissions")]
        [HttpGet]
        [ValidateModel]
        public HttpResponseMessage GetUserFullAccessPermission(int mailboxId)
        {
            // Full-access permissions follow the same pattern as the sender lists: GET reads, PUT
            // adds and DELETE removes, each on the same path.
            return ResponseMessage(_exgResourceMailboxTransaction.GetUserFullAccessPermission(mailboxId, ConditionalApiUserId, UserPermissions));
        }
        ///<summary>
        /// Add Resource Mailbox Full Access permission Users
        ///</summary>
        /// <param name="mailboxId"></param>
        /// <param name="mbxDet"></param>
        /// <returns></returns>
        [Route("{mailboxId:int:min(1)}/full-access-permissions")]
        [HttpPut]
        [ValidateModel]
        [Audit("ExchangeResourceMailbox", "AddUserFullAccessPermission", "mailboxId", "")]
        public HttpResponseMessage AddUserFullAccessPermission(int mailboxId, ExchangeRecipientListDto mbxDet)
        {
            // The recipient list DTO is forwarded whole to AddUserFullAccessPermission with the
            // caller context.
            return ResponseMessage(_exgResourceMailboxTransaction.AddUserFullAccessPermission(mailboxId, mbxDet, ConditionalApiUserId, UserPermissions));

        }

        [Route("{mailboxId:int:min(1)}/full-access-permissions")]
        [HttpDelete]
        [ValidateModel]
        [Audit("ExchangeResourceMailbox", "RemoveUserFullAccessPermission", "mailboxId", "")]
        public HttpResponseMessage RemoveUserFullAccessPermission(int mailboxId, [FromBody]ExchangeRecipientListDto mbxDet)
        {
            // The recipients to remove come from the request body.
            return ResponseMessage(_exgResourceMailboxTransaction.RemoveUserFullAccessPermission(mailboxId, mbxDet, ConditionalApiUserId, UserPermissions));
        }

        /// <summary>
        /// Send-as permissions use the same recipient list DTO and verb pattern as full-access
        /// permissions, here with the PUT declared first.
        /// </summary>
        [Route("{mailboxId:int:min(1)}/send-as-permissions")]
        [HttpPut]
        [ValidateModel]
        [Audit("ExchangeResourceMailbox", "AddUserSendAsPermission", "mailboxId", "")]
        public HttpResponseMessage AddUserSendAsPermission(int mailboxId, ExchangeRecipientListDto mbxDet)
        {
            // The list is handed to AddUserSendAsPermission unchanged.
            return ResponseMessage(_exgResourceMailboxTransaction.AddUserSendAsPermission(mailboxId, mbxDet, ConditionalApiUserId, UserPermissions));

        }

        [Route("{mailboxId:int:min(1)}/send-as-permissions")]
        [HttpDelete]
        [ValidateModel]
        [Audit("ExchangeResourceMailbox", "RemoveUserSendAsPermission", "mailboxId", "")]
        public HttpResponseMessage RemoveUserSendAsPermission(int mailboxId, [FromBody]ExchangeRecipientListDto mbxDet)
        {
            // The recipients to remove come from the request body.
            return ResponseMessage(_exgResourceMailboxTransaction.RemoveUserSendAsPermission(mailboxId, mbxDet, ConditionalApiUserId, UserPermissions));
        }

        [Route("{mailboxId:int:min(1)}/send-as-permissions")]
        [HttpGet]
        [ValidateModel]
        public HttpResponseMessage GetUserSendAsPermission(int mailboxId)
        {
            // Only the route id and the caller context are passed to read the send-as recipients.
            return ResponseMessage(_exgResourceMailboxTransaction.GetUserSendAsPermission(mailboxId, ConditionalApiUserId, UserPermissions));
        }

        /// <summary>
        /// GET reads and PUT updates the forwarding address; this path has no DELETE.
        /// </summary>
        [Route("{mailboxId:int:min(1)}/forwarding-address")]
        [HttpGet]
        [ValidateModel]
        public HttpResponseMessage GetUserForwardingAddress(int mailboxId)
        {
            // The read takes only the mailbox id and the caller context.
            return ResponseMessage(_exgResourceMailboxTransaction.GetUserForwardingAddress(mailboxId, ConditionalApiUserId, UserPermissions));
        }
        /// <summary>
        /// update UserForwarding Address
        /// </summary>
        /// <param name="mailboxId"></param>
        /// <param name="mbxDet"></param>
        /// <returns></returns>
        [Route("{mailboxId:int:min(1)}/forwarding-address")]
        [HttpPut]
        [ValidateModel]
        [Audit("ExchangeResourceMailbox", "UpdateUserForwardingAddress", "mailboxId", "")]
        public HttpResponseMessage UpdateUserForwardingAddress(int mailboxId, ExchangeMailboxForwardingDto mbxDet)
        {
            // The whole forwarding DTO is passed to UpdateUserForwardingAddress, so clearing or
            // changing forwarding is expressed through its fields.
            return ResponseMessage(_exgResourceMailboxTransaction.UpdateUserForwardingAddress(mailboxId, mbxDet, ConditionalApiUserId, UserPermissions));
        }
        /// <summary>
        /// Get the Resource Mailbox stats
        /// </summary>
        /// <param name="mailboxId"></param>
        /// <returns></returns>
        [Route("{mailboxId:int:min(1)}/stats")]
        [HttpGet]
        [ValidateModel]
        public HttpResponseMessage GetResourceMailboxStatistics(int mailboxId)
        {
            // Statistics are read through the transaction for the mailbox id. This action takes no
            // other input.
            return ResponseMessage(_exgResourceMailboxTransaction.GetResourceMailboxStatistics(mailboxId, ConditionalApiUserId, UserPermissions));
        }
        /// <summary>
        /// Get All lists of Resource Mailbox
        /// </summary>
        /// <param name="mailboxId"></param>
        /// <returns></returns>
        [Route("{mailboxId:int:min(1)}/memberships")]
        [HttpGet]
        [ValidateModel]
        public HttpResponseMessage GetAllListsOfUserMailbox(int mailboxId)
        {
            // GET on memberships calls GetAllListsOfUserMailbox; PUT and DELETE on the same path
            // add the mailbox to lists or remove it from them.
            return ResponseMessage(_exgResourceMailboxTransaction.GetAllListsOfUserMailbox(mailboxId, ConditionalApiUserId, UserPermissions));
        }
        /// <summary>
        /// Add recipient to  Resource Mailbox
        /// </summary>
        /// <param name="mailboxId"></param>
        /// <param name="input"></param>
        /// <returns></returns>
        [Route("{mailboxId:int:min(1)}/memberships")]
        [HttpPut]
        [ValidateModel]
        [Audit("ExchangeResourceMailbox", "AddUserMailboxToList", "mailboxId", "")]
        public HttpResponseMessage AddUserMailboxToList(int mailboxId, ExchangeRecipientListDto input)
        {
            // The recipient list in the body names the lists the mailbox is added to.
            return ResponseMessage(_exgResourceMailboxTransaction.AddUserMailboxToList(mailboxId, input, ConditionalApiUserId, UserPermissions));
        }
        /// <summary>
        /// Remove recipient from Resource Mailbox
        /// </summary>
        /// <param name="mailboxId"></param>
        /// <param name="input"></param>
        /// <returns></returns>
        [Route("{mailboxId:int:min(1)}/memberships")]
        [HttpDelete]
        [ValidateModel]
        [Audit("ExchangeResourceMailbox", "RemoveUserMailboxFromList", "mailboxId", "")]
        public HttpResponseMessage RemoveUserMailboxFromList(int mailboxId, [FromBody]ExchangeRecipientListDto input)
        {
            // This transaction call receives the mailbox id, the recipient list and the caller id,
            // with no UserPermissions argument, unlike the add on the same path.
            return ResponseMessage(_exgResourceMailboxTransaction.RemoveUserMailboxFromList(mailboxId, input, ConditionalApiUserId));
        }
        /// <summary>
        /// Add a recipient to Delegates users of Resource Mailbox
        /// </summary>
        /// <param name="mailboxId"></param>
        /// <param name="input"></param>
        /// <returns></returns>
        [Route("{mailboxId:int:min(1)}/delegates")]
        [HttpPut]
        [ValidateModel]
        [Audit("ExchangeResourceMailbox", "AddDelegatesForResourceMailbox", "mailboxId", "")]
        public HttpResponseMessage AddDelegatesForResourceMailbox(int mailboxId, ExchangeRecipientListDto input)
        {
            // Passes true,false as the last two arguments of AddDelegatesForResourceMailbox.
            return ResponseMessage(_exgResourceMailboxTransaction.AddDelegatesForResourceMailbox(mailboxId, input, ConditionalApiUserId, UserPermissions,true,false));
        }


        /// <summary>
        /// update recipient to Delegates users of Resource Mailbox
        /// </summary>
        /// <param name="mailboxId"></param>
        /// <param name="input"></param>
        /// <returns></returns>
        [Route("{mailboxId:int:min(1)}/update-delegates")]
        [HttpPut]
        [ValidateModel]
        [Audit("ExchangeResourceMailbox", "AddDelegatesForResourceMailbox", "mailboxId", "")]
        public HttpResponseMessage UpdateDelegatesForResourceMailbox(int mailboxId, ExchangeRecipientListDto input)
        {
            // update-delegates reuses AddDelegatesForResourceMailbox and the same Audit action
            // name as the delegates PUT. It leaves out the two trailing flags, so the method's
            // default values apply instead of true,false.
            return ResponseMessage(_exgResourceMailboxTransaction.AddDelegatesForResourceMailbox(mailboxId, input, ConditionalApiUserId, UserPermissions));
        }
        /// <summary>
        /// Returns the Delegates Users of Resource Mailbox
        /// </summary>
        /// <param name="mailboxId"></param>
        /// <returns></returns>
        [Route("{mailboxId:int:min(1)}/delegates")]
        [HttpGet]
        [ValidateModel]
        public HttpResponseMessage GetDelegatesForResourceMailbox(int mailboxId)
        {
            // Reads delegates with false as the final flag.
            return ResponseMessage(_exgResourceMailboxTransaction.GetDelegatesForResourceMailbox(mailboxId, ConditionalApiUserId, UserPermissions,false));
        }
        /// <summary>
        /// Remove the Delegates Users of Resource Mailbox
        /// </summary>
        /// <param name="mailboxId"></param>
        /// <param name="input"></param>
        /// <returns></returns>
        [Route("{mailboxId:int:min(1)}/delegates")]
        [HttpDelete]
        [ValidateModel]
        [Audit("ExchangeResourceMailbox", "RemoveDelegatesForResourceMailbox", "mailboxId", "")]
        public HttpResponseMessage RemoveDelegatesForResourceMailbox(int mailboxId, [FromBody]ExchangeRecipientListDto input)
        {
            // The delegates to remove come from the request body and go to
            // RemoveDelegatesForResourceMailbox without flags.
            return ResponseMessage(_exgResourceMailboxTransaction.RemoveDelegatesForResourceMailbox(mailboxId, input, ConditionalApiUserId, UserPermissions));
        }
        /// <summary>
        /// Add a recipient to BookInPolicy users of Resource Mailbox
        /// </summary>
        /// <param name="mailboxId"></param>
        /// <param name="input"></param>
        /// <returns></returns>
        [Route("{mailboxId:int:min(1)}/book-in-policy-users")]
        [HttpPut]
        [ValidateModel]
        [Audit("ExchangeResourceMailbox", "AddResourceMailboxBookInPolicyRequest", "mailboxId", "")]
        public HttpResponseMessage AddResourceMailboxBookInPolicyRequest(int mailboxId, ExchangeRecipientListDto input)
        {
            // Book-in and request-in users are both added through
            // AddResourceMailboxRequestInPolicyUsers. The pair true,false is passed here, and the
            // request-in PUT passes false,true.
            return ResponseMessage(_exgResourceMailboxTransaction.AddResourceMailboxRequestInPolicyUsers(mailboxId, input, ConditionalApiUserId, UserPermissions,true,false));
        }
        /// <summary>
        /// Returns the BookInPolicy Users of Resource Mailbox
        /// </summary>
        /// <param name="mailboxId"></param>
        /// <returns></returns>
        [Route("{mailboxId:int:min(1)}/book-in-policy-users")]
        [HttpGet]
        [ValidateModel]
        public HttpResponseMessage GetResourceMailboxBookInPolicyUsers(int mailboxId)
        {
            // Shares GetResourceMailboxRequestInPolicyUsers with the request-in GET. False is
            // passed here and true there, so swapping them swaps the two lists.
            return ResponseMessage(_exgResourceMailboxTransaction.GetResourceMailboxRequestInPolicyUsers(mailboxId, ConditionalApiUserId, UserPermissions,false));
        }
        /// <summary>
        /// Remove the BookInPolicy users of Resource Mailbox
        /// </summary>
        /// <param name="mailboxId"></param>
        /// <param name="input"></param>
        /// <returns></returns>
        [Route("{mailboxId:int:min(1)}/book-in-policy-users")]
        [HttpDelete]
        [ValidateModel]
        [Audit("ExchangeResourceMailbox", "RemoveResourceMailboxBookInPolicyUsers", "mailboxId", "")]
        public HttpResponseMessage RemoveResourceMailboxBookInPolicyUsers(int mailboxId, [FromBody]ExchangeRecipientListDto input)
        {
            // This removal calls the same transaction method as the request-in-policy removal. The
            // flag pair true,false selects the book-in list, as on the PUT.
            return ResponseMessage(_exgResourceMailboxTransaction.RemoveResourceMailboxRequestInPolicyUsers(mailboxId, input, ConditionalApiUserId, UserPermissions,true,false));
        }
        /// <summary>
        /// Add a recipient to RequestInPolicy users of Resource Mailbox
        /// </summary>
        /// <param name="mailboxId"></param>
        /// <param name="input"></param>
        /// <returns></returns>
        [Route("{mailboxId:int:min(1)}/request-in-policy-users")]
        [HttpPut]
        [ValidateModel]
        [Audit("ExchangeResourceMailbox", "AddResourceMailboxRequestInPolicyUsers", "mailboxId", "")]
        public HttpResponseMessage AddResourceMailboxRequestInPolicyUsers(int mailboxId, ExchangeRecipientListDto input)
        {
            // Same transaction method as the book-in PUT with the flags reversed. Changing them to
            // true,false would send these recipients to the book-in list instead.
            return ResponseMessage(_exgResourceMailboxTransaction.AddResourceMailboxRequestInPolicyUsers(mailboxId, input, ConditionalApiUserId, UserPermissions,false,true));
        }
        /// <summary>
        /// Returns the RequestInPolicy Users of Resource Mailbox
        /// </summary>
        /// <param name="mailboxId"></param>
        /// <returns></returns>
        [Route("{mailboxId:int:min(1)}/request-in-policy-users")]
        [HttpGet]
        [ValidateModel]
        public HttpResponseMessage GetResourceMailboxRequestInPolicyUsers(int mailboxId)
        {
            // Passing true reads the request-in list; the book-in GET passes false to the same
            // method.
            return ResponseMessage(_exgResourceMailboxTransaction.GetResourceMailboxRequestInPolicyUsers(mailboxId, ConditionalApiUserId, UserPermissions, true));
        }
        /// <summary>
        /// Remove the RequestInPolicy users of Resource Mailbox
        /// </summary>
        /// <param name="mailboxId"></param>
        /// <param name="input"></param>
        /// <returns></returns>
        [Route("{mailboxId:int:min(1)}/request-in-policy-users")]
        [HttpDelete]
        [ValidateModel]
        [Audit("ExchangeResourceMailbox", "RemoveResourceMailboxRequestInPolicyUsers", "mailboxId", "")]
        public HttpResponseMessage RemoveResourceMailboxRequestInPolicyUsers(int mailboxId, [FromBody]ExchangeRecipientListDto input)
        {
            // The flag pair false,true selects the request-in-policy list, as on the PUT.
            return ResponseMessage(_exgResourceMailboxTransaction.RemoveResourceMailboxRequestInPolicyUsers(mailboxId, input, ConditionalApiUserId, UserPermissions,false,true));
        }
        /// <summary>
        /// /Add a recipient to Out of RequestInPolicy users of Resource Mailbox
        /// </summary>
        /// <param name="mailboxId"></param>
        /// <param name="input"></param>
        /// <returns></returns>
        [Route("{mailboxId:int:min(1)}/request-out-policy-users")]
        [HttpPut]
        [ValidateModel]
        [Audit("ExchangeResourceMailbox", "AddResourceMailboxOutPolicyUsers", "mailboxId", "")]
        public HttpResponseMessage AddResourceMailboxOutPolicyUsers(int mailboxId, ExchangeRecipientListDto input)
        {
            // The out-policy routes use the separate Anyone RequestInPolicy methods, which take no
            // selector flags, instead of the flag-driven in-policy methods.
            return ResponseMessage(_exgResourceMailboxTransaction.AddResourceMailboxAnyoneRequestInPolicyUsers(mailboxId, input, ConditionalApiUserId, UserPermissions));
        }
        /// <summary>
        /// Resource Mailbox Request InPolicy Out RequestInPolicy Users Users
        /// </summary>
        /// <param name="mailboxId"></param>
        /// <returns></returns>
        [Route("{mailboxId:int:min(1)}/request-out-policy-users")]
        [HttpGet]
        [ValidateModel]
        public HttpResponseMessage GetResourceMailboxOutPolicyUsers(int mailboxId)
        {
            // The read calls GetResourceMailboxAnyoneRequestInPolicyUsers with just the mailbox id
            // and the caller context.
            return ResponseMessage(_exgResourceMailboxTransaction.GetResourceMailboxAnyoneRequestInPolicyUsers(mailboxId, ConditionalApiUserId, UserPermissions));
        }
        /// <summary>
        /// /Remove the Out of RequestInPolicy users of Resource Mailbox
        /// </summary>
        /// <param name="mailboxId"></param>
        /// <param name="input"></param>
        /// <returns></returns>
        [Route("{mailboxId:int:min(1)}/request-out-policy-users")]
        [HttpDelete]
        [ValidateModel]
        [Audit("ExchangeResourceMailbox", "RemoveResourceMailboxOutPolicyUsers", "mailboxId", "")]
        public HttpResponseMessage RemoveResourceMailboxOutPolicyUsers(int mailboxId, [FromBody]ExchangeRecipientListDto input)
        {
            // The recipients to remove come from the request body.
            return ResponseMessage(_exgResourceMailboxTransaction.RemoveResourceMailboxAnyoneRequestInPolicyUsers(mailboxId, input, ConditionalApiUserId, UserPermissions));
        }
        /// <summary>
        /// Update the Resource Mailbox policy Settings
        /// </summary>
        /// <param name="mailboxId"></param>
        /// <param name="input"></param>
        /// <returns></returns>
        [Route("{mailboxId:int:min(1)}/resource-mailbox-policy-settings")]
        [HttpPut]
        [ValidateModel]
        [Audit("ExchangeResourceMailbox", "UpdateResourceMaiboxPolicySettings", "exgMailboxId", "")]
        public HttpResponseMessage UpdateResourceMaiboxPolicySettings(int mailboxId, ResourceMailboxPropertiesDto input)
        {
            // The policy settings body is forwarded whole to UpdateResourceMaiboxPolicySettings
            // with the caller context.
            return ResponseMessage(_exgResourceMailboxTransaction.UpdateResourceMaiboxPolicySettings(mailboxId, input, ConditionalApiUserId, UserPermissions));
        }
        /// <summary>
        /// Get the resource mailbox policy Settings
        /// </summary>
        /// <param name="mailboxId"></param>
        /// <returns></returns>
        [Route("{mailboxId:int:min(1)}/resource-mailbox-policy-settings", Name = "GetResourceMaiboxPolicySettings")]
        [HttpGet]
        public HttpResponseMessage GetResourceMaiboxPolicySettings(int mailboxId)
        {
            // The route name GetResourceMaiboxPolicySettings lets other code generate this URL by
            // name; the GET takes no body.
            return ResponseMessage(_exgResourceMailboxTransaction.GetResourceMaiboxPolicySettings(mailboxId, ConditionalApiUserId, UserPermissions));

        }
    }
}
