/*
 * Exposes distribution-list operations as REST endpoints under office365/distribution-lists. Each
 * action hands its route id and body, or query values, to the injected distribution-list
 * transaction, together with the calling API user's id read from the base class's apiUserManager.
 * It then turns the result into an HTTP response: a null or false result becomes an error status,
 * and anything else becomes 200 with the returned payload. The class-level ValidateRights
 * attribute covers every action, and most mutating actions also carry ValidateModel and Audit. The
 * Audit attributes name action parameters by string, so those strings must stay in step with the
 * parameter names.
 */
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web.Http;
using AutoMapper;
using BRARENEX.Workflow.Apis.Attributes.Filters;
using BRARENEX.Workflow.Apis.Models.Exchange;
using BRARENEX.Workflow.Apis.Models.ExchangeServer;
using BRARENEX.Workflow.Apis.Models.Office365;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;
using BRARENEX.Common.Constants;
using BRARENEX.Common.Helpers;

namespace BRARENEX.Workflow.Apis.Controllers
{

    [ValidateRights]
    [RoutePrefix("office365/distribution-lists")]
    public class O365DistributionListController : BaseController
    {
        /// <summary>
        /// Every action goes through this transaction object, so all list reads and writes are
        /// delegated to it and none are done in this controller.
        /// </summary>
        private readonly IO365DistributionListTransaction _distributionListTransaction;
        private readonly IUserPermissionsTransaction _userPermTransaction;
        private readonly IOrganizationTransaction _orgTransaction;


        /// <summary>
        /// The three transaction dependencies are supplied from outside, typically by the
        /// configured dependency resolver, and are stored without null checks.
        /// </summary>
        public O365DistributionListController(IO365DistributionListTransaction exchangeDistributionListTransaction,
            IUserPermissionsTransaction userPermTransaction, IOrganizationTransaction orgTransaction)
        {
            _distributionListTransaction = exchangeDistributionListTransaction;
            _userPermTransaction = userPermTransaction;
            _orgTransaction = orgTransaction;
        }

        /// <summary>
        /// The Audit attribute records input.OrganizationName as the new value, a dotted path into
        /// the input parameter. The transaction signals failure by returning null rather than
        /// throwing, which this action maps to 400 with an error code.
        /// </summary>
        [HttpPost]
        [ValidateModel]
        [Audit("O365DistributionList", "AddExchangeDistributionList", newValueParamName: "input.OrganizationName")]
        [Route("")]
        public HttpResponseMessage AddExchangeDistributionList(O365DistributionListDto input)
        {
            // The acting user's id is passed so the transaction can attribute or scope the new
            // list to that user.
            var addedList = _distributionListTransaction.AddO365DistributionList(input, apiUserManager.ApiUserObject.Id);
            if (addedList == null)
            {
                // The enum member is cast to its integer value so the client receives a numeric
                // error code wrapped in ErrorInfo rather than a free-text message.
                ErrorInfo errorInfo = new ErrorInfo((int)O365DistributionListHttpErrorCodes.ADDING_O365_LIST_FAILED);
                return Request.CreateResponse(HttpStatusCode.BadRequest, errorInfo);
            }

            // On success the created list object is echoed back as the body with 200.
            return Request.CreateResponse(HttpStatusCode.OK, addedList);
        }

        /// <summary>
        /// The search criteria are bound from the query string because of FromUri, so a GET with no
        /// query still yields a DTO to validate.
        /// </summary>
        [ValidateModel]
        [Route("")]
        [HttpGet]
        public HttpResponseMessage GetAllExchangeDistributionLists([FromUri]O365DistributionListSearchDto searchDto)
        {
            // The search result carries both the matched lists and their count, and the next step
            // copies both into the response DTO.
            var searchResult = _distributionListTransaction.GetAllO365DistributionLists(searchDto, apiUserManager.ApiUserObject.Id);
           
            // The result is repackaged into O365DistributionListsListDto, so clients see
            // DistributionLists and DistributionListsCount instead of the transaction's own
            // property names.
            var listsDto = new O365DistributionListsListDto()
            {
                DistributionLists = searchResult.O365DistributionLists,
                DistributionListsCount = searchResult.O365DistributionListsCount
            };

            return Request.CreateResponse(HttpStatusCode.OK, listsDto);
        }


