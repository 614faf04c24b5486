/*
 * Runs the periodic Exchange jobs of the workflow API. ExchangeServiceTasks first brings each
 * Exchange organization's ExgMailbox rows in line with the mailboxes its server reports, then
 * deletes queued operations whose steps have all completed, and joins both results.
 * DoQueuedOperationsSync walks the Queued and InProgress operations and gets a job delegate for
 * each from QueuedJob, which hands public-folder records to PublicFolderJob. It runs that job and
 * writes Completed or Failed back to the operation and its steps. A job reports success as a null
 * string and failure as a reason, and Failure turns a StatusDto into that form. The user,
 * public-folder and journal-rule transactions are settable properties and must be assigned before
 * queued operations that use them run.
 */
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
    /// with the mailboxes their Exchange server holds, the queued operations carried out, and the
    /// clean-up of finished queued operations.
    /// </summary>
    public class ExchangeServicesTransaction : TransactionBase, IExchangeServicesTransaction
    {
        /// <summary>
        /// The logger and name go to TransactionBase; the transactions the queued jobs call are
        /// assigned afterwards through the properties below.
        /// </summary>
        public ExchangeServicesTransaction(IErrorLogTransaction logger, string transectionName) : base(logger, transectionName)
        {
        }

        /// <summary>
        /// Receives each progress line when a method is called with logging true; its return value
        /// is ignored, and while it is null the lines are dropped.
        /// </summary>
        public Func<string, bool> LogCallback { get; set; }

        /// <summary>
        /// A new ExgMailboxTransaction is built on every read of this property, so nothing is kept
        /// between calls.
        /// </summary>
        private ExgMailboxTransaction Mailboxes => new ExgMailboxTransaction(_logger, nameof(ExgMailboxTransaction));

        /// <summary>
        /// Like Mailboxes, every read builds a new QueuedOperationTransaction.
        /// </summary>
        private QueuedOperationTransaction QueuedOperations => new QueuedOperationTransaction(_logger, nameof(QueuedOperationTransaction));

        /// <summary>
        /// Sync runs for every organization (userId 0) before clean-up. Success needs both parts to
        /// succeed, Code is always 200, and the two messages are joined with "; ".
        /// </summary>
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
                // orgId 0 and userId 0 each mean no restriction, so SyncExchangeResources(0) reads
                // every Exchange organization.
                orgs = new UnitOfWork().Repository<Organization>().Where(x => x.OrganizationType == ServerRoleNames.Exchange
                    && (orgId == 0 || x.Id == orgId) && (userId == 0 || x.OwnerId == userId)).ToList();
                // The organization list is fully read with ToList before this first scope
                // completes, and the loop below works only on that list.
                scope.Complete();
            }
            int synced = 0, failed = 0;
            // The filter ignores its element: when syncMbx is false no organization is visited,
            // and the result reports 0 synchronised and 0 failed.
            foreach (var org in orgs.Where(x => syncMbx))
            {
                // Each organization has its own try, so one server failure is counted and logged
                // while the remaining organizations still run.
                try
                {
                    // A null mailbox list from the server is treated as empty, and the delete step
                    // below then removes every row of that organization.
                    var onServer = Mailboxes.Exchange(org.ServerRoleId).GetMalboxesForSync(new ExchangeOrganizationPDto { OrganizationName = org.SystemName }).Mailboxes ?? new List<ExchangeMailboxSettingsPDto>();
                    using (var scope = new UnitOfWorkScope())
                    {
                        var repository = new UnitOfWork().Repository<ExgMailbox>();
                        // Rows and server mailboxes are matched by ResourceId against Identity,
                        // ignoring case, so a row "Org\Ann" matches a server mailbox "org\ann".
                        var rows = repository.Where(x => x.OrganizationId == org.Id).ToList();
                        // Server mailboxes with no matching row are added as active mailboxes that
                        // carry the organization's server role.
                        foreach (var mailbox in onServer.Where(m => !rows.Any(r => string.Equals(r.ResourceId, m.Identity, StringComparison.OrdinalIgnoreCase))))
                            repository.Add(new ExgMailbox
                            {
                                OrganizationId = org.Id, DisplayName = mailbox.DisplayName, UserName = mailbox.Alias, PrimarySmtpAddress = mailbox.EmailAddress,
                                MailboxType = mailbox.MailboxType, MailboxAccountStatus = true, MailboxSize = mailbox.MailboxSize, ServerRoleId = org.ServerRoleId,
                                ResourceId = mailbox.Identity, MailboxDatabaseName = mailbox.MailboxDatabase
                            });
                        // The comparison uses the rows read before the additions, so rows added in
                        // this pass are never deleted in the same pass.
                        foreach (var row in rows.Where(r => !onServer.Any(m => string.Equals(r.ResourceId, m.Identity, StringComparison.OrdinalIgnoreCase))))
                            repository.Delete(row);
                        // Additions and deletions of one organization share this scope; an
                        // exception before this line leaves Complete uncalled for it.
                        scope.Complete();
                    }
                    // synced counts organizations, not mailboxes.
                    synced++;
                    Log(logging, "Exchange organization " + org.SystemName + ": " + onServer.Count + " mailboxes");
                }
                catch (Exception e)
                {
                    failed++;
                    Log(logging, "Exchange organization " + org.SystemName + " not synchronised: " + e.Message);
                }
            }
            // Success only when no organization failed; any failure makes the code 502
            // (BadGateway). The totals are returned as strings.
            return new SyncStatusDto
            {
                Success = failed == 0, Code = ((int)(failed == 0 ? HttpStatusCode.OK : HttpStatusCode.BadGateway)).ToString(),
                Message = "Exchange organizations synchronised", TotalSuccessful = synced.ToString(), TotalFailed = failed.ToString()
            };
        }

        /// <summary>Deletes the queued operations whose steps have all completed.</summary>
        public StatusDto CleanUpOperation()
        {
            // An empty search reads every queued operation, whatever its status.
            var finished = QueuedOperations.GetAllQueuedOperations(new QueuedOperationSearchDto()).QueuedOperations ?? new List<QueuedOperationDto>();
            // Count runs the overload below once per operation, passing its steps already loaded,
            // so removed is the number of deletions that returned true.
            var removed = finished.Count(x => CleanUpOperation(new OperationsDto { QueuedOperationId = x.Id, Operations = QueuedOperations.GetAllOperationsDetail(x.Id) }));
            // Success is always true here; a deletion that fails only lowers the count.
            return new StatusDto { Success = true, Code = ((int)HttpStatusCode.OK).ToString(), Message = removed + " finished operations removed" };
        }

        public bool CleanUpOperation(OperationsDto operation)
        {
            // Steps are loaded only when the caller gave none (null); an empty list that was
            // passed in stays empty.
            var steps = operation.Operations ?? QueuedOperations.GetAllOperationsDetail(operation.QueuedOperationId);
            // An operation with no steps is never deleted, and one step that is not Completed
            // keeps it: steps Completed, Completed, Failed give false.
            if (steps.Count == 0 || steps.Any(x => x.StatusId != (int)QueuedOperationStatus.Completed))
                return false;
            return QueuedOperations.DeleteQueuedOperation(operation.QueuedOperationId);
        }

        /// <summary>The mailboxes the panel holds for the organization.</summary>
        public ExgMailboxesDto GetAllSystemMailboxesByOrganizationId(int organizationId, int apiUserId) =>
            Mailboxes.GetAllExgMailboxes(new ExgMailboxSearchDto { OrganizationId = organizationId });

        /// <summary>
        /// Used by the user jobs in QueuedJob, which call it directly, so it must be set before
        /// DoQueuedOperationsSync runs such an operation.
        /// </summary>
        public IUserServicesTransaction UserServicesTransaction { get; set; }

        public IUserTransaction UserTransaction { get; set; }

        /// <summary>
        /// Used by every public-folder job and by SenderAddress.
        /// </summary>
        public IExchangePublicFolderTransaction ExchangePublicFolderTransaction { get; set; }

        /// <summary>
        /// Used by the journal-rule job.
        /// </summary>
        public IExchangeJournalRuleTransaction ExchangeJournalRuleTransaction { get; set; }

        /// <summary>
        /// Takes each queued or started operation, oldest first, carries it out through the
        /// transaction that does its job and records it (and its steps) Completed or Failed, with a
        /// line in its log. Operations of other types (revert, restore, website moves) are left as
        /// they are: their own routes carry them out.
        /// </summary>
        public StatusDto DoQueuedOperationsSync(bool logging)
        {
            // Only Queued and InProgress operations are taken, in the order GetAllQueuedOperations
            // returns them.
            var pending = (QueuedOperations.GetAllQueuedOperations(new QueuedOperationSearchDto()).QueuedOperations ?? new List<QueuedOperationDto>())
                .Where(x => x.StatusId == (int)QueuedOperationStatus.Queued || x.StatusId == (int)QueuedOperationStatus.InProgress).ToList();
            int completed = 0, failed = 0;
            foreach (var operation in pending)
            {
                Func<string> job;
                string outcome;
                try
                {
                    // QueuedJob may throw while deserialising Data, so it sits inside the try and
                    // a bad payload marks the operation Failed instead of stopping the loop.
                    job = QueuedJob(operation);
                    // A null job means this processor does not handle the type: the operation is
                    // skipped, and its status and the counts stay unchanged.
                    if (job == null)
                        continue;
                    outcome = job();
                }
                catch (Exception e)
                {
                    // The inner exception's message, when there is one, becomes the failure
                    // reason; otherwise the exception's own message does.
                    outcome = e.InnerException?.Message ?? e.Message;
                }
                // Only a null outcome means success; any text, including an empty string, counts
                // as a failure.
                var done = outcome == null;
                if (done) completed++; else failed++;
                var status = done ? QueuedOperationStatus.Completed : QueuedOperationStatus.Failed;
                operation.StatusId = (int)status;
                // A UTC timestamp in "u" format and the outcome are appended, so the log keeps the
                // lines of earlier runs.
                operation.Log += DateTime.UtcNow.ToString("u") + " " + (done ? "completed" : "failed: " + outcome) + Environment.NewLine;
                // The operation's status is saved first; its steps are then reloaded and given the
                // same status.
                QueuedOperations.SaveQueuedOperation(operation);
                var steps = QueuedOperations.GetAllOperationsDetail(operation.Id);
                // Every step gets the operation's status name, such as "Completed", whatever each
                // step's own result was.
                steps.ForEach(x => x.Status = status.ToString());
                // UpdateQueuedOperation is skipped for operations that have no steps.
                if (steps.Count > 0)
                    QueuedOperations.UpdateQueuedOperation(new OperationsDto { QueuedOperationId = operation.Id, Operations = steps });
                Log(logging, "Queued operation " + operation.Id + " (" + operation.OperationTypeId + "): " + (done ? "completed" : "failed: " + outcome));
            }
            // Failures give code 500 here, where sync gives 502. Three completed and one failed
            // give "3 of 4 queued operations completed".
            return new SyncStatusDto
            {
                Success = failed == 0, Code = ((int)(failed == 0 ? HttpStatusCode.OK : HttpStatusCode.InternalServerError)).ToString(),
                Message = completed + " of " + (completed + failed) + " queued operations completed", TotalSuccessful = completed.ToString(), TotalFailed = failed.ToString()
            };
        }

        /// <summary>The job of a queued operation: it answers null when done, else why it failed; null when this processor does not carry out its type.</summary>
        private Func<string> QueuedJob(QueuedOperationDto operation)
        {
            switch ((OperationTypes)operation.OperationTypeId)
            {
                case OperationTypes.ADD_USER:
                    // ADD_USER performs no creation; it only checks that GetUserById now finds the
                    // user.
                    return () => UserTransaction.GetUserById(operation.UserId, false) != null ? null : "the user was not added";
                case OperationTypes.DISABLE_USER:
                    // Data is read when the job is built, not when it runs. Missing Data becomes
                    // "{}" and a null result becomes default options, so SuspendResources is false
                    // unless the payload sets it.
                    var options = Newtonsoft.Json.JsonConvert.DeserializeObject<Models.User.UserDisableOptionDto>(operation.Data ?? "{}") ?? new Models.User.UserDisableOptionDto();
                    // Disabling runs first. Resources are suspended only when disabling succeeded
                    // and the options ask for it, and each step has its own failure text.
                    return () => !UserServicesTransaction.EnabledDisabledUsers(operation.ApiUserId, operation.UserId, 1) ? "the user could not be disabled"
                        : options.SuspendResources && !UserServicesTransaction.SuspendResumeResources(operation.UserId, operation.ApiUserId, true) ? "the user's resources could not be suspended" : null;
                case OperationTypes.ENABLE_USER:
                    // The third argument is 0 here and 1 in the disable case.
                    return () => UserServicesTransaction.EnabledDisabledUsers(operation.ApiUserId, operation.UserId, 0) ? null : "the user could not be enabled";
                case OperationTypes.CHANGE_USER_PASSWORD:
                    // The password is read when the job is built; an absent or empty one fails the
                    // job with "no password given" and ChangePassword is not called.
                    var password = Newtonsoft.Json.JsonConvert.DeserializeObject<Models.User.UserChangePasswordDto>(operation.Data ?? "{}")?.Password;
                    return () => string.IsNullOrEmpty(password) ? "no password given" : Failure(UserTransaction.ChangePassword(operation.UserId, password));
                case OperationTypes.DELETE_USER:
                case OperationTypes.ADVANCED_DELETE_USER:
                    // Both delete types run the same DeleteUser call.
                    return () => Failure(UserTransaction.DeleteUser(operation.ApiUserId, operation.UserId));
                // The queue command's value is cast to OperationTypes so that it can be a case
                // label beside the enum members.
                case (OperationTypes)Queue.Args.QueuedCommands.UpdateJournalRule:
                    var args = Newtonsoft.Json.JsonConvert.DeserializeObject<Queue.Args.AddQueuedOperationArgs>(operation.Data ?? "{}");
                    return () =>
                    {
                        // Only the organization's first journal rule is used, and
                        // EnableDisableJournalRule is called with that rule's current IsEnabled.
                        var rule = ExchangeJournalRuleTransaction.GetAllJournalRules(new ExchangeJournalRuleSearchDto { OrganizationId = args.OrganizationId }).JournalRules.FirstOrDefault();
                        return rule == null ? "the organization has no journal rule" : Failure(ExchangeJournalRuleTransaction.EnableDisableJournalRule(new ExchangeJournalRuleEnableDisableDto { OrganizationId = args.OrganizationId, IsEnabled = rule.IsEnabled }));
                    };
                // A when guard compares the numeric value with a step-type constant, which is not
                // a member of OperationTypes.
                case OperationTypes type when (int)type == Commands.OperationExecution.StepOperationTypes.MbxPstImportRequest:
                    var import = Newtonsoft.Json.JsonConvert.DeserializeObject<ExgMbPstFileImportDetailsDto>(operation.Data ?? "{}");
                    return () =>
                    {
                        // The mailbox row supplies the server role to call and its ResourceId,
                        // which becomes the import request's identity.
                        var mailbox = Mailboxes.Row(import.ExgMailboxId);
                        var status = Mailboxes.Exchange(mailbox.ServerRoleId).CreateMailboxImportRequest(new ExchangeMailboxImportRequestPDto { OrganizationName = Mailboxes.Settings(mailbox).OrganizationName, Identity = mailbox.ResourceId, FilePath = import.UploadNSPath, RequestName = import.RequestNameGuid });
                        // The failure text is the server's errors joined with "; "; when it sends
                        // none the text is empty, and that still counts as a failure.
                        return status.IsSucceed ? null : string.Join("; ", status.Errors ?? new List<string>());
                    };
                default:
                    // An untyped operation (type 0) whose Data starts with "{" is read as a DAL
                    // QueuedOperation record; any other operation gives null and is skipped.
                    var exchange = operation.OperationTypeId == 0 && (operation.Data ?? "").StartsWith("{") ? Newtonsoft.Json.JsonConvert.DeserializeObject<BRARENEX.DAL.Models.Exchange.QueuedOperation>(operation.Data) : null;
                    return exchange?.ModuleName == "ExchangePublicFolder" ? PublicFolderJob(exchange) : null;
            }
        }

        /// <summary>The public-folder operations that ExchangePublicFolderController queues (its Data fields as it fills them).</summary>
        private Func<string> PublicFolderJob(BRARENEX.DAL.Models.Exchange.QueuedOperation operation)
        {
            var folders = ExchangePublicFolderTransaction;
            // ItemId is the public folder that every case below acts on.
            var folderId = operation.ItemId;
            switch (operation.SubModuleName)
            {
                case "AcceptedSenders":
                case "RejectedSenders":
                    return () =>
                    {
                        // Data2 holds the sender's recipient id and Data6 its type; text that is
                        // not a number makes Convert.ToInt32 throw, which the caller records as a
                        // failure.
                        var address = SenderAddress(Convert.ToInt32(operation.Data2), operation.Data6);
                        if (string.IsNullOrEmpty(address))
                            return "the sender has no address";
                        var senders = new Models.ExchangeServer.ExchangeRecipientListDto { PublicFolderId = folderId, ExchangeRecipients = new List<Models.ExchangeServer.ExchangeRecipientDto> { new Models.ExchangeServer.ExchangeRecipientDto { EmailAddress = address } } };
                        // Data3 equal to the number of ModificationType.Add adds the sender; any
                        // other value removes it.
                        var add = operation.Data3 == ((int)BRARENEX.DAL.Models.Exchange.common.ModificationType.Add).ToString();
                        return Failure(operation.SubModuleName == "AcceptedSenders"
                            ? (add ? folders.AddPublicFolderAcceptedSenders(senders) : folders.RemovePublicFolderAcceptedSenders(senders))
                            : (add ? folders.AddPublicFolderRejectedSenders(senders) : folders.RemovePublicFolderRejectedSenders(senders)));
                    };
                case "EmailAddress":
                    // Data3 "0" adds Data4 as an address (primary when Data8 is "true" in any
                    // case); any other value deletes Data4.
                    return () => Failure(operation.Data3 == "0"
                        ? folders.AddPublicFolderEmailAddress(new Models.ExchangeServer.AddRecipientEmailAddressDto { RecipientId = folderId, email = operation.Data4, isPrimaryEmailAddress = string.Equals(operation.Data8, "true", StringComparison.OrdinalIgnoreCase) })
                        : folders.DeletePublicFolderEmailAddress(new Models.ExchangeServer.DeleteRecipientEmailAddressDto { RecipientId = folderId, email = operation.Data4 }));
                case "ForwardingEmail":
                    // Mail is forwarded to Data4, and is also delivered to the folder only when
                    // Data7 is exactly "True".
                    return () => Failure(folders.UpdatePublicFolderForwardingAddresses(new ExchangePublicFolderForwardingInputDto { PublicFolderId = folderId, MailboxForwardAddress = operation.Data4, DeliverToMailboxAndForward = operation.Data7 == "True" }));
                case "EnablePublicFolder":
                    var enableDisable = new ExchangePublicFolderEnableDisableDto { PublicFolderId = folderId, ModifiedBy = operation.CreatedBy };
                    // Data3 "1" mail-enables the folder; any other value mail-disables it.
                    return () => Failure(operation.Data3 == "1" ? folders.MailEnablePublicFolder(enableDisable) : folders.MailDisablePublicFolder(enableDisable));
                default:
                    // An unknown sub-module gives no job, so the operation is skipped.
                    return null;
            }
        }

        /// <summary>The address of a sender the public-folder routes name: a distribution list, a unified group, or a public folder (its primary address).</summary>
        private string SenderAddress(int recipientId, string recipientType) =>
            recipientType == "ExchDistributionGroup" ? ExchangePublicFolderTransaction.GetDistributionGroup(recipientId)?.Email
            : recipientType == "UnifiedGroup" ? ExchangePublicFolderTransaction.GetUnifiedGroup(recipientId)?.EmailAddress
            : ExchangePublicFolderTransaction.GetPublicFolderEmailAddresses(recipientId)?.PrimaryEmailAddress;

        /// <summary>
        /// Turns a status into the job form: null on success, otherwise its message, or "failed"
        /// when the message is null.
        /// </summary>
        private static string Failure(StatusDto status) => status.Success ? null : status.Message ?? "failed";

        /// <summary>The Exchange organizations' resources (their mailboxes), of every organization or of orgId.</summary>
        public StatusDto SyncOrganizationResources(bool logging, int orgId) => SyncExchangeResources(0, logging, orgId);

        /// <summary>The mailboxes of every Exchange organization.</summary>
        public StatusDto SyncMailboxResources(bool logging) => SyncExchangeResources(0, logging, 0, true, false, false, false);

        private void Log(bool logging, string line)
        {
            // Lines reach LogCallback only when the caller asked for logging.
            if (logging)
                LogCallback?.Invoke(line);
        }
    }
}
