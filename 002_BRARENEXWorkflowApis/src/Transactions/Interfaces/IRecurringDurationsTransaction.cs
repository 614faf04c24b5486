/*
 * Declares recurring durations scoped to an owner: the list filters by recurringType, and add,
 * update and delete carry both the acting apiUserId and the ownerId.
 */
using BRARENEX.Workflow.Apis.Models.BillingConfig;
using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Transactions.Interfaces
{
    public interface IRecurringDurationsTransaction
    {
        RecurringDurationsDto GetRecurringDurationList(int ownerId, string recurringType);

        RecurringDurationDto AddRecurring(RecurringDurationDto recurringDuration, int apiUserId, int ownerId);

        StatusDto UpdateRecurring(int recurringDurationId, RecurringDurationDto recurringDuration, int apiUserId, int ownerId);

        StatusDto DeleteRecurring(int recurringDurationId, int apiUserId, int ownerId);

        RecurringDurationDto GetRecurringDurationDetails(int recurringDurationId, int apiUserId);
    }
}
