/*
 * Exposes HTTP endpoints under exchange/dynamic-distribution-list for creating, deleting and
 * configuring a dynamic distribution list: its rules, advanced properties, email addresses,
 * accepted and rejected senders, send-on-behalf users and send-as permissions. Each action is a
 * thin pass-through. It takes the list id from the route and copies it onto the request DTO when
 * there is one. It then calls the matching method on the injected dynamic distribution list
 * transaction and hands that result to BuildResponse from the base controller. Every action that
 * takes a DTO carries ValidateModel, and every non-GET action carries Audit, so those filters run
 * before the method body.
 */
using System.Net.Http;
using System.Web.Http;

using AutoMapper;

using BRARENEX.Workflow.Apis.Attributes.Filters;
using BRARENEX.Workflow.Apis.Models.Exchange;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;
using BRARENEX.Workflow.Apis.Models.ExchangeServer;

namespace BRARENEX.Workflow.Apis.Controllers
{
    /// <summary>
    /// RoutePrefix is joined to each action's Route, so Route("") maps to
    /// exchange/dynamic-distribution-list itself and "{distributionListId:int:min(1)}/rules" maps
    /// to, for example, exchange/dynamic-distribution-list/5/rules. ValidateRights sits on the
    /// class, so it applies to every action below.
    /// </summary>
    [RoutePrefix("exchange/dynamic-distribution-list")]
    [ValidateRights]
    public class ExchangeDynamicDistributionListController : BaseController
    {
        private readonly IUserPermissionsTransaction _userPermTransaction;
        /// <summary>
        /// Every action in this controller forwards its work to this transaction. The controller
        /// itself only copies ids and makes the single organization check in the add action.
        /// </summary>
        private readonly IExchangeDynamicDistributionListTransaction _exchangeDynamicDistributionListTransaction;
        private readonly IOrganizationTransaction _orgTransaction;

        /// <summary>
        /// All three dependencies arrive through the constructor, so the web host's dependency
        /// resolver must be able to build each interface or the controller cannot be created.
        /// </summary>
        public ExchangeDynamicDistributionListController(IExchangeDynamicDistributionListTransaction exchangeDynamicDistributionListTransaction,
            IUserPermissionsTransaction userPermTransaction, IOrganizationTransaction orgTransaction)
        {
            _exchangeDynamicDistributionListTransaction = exchangeDynamicDistributionListTransaction;
            _userPermTransaction = userPermTransaction;
            _orgTransaction = orgTransaction;
        }

        [HttpPost]
        [Route("")]
        [ValidateModel]
        [Audit("ExchangeDynamicDistributionList", "AddExchangeDynamicDistributionList", "",
            "input.DisplayName")]
        public HttpResponseMessage AddExchangeDynamicDistributionList(ExchangeDynamicListDto input)
        {
            // The organization id comes from the request body, so the check runs on the
            // caller-supplied OrganizationId. When it fails, ReplyForbidden is returned and the
            // transaction is never called.
            if (!CheckUserOrganizationAccessWithOrgId(input.OrganizationId))
            {
                return ReplyForbidden();
            }
            // Set only after the access check passes, this overwrites any ApiUserId the client put
            // in the body.
            input.ApiUserId = ConditionalApiUserId;
            return BuildResponse(_exchangeDynamicDistributionListTransaction.AddExchangeDynamicDistributionList(input));
        }

        [HttpDelete]
        [Route("{distributionListId:int:min(1)}")]
        [Audit("ExchangeDynamicDistributionList", "DeleteExchangeDistributionList", "distributionListId", "")]
        public HttpResponseMessage DeleteExchangeDynamicDistributionList(int distributionListId)
        {
            // Delete has no body, so the list id and ConditionalApiUserId are passed as separate
            // arguments. Its audit action name is DeleteExchangeDistributionList, without Dynamic,
            // which matters when searching audit records by name.
            return BuildResponse(_exchangeDynamicDistributionListTransaction.DeleteExchangeDynamicDistributionList(distributionListId, ConditionalApiUserId));
        }

