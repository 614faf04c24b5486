/*
 * Declares billing jobs: bucket billing, billing operations, resuming a life cycle, and billing
 * driven by an alert-days string.
 */
using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Transactions.Interfaces
{
    public interface IBillingServicesTransaction
    {
        StatusDto ProcessIaasBucketBilling(int apiUserId);

        StatusDto PerformBillingOperations(int apiUserId);

        StatusDto ResumeLifeCycle(int apiUserId, int userId = 0);
        StatusDto ProcessBilling(string billingAlertDays);
    }
}
