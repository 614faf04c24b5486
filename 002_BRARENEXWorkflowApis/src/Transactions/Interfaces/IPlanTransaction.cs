/*
 * Declares plan management: adding, copying, importing, updating, deleting and reading plans,
 * listing and summarising them per user, checking names and access, counting usage and pricing a
 * plan.
 */
using BRARENEX.Workflow.Apis.Models.Plan;
using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Transactions.Interfaces
{
    public interface IPlanTransaction
    {
        /// <summary>
        /// copiedFromPlanId is nullable, so a call may pass no source plan.
        /// </summary>
        PlanDto PlanAdd(PlanDto planDetails, int? copiedFromPlanId);

        PlanDto PlanUpdate(int planId, PlanDto planDetails);

        PlanDto GetPlan(int planId);

        StatusDto PlanDelete(int planId);

        /// <summary>
        /// apiUserId and conditionalApiUserId are adjacent ints, so their order is not checked.
        /// </summary>
        PlanListDto GetAllPlansList(PlanSearchDto searchDetails, int apiUserId, int conditionalApiUserId);

        PlanStatsDto GetPlanStats(int apiUserId, int conditionalApiUserId);

        StatsListDto GetPlanStatsForUserList(int ownerId, StatsUserSearchDto statsSearchDto, int apiUserId, int conditionalApiUserId);

        StatusDto IsPlanNameAvailable(string planName, int conditionalApiUser = 0);

        /// <summary>
        /// bool? adds a third answer, null, beside true and false, which callers must handle.
        /// </summary>
        bool? IsUserAuthorizedToManagePlan(int planId, int userId);

        bool? IsUserAuthorizedToViewPlan(int planId, int userId);

        PlanListDto SaveImportPlan(string selectedPlans, int apiUserId, int conditionalApiUserId);

        PlanDto CopyPlan(int planId, int apiUserId);

        void IncreasePlanUsage(int planId);

        void DecreasePlanUsage(int planId);

        bool IsPlanVisibletoUser(int planId, int userId);

        /// <summary>
        /// ItemReccDurationId is 0 when omitted.
        /// </summary>
        decimal GetPlanPrice(PlanDto planDto, int ItemReccDurationId = 0);
    }
}