        [HttpGet]
        [Route("{distributionListId:int:min(1)}/rules")]
        public HttpResponseMessage GetDynamicListRules(int distributionListId)
        {
            // Because of the int:min(1) constraint, a request such as .../0/rules or .../abc/rules
            // does not match this route, so the action is never entered with an id below 1.
            return BuildResponse(_exchangeDynamicDistributionListTransaction.GetDynamicListRules(distributionListId));
        }

        [HttpGet]
        [Route("{distributionListId:int:min(1)}/advprop")]
        public HttpResponseMessage GetDynamicListAdvProp(int distributionListId)
        {
            return BuildResponse(_exchangeDynamicDistributionListTransaction.GetDynamicListAdvProp(distributionListId));
        }

        [HttpPut]
        [Route("{distributionListId:int:min(1)}/rules")]
        [Audit("ExchangeDynamicDistributionList", "UpdateDynamicListRules", "distributionListId", "")]
        [ValidateModel]
        public HttpResponseMessage UpdateDynamicListRules(int distributionListId, ExchangeDynamicListRulesDto rulesDto)
        {
            // Writing the route id into the DTO makes the URL the only source of the target list,
            // and any Id sent in the body is discarded. If the body bound to null, this assignment
            // would throw before the transaction is reached.
            rulesDto.Id = distributionListId;
            return BuildResponse(_exchangeDynamicDistributionListTransaction.UpdateDynamicListRules(rulesDto));
        }

        [HttpPut]
        [Route("{distributionListId:int:min(1)}/rule-remove")]
        [Audit("ExchangeDynamicDistributionList", "RemoveDynamicListRule", "distributionListId", "")]
        [ValidateModel]
        public HttpResponseMessage RemoveDynamicListRule(int distributionListId, ExchangeDynamicListRuleRemoveDto ruleDto)
        {
            // Removing a rule uses PUT on a separate rule-remove path rather than DELETE. This
            // lets the rule to remove travel in the body as ExchangeDynamicListRuleRemoveDto.
            ruleDto.Id = distributionListId;
            return BuildResponse(_exchangeDynamicDistributionListTransaction.RemoveDynamicListRule(ruleDto));
        }

        [HttpPut]
        [Route("{distributionListId:int:min(1)}/advprop")]
        [Audit("ExchangeDynamicDistributionList", "UpdateDynamicListAdvProp", "distributionListId",
            "")]
        [ValidateModel]
        public HttpResponseMessage UpdateDynamicListAdvProp(int distributionListId, ExchangeDynamicListAdvPropDto propDto)
        {
            propDto.Id = distributionListId;
            // The transaction method behind the advprop route is named
            // UpdateDynamicListAdvProperties, not UpdateDynamicListAdvProp.
            return BuildResponse(_exchangeDynamicDistributionListTransaction.UpdateDynamicListAdvProperties(propDto));
        }

        [HttpGet]
        [Route("{distributionListId:int:min(1)}/email-addresses")]
        [ValidateModel]
        public HttpResponseMessage GetDynamicListEmailAddresses(int distributionListId)
        {
            return BuildResponse(_exchangeDynamicDistributionListTransaction.GetDynamicListEmailAddresses(distributionListId));
        }

        [HttpPost]
        [Route("{distributionListId:int:min(1)}/email-addresses")]
        [Audit("ExchangeDynamicDistributionList", "AddDynamicListEmailAddress", "distributionListId", "")]
        [ValidateModel]
        public HttpResponseMessage AddDynamicListEmailAddress(int distributionListId, AddRecipientEmailAddressDto listDet)
        {
            // Email address DTOs identify the list by RecipientId rather than Id, so the route id
            // is copied there.
            listDet.RecipientId = distributionListId;
            return BuildResponse(_exchangeDynamicDistributionListTransaction.AddDynamicListEmailAddress(listDet));
        }

