using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using BRARENEX.Common.Constants;
using BRARENEX.Common.Provisioning.Dtos.Exchange;
using BRARENEX.DAL.Core;
using BRARENEX.DAL.Entities;
using BRARENEX.Workflow.Apis.Models.Exchange;
using BRARENEX.Workflow.Apis.Models.QueuedOperation;
using BRARENEX.Workflow.Apis.Models.Shared;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;

namespace BRARENEX.Workflow.Apis.Transactions
{
    /// <summary>
    /// The scheduled Exchange work: the mailbox rows of the Exchange organizations brought in line
    /// with the mailboxes their Exchange server holds, and the clean-up of finished queued operations.
    /// </summary>
    public class ExchangeServicesTransaction : TransactionBase, IExchangeServicesTransaction
    {
        public ExchangeServicesTransaction(IErrorLogTransaction logger, string transectionName) : base(logger, transectionName)
        {
        }

        public Func<string, bool> LogCallback { get; set; }

        private ExgMailboxTransaction Mailboxes => new ExgMailboxTransaction(_logger, nameof(ExgMailboxTransaction));

        private QueuedOperationTransaction QueuedOperations => new QueuedOperationTransaction(_logger, nameof(QueuedOperationTransaction));

        public StatusDto ExchangeServiceTasks()
        {
            var sync = SyncExchangeResources(0);
            var cleanUp = CleanUpOperation();
            return new StatusDto { Success = sync.Success && cleanUp.Success, Code = ((int)HttpStatusCode.OK).ToString(), Message = sync.Message + "; " + cleanUp.Message };
        }

        /// <summary>
        /// For each Exchange organization (of the user when userId is set, or the one orgId names), a
        /// mailbox the server holds and the panel does not is recorded, and a mailbox row whose mailbox
        /// the server no longer holds is removed. Contacts and lists are not recorded here.
        /// </summary>
        public StatusDto SyncExchangeResources(int userId, bool logging = false, int orgId = 0, bool syncMbx = true, bool syncContacts = true, bool syncDls = true, bool syncDynamicDls = true)
        {
            List<Organization> orgs;
            using (var scope = new UnitOfWorkScope())
            {
                orgs = new UnitOfWork().Repository<Organization>().Where(x => x.OrganizationType == ServerRoleNames.Exchange
                    && (orgId == 0 || x.Id == orgId) && (userId == 0 || x.OwnerId == userId)).ToList();
                scope.Complete();
            }
            int synced = 0, failed = 0;
            foreach (var org in orgs.Where(x => syncMbx))
            {
                try
                {
                    var onServer = Mailboxes.Exchange(org.ServerRoleId).GetMalboxesForSync(new ExchangeOrganizationPDto { OrganizationName = org.SystemName }).Mailboxes ?? new List<ExchangeMailboxSettingsPDto>();
                    using (var scope = new UnitOfWorkScope())
                    {
                        var repository = new UnitOfWork().Repository<ExgMailbox>();
                        var rows = repository.Where(x => x.OrganizationId == org.Id).ToList();
                        foreach (var mailbox in onServer.Where(m => !rows.Any(r => string.Equals(r.ResourceId, m.Identity, StringComparison.OrdinalIgnoreCase))))
                            repository.Add(new ExgMailbox
                            {
                                OrganizationId = org.Id, DisplayName = mailbox.DisplayName, UserName = mailbox.Alias, PrimarySmtpAddress = mailbox.EmailAddress,
                                MailboxType = mailbox.MailboxType, MailboxAccountStatus = true, MailboxSize = mailbox.MailboxSize, ServerRoleId = org.ServerRoleId,
                                ResourceId = mailbox.Identity, MailboxDatabaseName = mailbox.MailboxDatabase
                            });
                        foreach (var row in rows.Where(r => !onServer.Any(m => string.Equals(r.ResourceId, m.Identity, StringComparison.OrdinalIgnoreCase))))
                            repository.Delete(row);
                        scope.Complete();
                    }
                    synced++;
                    Log(logging, "Exchange organization " + org.SystemName + ": " + onServer.Count + " mailboxes");
                }
                catch (Exception e)
                {
                    failed++;
                    Log(logging, "Exchange organization " + org.SystemName + " not synchronised: " + e.Message);
                }
            }
            return new SyncStatusDto
            {
                Success = failed == 0, Code = ((int)(failed == 0 ? HttpStatusCode.OK : HttpStatusCode.BadGateway)).ToString(),
                Message = "Exchange organizations synchronised", TotalSuccessful = synced.ToString(), TotalFailed = failed.ToString()
            };
        }

        /// <summary>Deletes the queued operations whose steps have all completed.</summary>
        public StatusDto CleanUpOperation()
        {
            var finished = QueuedOperations.GetAllQueuedOperations(new QueuedOperationSearchDto()).QueuedOperations ?? new List<QueuedOperationDto>();
            var removed = finished.Count(x => CleanUpOperation(new OperationsDto { QueuedOperationId = x.Id, Operations = QueuedOperations.GetAllOperationsDetail(x.Id) }));
            return new StatusDto { Success = true, Code = ((int)HttpStatusCode.OK).ToString(), Message = removed + " finished operations removed" };
        }

        public bool CleanUpOperation(OperationsDto operation)
        {
            var steps = operation.Operations ?? QueuedOperations.GetAllOperationsDetail(operation.QueuedOperationId);
            if (steps.Count == 0 || steps.Any(x => x.StatusId != (int)QueuedOperationStatus.Completed))
                return false;
            return QueuedOperations.DeleteQueuedOperation(operation.QueuedOperationId);
        }

        /// <summary>The mailboxes the panel holds for the organization.</summary>
        public ExgMailboxesDto GetAllSystemMailboxesByOrganizationId(int organizationId, int apiUserId) =>
            Mailboxes.GetAllExgMailboxes(new ExgMailboxSearchDto { OrganizationId = organizationId });

        private void Log(bool logging, string line)
        {
            if (logging)
                LogCallback?.Invoke(line);
        }
    }
}