        /// <summary>
        /// The int:min(1) route constraint means ids of zero or below never reach this action; for
        /// example, PUT /office365/distribution-lists/0/administrator matches no route. The audit
        /// entry takes its entity id from distributionlistsId and its new value from
        /// input.ListAdmin.
        /// </summary>
        [ValidateModel]
        [Route("{distributionlistsId:int:min(1)}/administrator")]
        [HttpPut]
        [Audit("O365DistributionList", "UpdateExchangeDLAdministrator", entityIdParamName: "distributionlistsId",
            newValueParamName: "input.ListAdmin")]
        public HttpResponseMessage UpdateExchangeDLAdministrator(int distributionlistsId, UpdateO365DLAdminDto input)
        {
            // The whole input DTO is forwarded, and the action itself does not inspect which
            // administrator is being set.
            var result = _distributionListTransaction.UpdateExchangeDLAdministrator(distributionlistsId, input,
                apiUserManager.ApiUserObject.Id);
            
            // Whatever the transaction returns is sent with 200, with no failure branch, so any
            // failure signal has to be read from the result body.
            return Request.CreateResponse(HttpStatusCode.OK,  result );
        }

        /// <summary>
        /// The route is named so other code can build links to it by name; unlike most reads here,
        /// it carries no ValidateModel.
        /// </summary>
        [Route("{distributionlistId:int:min(1)}", Name = "GetOffice365DLDetails")]
        [HttpGet]
        public HttpResponseMessage GetOffice365DLDetails(int distributionlistId)
        {
            // Filling in the details takes two transaction calls, one for the list's details and
            // then one for the full member set.
            var listDetails = _distributionListTransaction.GetOffice365DLDetails(distributionlistId, apiUserManager.ApiUserObject.Id);
            // MembersCount is computed here by enumerating the members with LINQ Count(), which is
            // why System.Linq is imported. For a list with 12 members the response carries
            // MembersCount = 12 alongside the details.
            listDetails.MembersCount = _distributionListTransaction.GetOffice365DLMembers(distributionlistId,
                apiUserManager.ApiUserObject.Id).Count();

            return Request.CreateResponse(HttpStatusCode.OK,  listDetails );
        }


        /// <summary>
        /// DELETE is declared through AcceptVerbs rather than HttpDelete; the effect on routing is
        /// the same.
        /// </summary>
        [Route("{distributionlistId:int:min(1)}")]
        [AcceptVerbs("DELETE")]
        [Audit("O365DistributionList", "DeleteExchangeDistributionList", entityIdParamName: "distributionlistId")]
        public HttpResponseMessage DeleteExchangeDistributionList(int distributionlistId)
        {
            // The transaction reports success as a bool, and false here is answered with 500, not
            // the 400 used by the member and sender actions.
            bool deleted = _distributionListTransaction.DeleteExchangeDL(distributionlistId, apiUserManager.ApiUserObject.Id);
            if (deleted == false)
                return Request.CreateResponse(HttpStatusCode.InternalServerError,
                    "Exchange distribution deletion failed");

            return Request.CreateResponse(HttpStatusCode.OK);
        }


        /// <summary>
        /// This named route shares its path with the PUT and DELETE member actions below; the HTTP
        /// verb alone decides which one runs.
        /// </summary>
        [Route("{distributionlistsId:int:min(1)}/members",
            Name = "GetOffice365ListMembers")]
        [HttpGet]
        public HttpResponseMessage GetOffice365ListMembers(int distributionlistsId)
        {
            // The members enumerable is used twice below, once stored and once counted, so it is
            // enumerated again by Count().
            var members = _distributionListTransaction.GetOffice365DLMembers(distributionlistsId,
                apiUserManager.ApiUserObject.Id);
            
            O365DistributionListMembersDto membersDto = new O365DistributionListMembersDto();
            membersDto.Members = members;
            // The count is derived from the returned collection, so it always matches the number
            // of members in this response.
            membersDto.MembersCount = members.Count();

            return Request.CreateResponse(HttpStatusCode.OK,  membersDto );
        }

