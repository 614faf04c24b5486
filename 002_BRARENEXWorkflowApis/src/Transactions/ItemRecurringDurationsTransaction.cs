/*
 * Keeps ItemRecurringDurations rows, each linking an item, found by ItemId and ItemType, to one
 * RecurringDurations row with its own price. Plan rows are priced from the plan's price scaled to
 * the duration's months. Adding does not check for rows already there, so replacing a plan's
 * durations needs DeleteItemRecurringDurationsForExistingPlan before adding again, or the rows are
 * duplicated.
 */
using System.Linq;
using System.Net;
using BRARENEX.DAL.Core;
using BRARENEX.DAL.Entities;
using BRARENEX.Workflow.Apis.Models.BillingConfig;
using BRARENEX.Workflow.Apis.Models.Plan;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;
using LinqToDB;

namespace BRARENEX.Workflow.Apis.Transactions
{
    /// <summary>
    /// The recurring durations (RecurringDurations: Duration months) an item such as a plan is
    /// sold for, each at the item's price for that many months (ItemRecurringDurations).
    /// </summary>
    public class ItemRecurringDurationsTransaction : TransactionBase, IItemRecurringDurationsTransaction
    {
        /// <summary>
        /// This is the ItemType value stored for plans, and every plan method filters on it.
        /// </summary>
        public const string PlanItemType = "Plan";

        public ItemRecurringDurationsTransaction(IErrorLogTransaction logger, string transectionName) : base(logger, transectionName)
        {
        }

        public ItemBillingDetailsDto GetItemRecurringDurations(int sourceItemId, string itemType, int ownerId)
        {
            using (var scope = new UnitOfWorkScope())
            {
                var uow = new UnitOfWork();
                // Rows are matched on item id and type only.
                var items = uow.Repository<ItemRecurringDurations>().Where(x => x.ItemId == sourceItemId && x.ItemType == itemType).ToList();
                // Every duration is loaded once to look up names in memory. A row whose duration
                // is missing gets a null Name.
                var durations = uow.Repository<RecurringDurations>().ToList();
                scope.Complete();
                return new ItemBillingDetailsDto
                {
                    ItemId = sourceItemId,
                    ItemType = itemType,
                    RecurringDurations = items.Select(x => new ItemRecurringDurationDto
                    {
                        ItemRecurringDurationId = x.Id,
                        RecurringDurationId = x.RecurringDurationId,
                        Name = durations.FirstOrDefault(d => d.Id == x.RecurringDurationId)?.Name,
                        Price = x.Price
                    }).ToList(),
                    Code = ((int)HttpStatusCode.OK).ToString(),
                    Success = true
                };
            }
        }

        /// <summary>Each active recurring duration, at the plan's price per period times its months.</summary>
        public void AddItemRecurringDurationsForNewPlan(int planId)
        {
            using (var scope = new UnitOfWorkScope())
            {
                var uow = new UnitOfWork();
                var plan = uow.Repository<Plan>().Get(planId);
                if (plan != null)
                {
                    // Only the active durations that belong to the plan's owner are used.
                    foreach (var duration in uow.Repository<RecurringDurations>().Where(x => x.IsActive && x.OwnerId == plan.OwnerId).ToList())
                    {
                        uow.Repository<ItemRecurringDurations>().Add(new ItemRecurringDurations
                        {
                            ItemId = planId,
                            ItemType = PlanItemType,
                            RecurringDurationId = duration.Id,
                            Price = plan.Price * duration.Duration / (plan.Period > 0 ? plan.Period : 1)
                        });
                    }
                }
                // When the plan is missing, nothing is added and the scope still completes.
                scope.Complete();
            }
        }

        public void AddItemRecurringDurationsForExistingPlan(PlanDto plan)
        {
            // ItemId is used when it is set, otherwise PlanId.
            AddItemRecurringDurationsForNewPlan(plan.ItemId ?? plan.PlanId);
        }

        public void DeleteItemRecurringDurationsForExistingPlan(int planId)
        {
            using (var scope = new UnitOfWorkScope())
            {
                // All of the plan's rows are removed in one DELETE statement.
                new UnitOfWork().Repository<ItemRecurringDurations>().Where(x => x.ItemId == planId && x.ItemType == PlanItemType).Delete();
                scope.Complete();
            }
        }

        public ItemBillingDetailsDto GetPlanRecurringDurations(int planId)
        {
            // GetItemRecurringDurations is called with an ownerId of 0.
            return GetItemRecurringDurations(planId, PlanItemType, 0);
        }
    }
}
