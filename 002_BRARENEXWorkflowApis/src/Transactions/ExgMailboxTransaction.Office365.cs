using BRARENEX.Workflow.Apis.Models.QueuedOperation;
using BRARENEX.Workflow.Apis.Models.Shared;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;

namespace BRARENEX.Workflow.Apis.Transactions
{
    /// <summary>The mailbox work that the Office 365 mail domains start.</summary>
    public partial class ExgMailboxTransaction
    {
        public IQueuedOperationTransaction QueuedOperations { get; set; }

        /// <summary>Queues the raise of the organization's maximum number of accepted domains, for the queued-operations service.</summary>
        public StatusDto TaskIncreaseMaxDomains(int organizationId) =>
            QueuedOperations.AddQueuedOperation(new QueuedOperationDto { ItemSourceId = organizationId, Data = nameof(TaskIncreaseMaxDomains) });
    }
}