        /// <summary>
        /// Only membersDto.Members is passed on; any MembersCount value the client sends in the
        /// body is ignored.
        /// </summary>
        [ValidateModel]
        [Route("{distributionlistsId:int:min(1)}/members")]
        [HttpPut]
        [Audit("O365DistributionList", "UpdateExchangeListMembers", entityIdParamName: "distributionlistsId")]
        public HttpResponseMessage UpdateExchangeListMembers(int distributionlistsId,
            O365DistributionListMembersDto membersDto)
        {
            // A false result means the update did not go through and is mapped to 400 with a
            // plain-text message.
            var updated = _distributionListTransaction.UpdateExchangeDLMembers(distributionlistsId,
                membersDto.Members, apiUserManager.ApiUserObject.Id);

            if (updated == false)
                return Request.CreateResponse(HttpStatusCode.BadRequest, "Exchange DL member update failed");

            return Request.CreateResponse(HttpStatusCode.OK);
        }

        /// <summary>
        /// A DELETE with a request body is accepted because of FromBody, and the recipients to
        /// remove come from listDet.List.
        /// </summary>
        [ValidateModel]
        [Route("{distributionlistsId:int:min(1)}/members")]
        [HttpDelete]
        [Audit("O365DistributionList", "RemoveListExchangeListMembers", entityIdParamName: "distributionlistsId")]
        public HttpResponseMessage RemoveListExchangeListMembers(int distributionlistsId, [FromBody]ExchangeRecipientListDto listDet)
        {
            bool removed = _distributionListTransaction.RemoveExchangeDLMembers(distributionlistsId,
                listDet.List, apiUserManager.ApiUserObject.Id);

            // The failure message repeats the text used for the member update, so clients cannot
            // tell add and remove failures apart by message alone.
            if (removed == false)
                return Request.CreateResponse(HttpStatusCode.BadRequest, "Exchange DL member update failed");

            return Request.CreateResponse(HttpStatusCode.OK);
        }

        /// <summary>
        /// The accepted senders are returned exactly as the transaction produces them, with no
        /// wrapper DTO or count.
        /// </summary>
        [ValidateModel]
        [Route("{distributionlistsId:int:min(1)}/accepted-senders")]
        [HttpGet]
        public HttpResponseMessage GetListAcceptedSenders(int distributionlistsId)
        {
            var acceptedSenders = _distributionListTransaction.GetO365ListAcceptedSenders(distributionlistsId,
                apiUserManager.ApiUserObject.Id);

            return Request.CreateResponse(HttpStatusCode.OK, acceptedSenders);
        }

        /// <summary>
        /// Accepted, rejected, send-on-behalf and send-as each follow the same pattern on their own
        /// sub-path: GET reads, PUT adds the recipients in listDet.List, and DELETE removes them.
        /// </summary>
        [ValidateModel]
        [Route("{distributionlistsId:int:min(1)}/accepted-senders")]
        [HttpPut]
        [Audit("O365DistributionList", "AddListAcceptedSenders", entityIdParamName: "distributionlistsId")]
        public HttpResponseMessage AddListAcceptedSenders(int distributionlistsId,
            ExchangeRecipientListDto listDet)
        {
            // A false result becomes 400; success returns 200 with an empty body.
            var added = _distributionListTransaction.AddOffice365ListAcceptedSenders(distributionlistsId,
                listDet.List, apiUserManager.ApiUserObject.Id);

            if (added == false)
                return Request.CreateResponse(HttpStatusCode.BadRequest, "List Accepted senders addition failed");

            return Request.CreateResponse(HttpStatusCode.OK);
        }

        [ValidateModel]
        [Route("{distributionlistsId:int:min(1)}/accepted-senders")]
        [HttpDelete]
        [Audit("O365DistributionList", "RemoveListAcceptedSenders", entityIdParamName: "distributionlistsId")]
        public HttpResponseMessage RemoveListAcceptedSenders(int distributionlistsId,
            [FromBody] ExchangeRecipientListDto listDet)
        {
            var removed = _distributionListTransaction.RemoveOffice365ListAcceptedSenders(distributionlistsId,
                listDet.List, apiUserManager.ApiUserObject.Id);

            if (removed == false)
                return Request.CreateResponse(HttpStatusCode.BadRequest,
                    "List Accepted senders removal failed");

            return Request.CreateResponse(HttpStatusCode.OK);
        }

