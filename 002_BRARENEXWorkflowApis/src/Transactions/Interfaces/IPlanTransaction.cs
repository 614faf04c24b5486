using BRARENEX.Workflow.Apis.Models.Plan;
using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Transactions.Interfaces
{
    /// <summary>
    /// Contract for plans, their visibility, resource properties and pricing.
    /// </summary>
    public interface IPlanTransaction
    {
        PlanDto AddPlan(PlanDto planDetails);

        PlanDto UpdatePlan(PlanDto planDetails);

        PlanDto GetPlanDetails(int planId);

        StatusDto DeletePlan(int planId, int apiUserId);

        PlansDto GetAllPlans(PlanSearchDto searchDetails);

        PlansStatsDto ListStats(StatsSearchDto statsSearchDto);

        PlansStatsListDto ListStatsUsersList(StatsUserSearchDto statsSearchDto);

        /// <summary>
        /// conditionalApiUser scopes the name check to that user.
        /// </summary>
        StatusDto IsPlanNameAvailable(string planName, int conditionalApiUser);

        PlansVisibilityDto GetAllVisiblePlans(PlansVisibilitySearchDto searchDetails);

        PlanDto SaveImportPlan(PlanDto planDetails);

        ResourcePropertiesDto GetAllResourceProperties(ResourcePropertySearchDto searchDto);

        ResourcePropertiesDto SetResourceProperties(ResourcePropertiesDto searchDto);

        bool IsPlanVisibletoUser(int planId, int userId);

        /// <summary>
        /// ItemReccDurationId defaults to 0, which callers use when no recurring duration is
        /// chosen.
        /// </summary>
        decimal GetPlanPrice(PlanDto planDto, int ItemReccDurationId = 0);
    }
}