        [HttpDelete]
        [Route("{distributionListId:int:min(1)}/email-addresses")]
        [Audit("ExchangeDynamicDistributionList", "DeleteDynamicListEmailAddress", "distributionListId", "")]
        [ValidateModel]
        public HttpResponseMessage DeleteDynamicListEmailAddress(int distributionListId, [FromUri]DeleteRecipientEmailAddressDto listDet)
        {
            // Because of [FromUri], this DTO is bound from the query string rather than the body,
            // so the fields of this DELETE travel in the URL. RecipientId is still overwritten
            // from the route.
            listDet.RecipientId = distributionListId;
            return BuildResponse(_exchangeDynamicDistributionListTransaction.DeleteDynamicListEmailAddress(listDet));
        }

        [HttpPut]
        [Route("{distributionListId:int:min(1)}/email-addresses")]
        [Audit("ExchangeDynamicDistributionList", "SetDynamicListPrimaryEmailAddress", "distributionListId", "")]
        [ValidateModel]
        public HttpResponseMessage SetDynamicListPrimaryEmailAddress(int distributionListId, SetRecipientPrimaryEmailAddressDto listDet)
        {
            // The email-addresses path serves GET, POST, DELETE and PUT, and the HTTP verb alone
            // decides between reading, adding, removing and setting the primary address.
            listDet.RecipientId = distributionListId;
            return BuildResponse(_exchangeDynamicDistributionListTransaction.SetDynamicListPrimaryEmailAddress(listDet));
        }

        [HttpGet]
        [Route("{distributionListId:int:min(1)}/accepted-senders")]
        [ValidateModel]
        public HttpResponseMessage GetDynamicListAcceptedSenders(int distributionListId)
        {
            return BuildResponse(_exchangeDynamicDistributionListTransaction.GetDynamicListAcceptedSenders(distributionListId));
        }

        [HttpPut]
        [Route("{distributionListId:int:min(1)}/accepted-senders")]
        [Audit("ExchangeDynamicDistributionList", "AddDynamicListAcceptedSenders", "distributionListId", "")]
        [ValidateModel]
        public HttpResponseMessage AddDynamicListAcceptedSenders(int distributionListId, ExchangeRecipientListDto listDet)
        {
            // Accepted senders, rejected senders, send-on-behalf users and send-as permissions all
            // use ExchangeRecipientListDto. For each of them, PUT adds the listed recipients and
            // DELETE removes them, both after the route id is copied into RecipientId.
            listDet.RecipientId = distributionListId;
            return BuildResponse(_exchangeDynamicDistributionListTransaction.AddDynamicListAcceptedSenders(listDet));
        }

        [HttpDelete]
        [Route("{distributionListId:int:min(1)}/accepted-senders")]
        [Audit("ExchangeDynamicDistributionList", "RemoveDynamicListAcceptedSenders", "distributionListId", "")]
        [ValidateModel]
        public HttpResponseMessage RemoveDynamicListAcceptedSenders(int distributionListId, [FromBody]ExchangeRecipientListDto listDet)
        {
            // [FromBody] on a DELETE makes Web API read the recipient list from the request body,
            // so clients must send a body with this DELETE.
            listDet.RecipientId = distributionListId;
            return BuildResponse(_exchangeDynamicDistributionListTransaction.RemoveDynamicListAcceptedSenders(listDet));
        }

        [HttpGet]
        [Route("{distributionListId:int:min(1)}/rejected-senders")]
        public HttpResponseMessage GetDynamicListRejectedSenders(int distributionListId)
        {
            return BuildResponse(_exchangeDynamicDistributionListTransaction.GetDynamicListRejectedSenders(distributionListId));
        }

        [HttpPut]
        [Route("{distributionListId:int:min(1)}/rejected-senders")]
        [Audit("ExchangeDynamicDistributionList", "AddDynamicListRejectedSenders", "distributionListId", "")]
        [ValidateModel]
        public HttpResponseMessage AddDynamicListRejectedSenders(int distributionListId, ExchangeRecipientListDto listDet)
        {
            listDet.RecipientId = distributionListId;
            return BuildResponse(_exchangeDynamicDistributionListTransaction.AddDynamicListRejectedSenders(listDet));
        }

