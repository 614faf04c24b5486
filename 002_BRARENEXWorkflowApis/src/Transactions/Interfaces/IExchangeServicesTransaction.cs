using BRARENEX.Workflow.Apis.Models.QueuedOperation;
using BRARENEX.Workflow.Apis.Models.Shared;
using System;

namespace BRARENEX.Workflow.Apis.Transactions.Interfaces
{
    public interface IExchangeServicesTransaction
    {
        /// <summary>
        /// The callback receives a log line and returns a bool, and implementations may call it
        /// while tasks run.
        /// </summary>
        Func<string, bool> LogCallback { get; set; }

        /// <summary>
        /// To recurring excution of services.
        /// </summary>
        StatusDto ExchangeServiceTasks();

        /// <summary>
        /// To sync exchange resources.
        /// </summary>
        StatusDto SyncExchangeResources(int userId, bool logging = false, int orgId = 0
            , bool syncMbx = true
            , bool syncContacts = true
            , bool syncDls = true
            , bool syncDynamicDls = true);

        /// <summary>
        /// Cleans up operation table.
        /// </summary>
        StatusDto CleanUpOperation();

        /// <summary>
        /// Cleans up operation.
        /// </summary>
        /// <param name="operation"></param>
        /// <returns></returns>
        bool CleanUpOperation(OperationsDto operation);

        BRARENEX.Workflow.Apis.Models.Exchange.ExgMailboxesDto GetAllSystemMailboxesByOrganizationId(int organizationId, int apiUserId);

        /// <summary>Carries out each pending queued operation and records it done or failed (services/exchange-queued-op).</summary>
        StatusDto DoQueuedOperationsSync(bool logging);

        /// <summary>Synchronises the Exchange organizations' resources (services/exchange-sync-resources).</summary>
        StatusDto SyncOrganizationResources(bool logging, int orgId);

        /// <summary>Synchronises the Exchange organizations' mailboxes (services/mailboxes).</summary>
        StatusDto SyncMailboxResources(bool logging);
    }
}
