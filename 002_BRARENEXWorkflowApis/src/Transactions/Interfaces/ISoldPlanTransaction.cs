/*
 * Declares the sold-plan operations: adding a sold plan and reading it as SellPlanDto or SoldPlan.
 * It also lists a user's sold plan ids, searches, deletes, and updates status, record or billing
 * details, and checks whether a plan is sold to a user under an owner.
 */
using BRARENEX.Workflow.Apis.Models.Plan;
using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Transactions.Interfaces
{
    public interface ISoldPlanTransaction
    {
        SellPlanDto AddSoldPlan(SellPlanDto soldPlanDetails);

        SellPlanDto GetSellPlanDto(int soldPlanId);

        /// <summary>
        /// Takes the same id as GetSellPlanDto but returns the SoldPlan type.
        /// </summary>
        SoldPlan GetSoldPlan(int soldPlanId);

        System.Collections.Generic.List<int> GetSoldPlanIds(int userId);

        void DeleteSoldPlan(int soldPlanId);

        SoldPlansDto GetAllSoldPlans(SoldPlanSearchDto searchDetails);

        /// <summary>
        /// Changes only the disabled state, given as a bool beside the id.
        /// </summary>
        void UpDateSoldPlanStatus(int soldPlanId, bool isDisabled);

        void UpDateSoldPlan(SoldPlan soldPlan);

        /// <summary>
        /// The billing details come as their own DTO, keyed by the sold plan id.
        /// </summary>
        void UpdateSoldPlanBillingDetails(int soldPlanId, SoldPlanBillingDetailDto soldPlanBillingDetailDto);

        /// <summary>
        /// A true result needs the plan id, user id and owner id together.
        /// </summary>
        bool IsPlanSoldtoUser(int planId, int userId, int ownerId);

        /// <summary>The sold plan of that id (an empty one when there is none).</summary>
        SoldPlan GetAgainstSoldPlanId(int? soldPlanId);

    }
}