        [HttpDelete]
        [Route("{distributionListId:int:min(1)}/rejected-senders")]
        [Audit("ExchangeDynamicDistributionList", "RemoveDynamicListRejectedSenders", "distributionListId", "")]
        [ValidateModel]
        public HttpResponseMessage RemoveDynamicListRejectedSenders(int distributionListId, [FromBody]ExchangeRecipientListDto listDet)
        {
            listDet.RecipientId = distributionListId;
            return BuildResponse(_exchangeDynamicDistributionListTransaction.RemoveDynamicListRejectedSenders(listDet));
        }

        [HttpGet]
        [Route("{distributionListId:int:min(1)}/send-on-behalf")]
        [ValidateModel]
        public HttpResponseMessage GetDynamicListSendOnBehalfUsers(int distributionListId)
        {
            // The transaction method here is GetDynamicListsSendOnBehalfUsers, with Lists in the
            // plural, unlike the action name.
            return BuildResponse(_exchangeDynamicDistributionListTransaction.GetDynamicListsSendOnBehalfUsers(distributionListId));
        }

        [HttpPut]
        [Route("{distributionListId:int:min(1)}/send-on-behalf")]
        [Audit("ExchangeDynamicDistributionList", "AddDynamicListSendOnBehalfUsers", "distributionListId", "")]
        [ValidateModel]
        public HttpResponseMessage AddDynamicListSendOnBehalfUsers(int distributionListId, ExchangeRecipientListDto listDet)
        {
            listDet.RecipientId = distributionListId;
            return BuildResponse(_exchangeDynamicDistributionListTransaction.AddDynamicListSendOnBehalfUsers(listDet));
        }

        [HttpDelete]
        [Route("{distributionListId:int:min(1)}/send-on-behalf")]
        [Audit("ExchangeDynamicDistributionList", "RemoveDynamicListSendOnBehalfUsers", "distributionListId", "")]
        [ValidateModel]
        public HttpResponseMessage RemoveDynamicListSendOnBehalfUsers(int distributionListId, [FromBody]ExchangeRecipientListDto listDet)
        {
            listDet.RecipientId = distributionListId;
            return BuildResponse(_exchangeDynamicDistributionListTransaction.RemoveDynamicListSendOnBehalfUsers(listDet));
        }

        [HttpPut]
        [Route("{distributionListId:int:min(1)}/send-as-permissions")]
        [Audit("ExchangeDynamicDistributionList", "AddListSendAsPermission", "distributionListId", "")]
        [ValidateModel]
        public HttpResponseMessage AddDynamicListSendAsPermission(int distributionListId, ExchangeRecipientListDto listDet)
        {
            listDet.RecipientId = distributionListId;
            return BuildResponse(_exchangeDynamicDistributionListTransaction.AddDynamicListSendAsPermission(listDet));
        }

        [HttpDelete]
        [Route("{distributionListId:int:min(1)}/send-as-permissions/delete")]
        [Audit("ExchangeDynamicDistributionList", "RemoveListSendAsPermission", "distributionListId", "")]
        [ValidateModel]
        public HttpResponseMessage RemoveDynamicListSendAsPermission(int distributionListId, ExchangeRecipientListDto listDet)
        {
            // Unlike the other removals, send-as removal is routed to send-as-permissions/delete
            // rather than sharing the PUT path. Its DTO has no binding attribute, so Web API binds
            // this complex type from the body by default.
            listDet.RecipientId = distributionListId;
            return BuildResponse(_exchangeDynamicDistributionListTransaction.RemoveDynamicListSendAsPermission(listDet));
        }

        [HttpGet]
        [Route("{distributionListId:int:min(1)}/send-as-permissions")]
        [ValidateModel]
        public HttpResponseMessage GetDynamicListSendAsPermission(int distributionListId)
        {
            // This reads from send-as-permissions without the /delete suffix, which is the same
            // path that PUT adds to.
            return BuildResponse(_exchangeDynamicDistributionListTransaction.GetDynamicListSendAsPermission(distributionListId));
        }
    }
}
