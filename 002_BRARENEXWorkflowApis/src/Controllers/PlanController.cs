/*
 * Serves the "plans" HTTP endpoints: it adds, updates, reads, deletes, lists, imports and copies
 * plans, and also returns stats and checks whether a plan name is taken. Each action hands the
 * work to injected transaction objects and returns the result as a 200 response. Actions that read
 * or change a single plan first run a view or manage check and stop with an unauthorized response
 * if it fails. When a plan is added, updated or copied, its recurring durations are kept in step
 * using the plan's ItemId. The plan call must therefore run first, because its result supplies
 * that ItemId.
 */
using BRARENEX.Workflow.Apis.Attributes.Filters;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;
using System;
using System.Net;
using System.Net.Http;
using System.Web.Http;
using System.Web.Http.Description;
using BRARENEX.Workflow.Apis.Helpers;
using BRARENEX.Workflow.Apis.Models.Plan;
using BRARENEX.Common.Constants;
using BRARENEX.Common.Helpers;
using BRARENEX.Workflow.Apis.Models.Shared;
using BRARENEX.Workflow.Apis.Services.Plan;

namespace BRARENEX.Workflow.Apis.Controllers
{
    [RoutePrefix("plans")]
    [ValidateRights]
    public class PlanController : BaseController
    {
        readonly IUserPermissionsTransaction _userPermTransaction;
        private readonly IPlanTransaction _planTransaction;
        private readonly ISoldPlanTransaction _soldPlanTransaction;
        private readonly IUserTransaction _userTransaction;
        private readonly IItemRecurringDurationsTransaction _itemRecurringDurationsTransaction;

        public PlanController(IPlanTransaction planTransaction, IUserPermissionsTransaction userPermTransaction, IUserTransaction userTransaction, ISoldPlanTransaction soldPlanTransaction, IItemRecurringDurationsTransaction itemRecurringDurationsTransaction)
        {
            _planTransaction = planTransaction;
            _userPermTransaction = userPermTransaction;
            _soldPlanTransaction = soldPlanTransaction;
            _userTransaction = userTransaction;
            _itemRecurringDurationsTransaction = itemRecurringDurationsTransaction;
        }

        [HttpPost]
        [Audit(Controller = "Plans", Action = "AddPlan", ParameterNames = "input.DisplayName", Permission = "")]
        [Route("")]
        [ValidateModel]
        public HttpResponseMessage AddPlan(PlanDto input)
        {
            // The owner comes from OwnerUsername in the payload. The permission check compares
            // that owner with the conditional API user id, not with CurrentUserId directly.
            var owner = _userTransaction.GetOwnerByUsername(input.OwnerUsername);
            var conditionalApiUserId = _userTransaction.GetConditionalRequestApiUserId(CurrentUserId);
            if (!PlanHelper.IsUserAllowedToManagePlan(conditionalApiUserId, owner.UserId))
            {
                return Request.CreateUnauthorizedResponse();
            }
            PlanDto plan = _planTransaction.PlanAdd(input, null);
            // The ItemId is taken from the plan that PlanAdd returns. Reading ItemId.Value throws
            // InvalidOperationException if that ItemId is null.
            _itemRecurringDurationsTransaction.AddItemRecurringDurationsForNewPlan(plan.ItemId.Value);

            var response = Request.CreateResponse(HttpStatusCode.OK, plan);
            return response;
        }

        /// <summary>
        /// There are two routes. With the empty one, planId is not in the path, so Web API has to
        /// bind it from the query string.
        /// </summary>
        [Audit(Controller = "Plans", Action = "UpdatePlan", ParameterNames = "input.DisplayName", Permission = "planId")]
        [Route("")]
        [Route("{planId:int:min(1)}")]
        [HttpPut]
        [ValidateModel]
        public HttpResponseMessage UpdatePlan(int planId, PlanDto input, string updateType = "")
        {
            // Update and delete use the manage-level check. Reads use the separate view-level
            // check.
            var authRes = _planTransaction.IsUserAuthorizedToManagePlan(planId, CurrentUserId);
            if (!authRes.Value)
            {
                return Request.CreateUnauthorizedResponse();
            }

            PlanDto plan = _planTransaction.PlanUpdate(planId, input);
            // Existing durations are always deleted first and are re-added only when
            // IsItemRecurringDuration is true. Clearing the flag therefore removes them. Adding
            // before deleting would wipe out the rows just added.
            _itemRecurringDurationsTransaction.DeleteItemRecurringDurationsForExistingPlan(plan.ItemId.Value);
            if (plan.IsItemRecurringDuration == true)
            {
                _itemRecurringDurationsTransaction.AddItemRecurringDurationsForExistingPlan(plan);
            }

            var response = Request.CreateResponse(HttpStatusCode.OK, plan);
            return response;
        }