        /// <summary>
        /// This read has no ValidateModel, unlike the other sender reads; its only input is the
        /// route id, which the route constraint already bounds.
        /// </summary>
        [Route("{distributionlistsId:int:min(1)}/rejected-senders")]
        [HttpGet]
        public HttpResponseMessage GetListRejectedSenders(int distributionlistsId)
        {
            var rejectedSenders = _distributionListTransaction.GetO365ListRejectedSenders(distributionlistsId,
                apiUserManager.ApiUserObject.Id);

            return Request.CreateResponse(HttpStatusCode.OK, rejectedSenders);
        }

        /// <summary>
        /// The rejected-senders list is added through the same ExchangeRecipientListDto shape used
        /// for accepted senders.
        /// </summary>
        [ValidateModel]
        [Route("{distributionlistsId:int:min(1)}/rejected-senders")]
        [HttpPut]
        [Audit("O365DistributionList", "AddListRejectedSenders", entityIdParamName: "distributionlistsId")]
        public HttpResponseMessage AddListRejectedSenders(int distributionlistsId, ExchangeRecipientListDto listDet)
        {
            var added = _distributionListTransaction.AddO365ListRejectedSenders(distributionlistsId, listDet.List,
                apiUserManager.ApiUserObject.Id);

            if (added == false)
                return Request.CreateResponse(HttpStatusCode.BadRequest, "List Rejected senders addition failed");

            return Request.CreateResponse(HttpStatusCode.OK);
        }

        /// <summary>
        /// Removal mirrors the add action, with the recipients taken from the request body of the
        /// DELETE.
        /// </summary>
        [ValidateModel]
        [Route("{distributionlistsId:int:min(1)}/rejected-senders")]
        [HttpDelete]
        [Audit("O365DistributionList", "RemoveListRejectedSenders", entityIdParamName: "distributionlistsId")]
        public HttpResponseMessage RemoveListRejectedSenders(int distributionlistsId,
            [FromBody] ExchangeRecipientListDto listDet)
        {
            var removed = _distributionListTransaction.RemoveO365ListRejectedSenders(distributionlistsId,
                listDet.List, apiUserManager.ApiUserObject.Id);

            if (removed == false)
                return Request.CreateResponse(HttpStatusCode.BadRequest, "List Rejected senders removal failed");

            return Request.CreateResponse(HttpStatusCode.OK);
        }

        /// <summary>
        /// The send-on-behalf users are returned as the transaction gives them.
        /// </summary>
        [ValidateModel]
        [Route("{distributionlistsId:int:min(1)}/send-on-behalf")]
        [HttpGet]
        public HttpResponseMessage GetListSendOnBehalfUsers(int distributionlistsId)
        {
            var sendOnBehalfUsers = _distributionListTransaction.GetO365ListSendOnBehalfUsers(distributionlistsId,
                apiUserManager.ApiUserObject.Id);

            return Request.CreateResponse(HttpStatusCode.OK, sendOnBehalfUsers);
        }

        /// <summary>
        /// Granting send-on-behalf rights takes the recipient list from the body, and false maps to
        /// 400.
        /// </summary>
        [ValidateModel]
        [Route("{distributionlistsId:int:min(1)}/send-on-behalf")]
        [HttpPut]
        [Audit("O365DistributionList", "AddListSendOnBehalfUsers", entityIdParamName: "distributionlistsId")]
        public HttpResponseMessage AddListSendOnBehalfUsers(int distributionlistsId,
            ExchangeRecipientListDto listDet)
        {
            var added = _distributionListTransaction.AddO365ListSendOnBehalfUsers(distributionlistsId,
                listDet.List, apiUserManager.ApiUserObject.Id);


            if (added == false)
                return Request.CreateResponse(HttpStatusCode.BadRequest, "List Send on behalf users addition failed");

            return Request.CreateResponse(HttpStatusCode.OK);
        }

