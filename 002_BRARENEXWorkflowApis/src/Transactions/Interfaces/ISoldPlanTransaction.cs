using BRARENEX.Workflow.Apis.Models.Plan;
using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Transactions.Interfaces
{
    public interface ISoldPlanTransaction
    {
        /// <summary>
        /// Records a plan sold to a customer and returns the stored sale.
        /// </summary>
        SoldPlanDto AddSoldPlan(SoldPlanDto soldPlanDetails);

        SoldPlanDto GetSoldPlanDetails(int soldPlanId);

        /// <summary>
        /// Delete returns a plan-specific status type, not the shared status.
        /// </summary>
        SoldPlanStatusDto DeleteSoldPlan(int apiUserId, int soldPlanId);

        SoldPlansDto GetAllSoldPlans(SoldPlanSearchDto searchDetails);

        /// <summary>
        /// Takes a separate type that carries the disabled flag.
        /// </summary>
        StatusDto UpdateSoldPlan(SoldPlansIsDisabled soldPlans);

        /// <summary>
        /// Billing details are updated on their own, apart from the rest of the plan.
        /// </summary>
        StatusDto UpdateSoldPlanBillingDetails(SoldPlanBillingDetailDto soldPlanBillingDetailDto);

        /// <summary>
        /// True when the given plan has been sold to the given user under the given owner.
        /// </summary>
        bool IsPlanSoldtoUser(int planId, int userId, int ownerId);

        /// <summary>
        /// A single call either adds or updates the consumed resource record for a sold plan.
        /// </summary>
        ConsumedRes2SoldPlanDto AddUpdateConsumedRes2SoldPlan(ConsumedRes2SoldPlanDto consumedRes2SoldPlanDto);

        ConsumedRes2SoldPlanDto GetConsumedSoldPlanDetails(int id);

        ConsumedRes2SoldPlansDto GetConsumedRes2SoldPlans(ConsumedRes2SoldPlanSearchDto searchDetails);

        /// <summary>
        /// Groups the items provisioned under one sold plan by resource.
        /// </summary>
        ProvisionedItemsByResourceDto GetProvisionedItemsByResource(int soldPlanId);
    }
}