        /// <summary>
        /// The route name lets other code generate links to this action.
        /// </summary>
        [Route("{planId:int:min(1)}", Name = "GetPlanDetails")]
        [HttpGet]
        public HttpResponseMessage GetPlanDetails(int planId)
        {
            var authRes = _planTransaction.IsUserAuthorizedToViewPlan(planId, CurrentUserId);
            if (!authRes.Value)
            {
                return Request.CreateUnauthorizedResponse();
            }

            PlanDto plan = _planTransaction.GetPlan(planId);

            var response = Request.CreateResponse(HttpStatusCode.OK, plan);
            return response;
        }

        [Route("{planId:int:min(1)}")]
        [Audit(Controller = "Plans", Action = "DeletePlan", ParameterNames = "", Permission = "planId")]
        [HttpDelete]
        public HttpResponseMessage DeletePlan(int planId)
        {
            var authRes = _planTransaction.IsUserAuthorizedToManagePlan(planId, CurrentUserId);
            if (!authRes.Value)
            {
                return Request.CreateUnauthorizedResponse();
            }

            // The response body is whatever PlanDelete returns.
            var plan = _planTransaction.PlanDelete(planId);
            var response = Request.CreateResponse(HttpStatusCode.OK, plan);
            return response;
        }

        /// <summary>
        /// There is no per-plan check here. The list is scoped by passing both CurrentUserId and
        /// the conditional API user id to the transaction.
        /// </summary>
        [Route("")]
        [HttpGet]
        [ValidateModel]
        public HttpResponseMessage GetAllPlans([FromUri]PlanSearchDto searchDto)
        {
            var conditionalApiUserId = _userTransaction.GetConditionalRequestApiUserId(CurrentUserId);
            PlanListDto plans = _planTransaction.GetAllPlansList(searchDto, CurrentUserId, conditionalApiUserId);

            var response = Request.CreateResponse(HttpStatusCode.OK, plans);
            return response;
        }


        [Route("stats")]
        [ValidateModel]
        [HttpGet]
        public HttpResponseMessage GetAllStats()
        {
            var conditionalApiUserId = _userTransaction.GetConditionalRequestApiUserId(CurrentUserId);
            // Stats are scoped the same way as the plan list, using both user ids.
            var response = Request.CreateResponse(HttpStatusCode.OK, _planTransaction.GetPlanStats(CurrentUserId, conditionalApiUserId));

            return response;
        }


        /// <summary>
        /// The min(1) constraint means an ownerId of zero or below does not match this route.
        /// </summary>
        [Route("stats/{ownerId:int:min(1)}")]
        [ValidateModel]
        [HttpGet]
        public HttpResponseMessage GetAllStatsUserList(int ownerId, [FromUri]StatsUserSearchDto statsUserSearchDto)
        {
            var conditionalApiUserId = _userTransaction.GetConditionalRequestApiUserId(CurrentUserId);
            return Request.CreateResponse(HttpStatusCode.OK, _planTransaction.GetPlanStatsForUserList(ownerId, statsUserSearchDto, CurrentUserId, conditionalApiUserId));
        }

        [Route("plan-names/{planName}")]
        [HttpGet]
        public HttpResponseMessage IsPlanNameAvailable(string planName)
        {
            // Only the controller-level rights filter applies here. The availability result is
            // returned as is.
            var res = _planTransaction.IsPlanNameAvailable(planName);

            return Request.CreateResponse(HttpStatusCode.OK, res);
        }

        [Audit(Controller = "Plans", Action = "SaveImportPlan", ParameterNames = "selectedPlans", Permission = "")]
        [Route("import/{selectedPlans}")]
        [HttpPost]
        [ValidateModel]
        public HttpResponseMessage SaveImportPlan(string selectedPlans)
        {
            var conditionalApiUserId = _userTransaction.GetConditionalRequestApiUserId(CurrentUserId);
            // selectedPlans arrives as a single path segment and is passed unchanged to
            // SaveImportPlan, together with both user ids.
            PlanListDto plans = _planTransaction.SaveImportPlan(selectedPlans, CurrentUserId, conditionalApiUserId);
            return Request.CreateResponse(HttpStatusCode.OK, plans);
        }


        [Route("{planId:int:min(1)}/copy")]
        [HttpPost]
        public HttpResponseMessage CopyPlan(int planId)
		{
			// This action makes no view or manage check of its own. CurrentUserId goes into
			// CopyPlan.
			var plan = _planTransaction.CopyPlan(planId, CurrentUserId);
            // As in AddPlan, the copy gets its durations through its new ItemId. That ItemId must
            // not be null.
            _itemRecurringDurationsTransaction.AddItemRecurringDurationsForNewPlan(plan.ItemId.Value);
            return Request.CreateResponse(HttpStatusCode.OK, plan);
		}


        [HttpGet]
        [Route("{planId:int:min(1)}/recurring-durations")]
        public HttpResponseMessage GetItemRecurringDurations(int planId)
        {
            var authRes = _planTransaction.IsUserAuthorizedToViewPlan(planId, CurrentUserId);
            if (!authRes.Value)
            {
                return Request.CreateUnauthorizedResponse();
            }

            // Durations are looked up by planId, but only after the view check passes.
            return Request.CreateResponse(HttpStatusCode.OK, _itemRecurringDurationsTransaction.GetPlanRecurringDurations(planId));
        }
    }
}