        /// <summary>
        /// Revoking send-on-behalf rights uses the same body shape and failure mapping as the
        /// grant.
        /// </summary>
        [ValidateModel]
        [Route("{distributionlistsId:int:min(1)}/send-on-behalf")]
        [HttpDelete]
        [Audit("O365DistributionList", "RemoveListSendOnBehalfUsers", entityIdParamName: "distributionlistsId")]
        public HttpResponseMessage RemoveListSendOnBehalfUsers(int distributionlistsId,
            [FromBody] ExchangeRecipientListDto listDet)
        {
            var removed = _distributionListTransaction.RemoveO365ListSendOnBehalfUsers(
                distributionlistsId, listDet.List, apiUserManager.ApiUserObject.Id);

            if (removed == false)
                return Request.CreateResponse(HttpStatusCode.BadRequest,
                    "List Send on behalf users removal failed");

            return Request.CreateResponse(HttpStatusCode.OK);
        }

        /// <summary>
        /// Send-as has no separate GET right after its PUT; its read action follows the DELETE.
        /// </summary>
        [ValidateModel]
        [Route("{distributionlistsId:int:min(1)}/send-as-permission")]
        [HttpPut]
        [Audit("O365DistributionList", "AddListSendAsPermission", entityIdParamName: "distributionlistsId")]
        public HttpResponseMessage AddListSendAsPermission(int distributionlistsId, ExchangeRecipientListDto listDet)
        {
            var added = _distributionListTransaction.AddO365ListSendAsPermission(distributionlistsId,
                listDet.List, apiUserManager.ApiUserObject.Id);

            if (added == false)
                return Request.CreateResponse(HttpStatusCode.BadRequest, "List Send as permission user addition failed");

            return Request.CreateResponse(HttpStatusCode.OK);
        }


        /// <summary>
        /// The removal passes listDet.List unchanged, so the transaction decides how unknown
        /// recipients are handled.
        /// </summary>
        [ValidateModel]
        [Route("{distributionlistsId:int:min(1)}/send-as-permission")]
        [HttpDelete]
        [Audit("O365DistributionList", "RemoveListSendAsPermission", entityIdParamName: "distributionlistsId")]
        public HttpResponseMessage RemoveListSendAsPermission(
            int distributionlistsId, [FromBody] ExchangeRecipientListDto listDet)
        {
            var removed =
                _distributionListTransaction.RemoveO365ListSendAsPermission(distributionlistsId, listDet.List, apiUserManager.ApiUserObject.Id);

            if (removed == false)
                return Request.CreateResponse(HttpStatusCode.BadRequest, "List Send as permission removal failed");

            return Request.CreateResponse(HttpStatusCode.OK);
        }

        /// <summary>
        /// The send-as users are returned in whatever shape the transaction supplies.
        /// </summary>
        [ValidateModel]
        [Route("{distributionlistsId:int:min(1)}/send-as-permission")]
        [HttpGet]
        public HttpResponseMessage GetListSendAsPermission(int distributionlistsId)
        {
            var sendAsUsers = _distributionListTransaction.GetO365ListSendAsPermissionUsers(distributionlistsId,
                apiUserManager.ApiUserObject.Id);

            return Request.CreateResponse(HttpStatusCode.OK, sendAsUsers);
        }

        /// <summary>
        /// The list's email addresses are returned as provided by the transaction.
        /// </summary>
        [ValidateModel]
        [Route("{distributionlistsId:int:min(1)}/email-addresses")]
        [HttpGet]
        public HttpResponseMessage GetListEmailAddresses(int distributionlistsId)
        {
            var emailAddresses = _distributionListTransaction.GetO365ListEmailAddresses(distributionlistsId,
                apiUserManager.ApiUserObject.Id);

            return Request.CreateResponse(HttpStatusCode.OK, emailAddresses);
        }

