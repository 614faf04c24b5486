/*
 * Declares one search returning sold plan details for a PurchasedPlanSearchDto.
 */
using BRARENEX.Workflow.Apis.Models.Plan;

namespace BRARENEX.Workflow.Apis.Transactions.Interfaces
{
    public interface IPurchasedPlanTransaction
    {
        SoldPlansDto GetPurchasedPlanDetails(PurchasedPlanSearchDto purchasedPlan);
    }
}
