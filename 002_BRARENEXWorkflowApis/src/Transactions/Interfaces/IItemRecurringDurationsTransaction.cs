/*
 * Declares how recurring billing durations are read for an item or a plan, and added, refreshed or
 * deleted for plans. The plan writes return void, so callers get no status back from them.
 */
using BRARENEX.Workflow.Apis.Models.BillingConfig;

namespace BRARENEX.Workflow.Apis.Transactions.Interfaces
{
    public interface IItemRecurringDurationsTransaction
    {
        ItemBillingDetailsDto GetItemRecurringDurations(int sourceItemId, string itemType, int ownerId);

        void AddItemRecurringDurationsForNewPlan(int planId);

        void AddItemRecurringDurationsForExistingPlan(BRARENEX.Workflow.Apis.Models.Plan.PlanDto plan);

        void DeleteItemRecurringDurationsForExistingPlan(int planId);

        ItemBillingDetailsDto GetPlanRecurringDurations(int planId);
    }
}