        /// <summary>
        /// POST adds one address; isPrimaryEmailAddress lets the new address become primary in the
        /// same call.
        /// </summary>
        [ValidateModel]
        [Route("{distributionlistsId:int:min(1)}/email-addresses")]
        [HttpPost]
        [Audit("O365DistributionList", "AddListEmailAddress", entityIdParamName: "distributionlistsId")]
        public HttpResponseMessage AddListEmailAddress(int distributionlistsId,
            AddRecipientEmailAddressDto listDet)
        {
            var addedAddress = _distributionListTransaction.AddO365ListEmailAddress(distributionlistsId, listDet.email,
                listDet.isPrimaryEmailAddress, apiUserManager.ApiUserObject.Id);
            // A null result here is answered with 400 whose body is the bare integer code, not
            // wrapped in ErrorInfo as in the list-creation action.
            if (addedAddress == null)
            {
                return Request.CreateResponse(HttpStatusCode.BadRequest, (int)O365DistributionListHttpErrorCodes.ADDING_EMAIL_FAILED);
            }

            return Request.CreateResponse(HttpStatusCode.OK, addedAddress);
        }

        /// <summary>
        /// The address to delete comes from the query string because of FromUri, so it does not
        /// depend on a DELETE request body.
        /// </summary>
        [ValidateModel]
        [Route("{distributionlistsId:int:min(1)}/email-addresses")]
        [HttpDelete]
        [Audit("O365DistributionList", "DeleteListEmailAddress", entityIdParamName: "distributionlistsId")]
        public HttpResponseMessage DeleteListEmailAddress(int distributionlistsId,
            [FromUri] DeleteRecipientEmailAddressDto listDet)
        {
            bool deleted = _distributionListTransaction.DeleteO365ListEmailAddress(distributionlistsId,
                listDet.email, apiUserManager.ApiUserObject.Id);
            // Failure to remove an address is reported as 500 with a plain message.
            if (deleted == false)
            {
                return Request.CreateResponse(HttpStatusCode.InternalServerError,
                    "Error occurred when removing list email address");
            }

            return Request.CreateResponse(HttpStatusCode.OK);
        }

        /// <summary>
        /// PUT on the email-addresses path changes which existing address is primary rather than
        /// replacing the set.
        /// </summary>
        [ValidateModel]
        [Route("{distributionlistsId:int:min(1)}/email-addresses")]
        [HttpPut]
        [Audit("O365DistributionList", "SetListPrimaryEmailAddress", entityIdParamName: "distributionlistsId")]
        public HttpResponseMessage SetListPrimaryEmailAddress(int distributionlistsId,
            SetRecipientPrimaryEmailAddressDto listDet)
        {
            var primarySet = _distributionListTransaction.SetO365ListPrimaryEmailAddress(distributionlistsId,
                listDet.email, apiUserManager.ApiUserObject.Id);
            // As with deletion, a false result maps to 500 rather than 400.
            if (primarySet == false)
            {
                return Request.CreateResponse(HttpStatusCode.InternalServerError,
                    "Error occurred when setting list primary email address");
            }

            return Request.CreateResponse(HttpStatusCode.OK);
        }

        /// <summary>
        /// The advanced properties are read in one call and returned unchanged.
        /// </summary>
        [Route("{distributionlistsId:int:min(1)}/properties")]
        [HttpGet]
        [ValidateModel]
        public HttpResponseMessage GetListProperties(int distributionlistsId)
        {
            var properties = _distributionListTransaction.GetO365ListAdvancePropertiesDetails(distributionlistsId,
                                                            apiUserManager.ApiUserObject.Id);

            return Request.CreateResponse(HttpStatusCode.OK, properties);
        }

        /// <summary>
        /// The whole properties DTO is forwarded, so the transaction decides which fields are
        /// applied; false becomes 400.
        /// </summary>
        [ValidateModel]
        [Route("{distributionlistsId:int:min(1)}/properties")]
        [HttpPut]
        [Audit("O365DistributionList", "UpdateListSettings", entityIdParamName: "distributionlistsId")]
        public HttpResponseMessage UpdateListSettings(int distributionlistsId, O365DistributionListAdvancePropertiesDto listDet)
        {
            var updated = _distributionListTransaction.UpdateO365ListParameters(distributionlistsId,
                listDet, apiUserManager.ApiUserObject.Id);
            if (updated == false)
            {
                return Request.CreateResponse(HttpStatusCode.BadRequest, "List Update Failed");
            }

            return Request.CreateResponse(HttpStatusCode.OK);
        }
    }
}
