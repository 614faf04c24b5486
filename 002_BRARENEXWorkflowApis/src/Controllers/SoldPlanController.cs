/*
 * Exposes HTTP endpoints under the sold-plans prefix for creating, reading, listing, disabling,
 * switching, deleting and re-billing plans sold to users, plus a read of the resources provisioned
 * under one. Every action hands storage and business rules to injected transaction services and
 * only shapes requests and responses here. Endpoints that act on an existing sold plan follow one
 * order: load it, answer 404 when it is missing, check the caller's rights for the intended action
 * through ItemHelpers, then act. Creating and switching first ask the permissions service whether
 * the target plan would exceed the caller's resource limits, and switching adjusts plan usage
 * counts around the change.
 */
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web.Http;
using BRARENEX.Common.Constants;
using BRARENEX.Common.Helpers;
using BRARENEX.DAL;
using BRARENEX.Workflow.Apis.Attributes.Filters;
using BRARENEX.Workflow.Apis.Models.BillingConfig;
using BRARENEX.Workflow.Apis.Models.Plan;
using BRARENEX.Workflow.Apis.Transactions.Helper.Emails;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;

namespace BRARENEX.Workflow.Apis.Controllers
{
    /// <summary>
    /// ValidateRights applies to every action in the controller, in addition to each action's own
    /// attributes.
    /// </summary>
    [ValidateRights()]
    [RoutePrefix("sold-plans")]
    public class SoldPlanController : BaseController
    {
        /// <summary>
        /// Services injected through the constructor; the controller keeps no other state, so every
        /// request works only through these.
        /// </summary>
        private readonly IEmailHelperTransaction _emailHelperTransaction;
        private readonly IUserPermissionsTransaction _userPermissionsTransaction;
        private readonly ISoldPlanTransaction _soldPlanTransaction;
        private readonly IPlanTransaction _planTransaction;
        private readonly IUserTransaction _userTransaction;
        private readonly IInvoiceTransaction _invoiceTransaction;
        private readonly IBillingReportTransaction _billingReportTransaction;
        private readonly ITaxRuleTransaction _taxRuleTransaction;
        /// <summary>
        /// 
        /// </summary>
        /// <param name="soldPlanTransaction"></param>
        /// <param name="userPermTransaction"></param>
        /// <param name="planTransaction"></param>
        /// <param name="emailHelperTransaction"></param>
        /// <param name="userTransaction"></param>
        /// <param name="invoiceTransaction"></param>
        /// <param name="biilBillingReportTransaction"></param>
        /// <param name="taxRuleTransaction"></param>
        public SoldPlanController(ISoldPlanTransaction
            soldPlanTransaction, IUserPermissionsTransaction userPermTransaction, IPlanTransaction planTransaction, IEmailHelperTransaction emailHelperTransaction, IUserTransaction userTransaction, IInvoiceTransaction invoiceTransaction, IBillingReportTransaction biilBillingReportTransaction, ITaxRuleTransaction taxRuleTransaction)
        {
            _soldPlanTransaction = soldPlanTransaction;
            _userPermissionsTransaction = userPermTransaction;
            _planTransaction = planTransaction;
            _emailHelperTransaction = emailHelperTransaction;
            _userTransaction = userTransaction;
            _invoiceTransaction = invoiceTransaction;
            // The parameter spelled biilBillingReportTransaction is the billing report service
            // that GetProvisionedItemsByResource reads from.
            _billingReportTransaction = biilBillingReportTransaction;
            _taxRuleTransaction = taxRuleTransaction;
        }
        /// <summary>
        /// 
        /// </summary>
        /// <param name="input"></param>
        /// <returns></returns>
        [ValidateModel]
        [Route("")]
        [HttpPost]
        [Audit("SoldPlans", "AddSoldPlan", "input.PlanId", "")]
        public HttpResponseMessage AddSoldPlan(SellPlanDto input)
        {
            // A different owner may be named only when that owner sits under the calling API user;
            // when OwnerId is absent or equals ApiUserId the hierarchy lookup is skipped entirely.
            if (input.OwnerId.HasValue && input.OwnerId != input.ApiUserId)
            {
                // A missing ApiUserId becomes 0 here, so the hierarchy check then runs against
                // user 0.
                var conditionalApiUserId = input.ApiUserId.GetValueOrDefault();
                var ownerId = input.OwnerId.Value;
                if (!_userTransaction.IsUserUnderParent(conditionalApiUserId, ownerId))
                    throw new HttpResponseException(Request.CreateErrorResponse(HttpStatusCode.BadRequest, SOLD_PLAN_INPUT_OWNER_NOT_FOUND));
            }
            // Checked before anything is saved, so a plan that would exceed the caller's resource
            // limits leaves no sold plan behind and returns 400.
            var resourceLimits = _userPermissionsTransaction.ReportResourceIncrease(input.PlanId);
            if (resourceLimits.Exceeded)
                throw new HttpResponseException(Request.CreateErrorResponse(HttpStatusCode.BadRequest, SOLD_PLAN_EXCEEDS_RESOURCES));
            var item = _soldPlanTransaction.AddSoldPlan(input);
            # region Send Email Notification
            // The email needs state-based tax rules, so it goes out only when the stored item has
            // a State; without one the plan is still created and 201 is returned, but no purchase
            // email is sent.
            if (!string.IsNullOrEmpty(item.State))
            {
                // Each tax rule for the state becomes an itemTaxDetail with name, description and
                // rate, and the list is handed to the email helper.
                var itemTaxDetails = _taxRuleTransaction.GetTaxRuleDetails(item.State)
                    .Select(taxRule => new itemTaxDetail
                    {
                        TaxName = taxRule.TaxName,
                        Description = taxRule.TaxDescription,
                        Rate = taxRule.Rate
                    }).ToList();
                var currentUserId = UserClaimHelper.GetUserId();
                // Sub-users get a different purchase template from other users; the choice depends
                // on the caller's id from the claims, while the email is sent for item.UserId.
                var emailTemplate = _userTransaction.IsSubUser(currentUserId) ? EmailTemplates.SubUserPlanPurchased : EmailTemplates.PlanPurchased;
                _emailHelperTransaction.SendEmail(emailTemplate, currentUserId, AttributeType.Indivitual, item.UserId, itemTaxDetails);
            }
            #endregion
            // The caller's mobile flag from the claims is turned into its string form and returned
            // alongside the new sold plan id with 201 Created.
            string isMobile = UserClaimHelper.GetIsMobile().ToString();
            return Request.CreateResponse(HttpStatusCode.Created, new { Id = item.SoldPlanId, IsMobileSubscription = isMobile });
        }
        /// <summary>
        /// 
        /// </summary>
        /// <param name="soldPlanId"></param>
        /// <returns></returns>
        [Route("{soldPlanId:int:min(1)}", Name = "GetSoldPlanDetails")]
        [HttpGet]
        public HttpResponseMessage GetSoldPlanDetails(int soldPlanId)
        {
            // Reads the SellPlanDto rather than the SoldPlan entity used by the write endpoints,
            // so the rights check below is typed on the DTO.
            var item = _soldPlanTransaction.GetSellPlanDto(soldPlanId);
            if (item == null)
                throw new HttpResponseException(Request.CreateErrorResponse(HttpStatusCode.NotFound, SOLD_PLAN_NOT_FOUND));
            // The existence check comes first, so a missing id yields 404 before any per-item
            // rights check runs.
            ItemHelpers<SellPlanDto>.Validate(item, UserActions.Read);
            // Passes through the same SellPlanDto-to-SellPlanDto mapping that the list endpoint
            // applies, so both return the same shape.
            var output = AutoMapperConfig.Map<SellPlanDto, SellPlanDto>(item);
            return Request.CreateResponse(HttpStatusCode.OK, output);
        }
        /// <summary>
        /// 
        /// </summary>
        /// <param name="soldPlanId"></param>
        /// <returns></returns>
        [Route("{soldPlanId:int:min(1)}")]
        [HttpDelete]
        [Audit("SoldPlans", "DeleteSoldPlan", "soldPlanId", "")]
        public HttpResponseMessage DeleteSoldPlan(int soldPlanId)
        {
            // The entity is loaded, not the DTO, because its PlanId is still needed after deletion
            // to lower that plan's usage.
            var item = _soldPlanTransaction.GetSoldPlan(soldPlanId);
            if (item == null)
                throw new HttpResponseException(Request.CreateErrorResponse(HttpStatusCode.NotFound, SOLD_PLAN_NOT_FOUND));
            ItemHelpers<SoldPlan>.Validate(item, UserActions.Delete);
            // Deletion happens before the usage decrease; item still holds the PlanId from the
            // earlier load.
            _soldPlanTransaction.DeleteSoldPlan(soldPlanId);
            try
            {
                _planTransaction.DecreasePlanUsage(item.PlanId);
            }
            catch
            {
                _planTransaction.DecreasePlanUsage(item.PlanId);
            }
            return Request.CreateResponse(HttpStatusCode.NoContent);
        }
        /// <summary>
        /// 
        /// </summary>
        /// <param name="searchDto"></param>
        /// <returns></returns>
        [Route("")]
        [ValidateModel]
        [HttpGet]
        public HttpResponseMessage GetAllSoldPlans([FromUri] SoldPlanSearchDto searchDto)
        {
            // When UserId is positive, that user's sold plan ids are appended to any ids already
            // sent, widening the SoldPlanIds filter; zero or less leaves the filter as received.
            // AddRange requires SoldPlanIds to be non-null.
            if (searchDto.UserId > 0)
            {
                var items = _soldPlanTransaction.GetSoldPlanIds(searchDto.UserId);
                searchDto.SoldPlanIds.AddRange(items);
            }
            var data = _soldPlanTransaction.GetAllSoldPlans(searchDto);
            // Each result goes through the same DTO mapping as GetSoldPlanDetails; only the Data
            // list is replaced, the rest of the result object is returned as the service built it.
            data.Data = data.Data.Select(item => AutoMapperConfig.Map<SellPlanDto, SellPlanDto>(item)).ToList();
            return Request.CreateResponse(HttpStatusCode.OK, data);
        }
        /// <summary>
        /// 
        /// </summary>
        /// <param name="soldPlanId"></param>
        /// <param name="statusDto"></param>
        /// <returns></returns>
        [Route("{soldPlanId:int:min(1)}")]
        [HttpPut]
        [Audit("SoldPlans", "UpDateSoldPlans", "soldPlanId", "")]
        public HttpResponseMessage UpDateSoldPlans(int soldPlanId, SoldPlansIsDisabled statusDto)
        {
            // Same load, 404 and per-item rights sequence as the delete endpoint, here checked for
            // Update.
            var item = _soldPlanTransaction.GetSoldPlan(soldPlanId);
            if (item == null)
                throw new HttpResponseException(Request.CreateErrorResponse(HttpStatusCode.NotFound, SOLD_PLAN_NOT_FOUND));
            ItemHelpers<SoldPlan>.Validate(item, UserActions.Update);
            // Only statusDto.IsDisabled is passed on to the service.
            _soldPlanTransaction.UpDateSoldPlanStatus(soldPlanId, statusDto.IsDisabled);
            return Request.CreateResponse(HttpStatusCode.NoContent);
        }
        /// <summary>
        /// 
        /// </summary>
        /// <param name="soldPlanId"></param>
        /// <param name="planId"></param>
        /// <returns></returns>
        [Route("")]
        [Route("{soldPlanId:int:min(1)}/switch/{planId:int:min(1)}")]
        [HttpPut]
        [Audit("SoldPlans", "SwitchPlan", "soldPlanId", "")]
        [ValidateModel]
        public HttpResponseMessage SwitchPlan(int soldPlanId, int planId)
        {
            // Rejections all happen first (missing sold plan, rights, resource limits, missing
            // target plan), so no usage count or record is changed unless every check passes.
            var soldPlan = _soldPlanTransaction.GetSoldPlan(soldPlanId);
            if (soldPlan == null)
                throw new HttpResponseException(Request.CreateErrorResponse(HttpStatusCode.NotFound, RESOURCE_NOT_EXIST));
            ItemHelpers<SoldPlan>.Validate(soldPlan, UserActions.Update);
            // Limits are checked against the target plan id, not the plan currently held.
            var resourceLimits = _userPermissionsTransaction.ReportResourceIncrease(planId);
            if (resourceLimits.Exceeded)
                throw new HttpResponseException(Request.CreateErrorResponse(HttpStatusCode.BadRequest, SOLD_PLAN_EXCEEDS_RESOURCES));
            var newPlan = _planTransaction.GetPlan(planId);
            if (newPlan == null)
                throw new HttpResponseException(Request.CreateErrorResponse(HttpStatusCode.NotFound, SOLD_PLAN_NOT_FOUND));
            // The current plan is read before PlanId is overwritten, because its name goes into
            // the notification.
            var currentPlan = _planTransaction.GetPlan(soldPlan.PlanId);
            // Usage moves from the old plan to the new one around the record update: switching
            // from plan 3 to plan 5 lowers plan 3's count by one, saves the sold plan with PlanId
            // 5, then raises plan 5's count by one.
            _planTransaction.DecreasePlanUsage(soldPlan.PlanId);
            soldPlan.PlanId = planId;
            _soldPlanTransaction.UpDateSoldPlan(soldPlan);
            _planTransaction.IncreasePlanUsage(planId);
            // The collective invoice is generated only after the sold plan already points at the
            // new plan.
            _invoiceTransaction.GenerateCollectiveInvoice(soldPlanId);
            # region Send Email Notification
            // The notification carries the new plan's price, period and subscription type plus
            // both plan names, and is addressed to the sold plan's owner rather than the caller.
            _emailHelperTransaction.SendPlanChangedNotification(new PlanNotificationEvent
            {
                Price = newPlan.Price,
                Period = newPlan.Period,
                SubscriptionType = newPlan.SubscriptionType,
                OldPlan = currentPlan.Name,
                NewPlan = newPlan.Name,
                UserId = soldPlan.OwnerId
            });
            #endregion
            return Request.CreateResponse(HttpStatusCode.NoContent);
        }
        /// <summary>
        /// 
        /// </summary>
        /// <param name="soldPlanId"></param>
        /// <param name="soldPlanBillingDetail"></param>
        /// <returns></returns>
        [Audit("SoldPlans", "UpDateSoldPlans", "soldPlanId", "")]
        [Route("billingdetail/{soldPlanId:int:min(1)}")]
        [HttpPut]
        public HttpResponseMessage UpdateSoldPlanBillingDetails(int soldPlanId, SoldPlanBillingDetailDto soldPlanBillingDetail)
        {
            // Same load, 404 and Update rights sequence as UpDateSoldPlans; its audit entry also
            // records the UpDateSoldPlans name.
            var item = _soldPlanTransaction.GetSoldPlan(soldPlanId);
            if (item == null)
                throw new HttpResponseException(Request.CreateErrorResponse(HttpStatusCode.NotFound, SOLD_PLAN_NOT_FOUND));
            ItemHelpers<SoldPlan>.Validate(item, UserActions.Update);
            _soldPlanTransaction.UpdateSoldPlanBillingDetails(soldPlanId, soldPlanBillingDetail);
            return Request.CreateResponse(HttpStatusCode.NoContent);
        }
        /// <summary>
        /// 
        /// </summary>
        /// <param name="soldPlanId"></param>
        /// <returns></returns>
        [Route("provisioneditems/{soldPlanId:int:min(1)}")]
        [HttpGet]
        public HttpResponseMessage GetProvisionedItemsByResource(int soldPlanId)
        {
            // The sold plan id goes straight to the billing report service and whatever it returns
            // is sent with 200; unlike the other per-id endpoints, nothing here answers 404.
            var userPlanResources = _billingReportTransaction.GetUserPlanResources(soldPlanId);
            return Request.CreateResponse(HttpStatusCode.OK, userPlanResources);
        }
    }
}
