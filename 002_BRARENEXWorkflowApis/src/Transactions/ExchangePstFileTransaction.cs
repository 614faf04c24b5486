/*
 * Turns a mailbox id into PST requests on the Exchange server that holds the mailbox. Each
 * server-facing method reads the mailbox row, takes its settings, and sends the organization name
 * and identity from them to the endpoint chosen by the row's ServerRoleId. Create and cancel calls
 * pass the server's status through ExgConfTransaction.Check with an HTTP code, then return an Ok
 * status with a message. The statistics calls copy four fields of the server's answer into the
 * returned DTO. The pending check reads queued mailbox operations instead, and the permission and
 * share lookups hold no data.
 */
using System.Net;
using BRARENEX.Common.Provisioning.Dtos.Exchange;
using BRARENEX.Workflow.Apis.Models.Exchange;
using BRARENEX.Workflow.Apis.Models.Shared;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;

namespace BRARENEX.Workflow.Apis.Transactions
{
    /// <summary>
    /// PST export and import requests of a mailbox (one of each kind at a time, "Export" or "Import"),
    /// made on the Exchange server of the mailbox and read back from it.
    /// </summary>
    public class ExchangePstFileTransaction : TransactionBase, IExchangePstFileTransaction
    {
        public IEndpointsTransaction Endpoints { get; set; }

        public ExchangePstFileTransaction(IErrorLogTransaction logger, string transectionName) : base(logger, transectionName)
        {
        }

        /// <summary>
        /// This is expression-bodied, so every use builds a new ExgMailboxTransaction. Each one
        /// shares this logger and whatever Endpoints holds at the moment of the call.
        /// </summary>
        private ExgMailboxTransaction Mailboxes => new ExgMailboxTransaction(_logger, nameof(ExgMailboxTransaction)) { Endpoints = Endpoints };

        public StatusDto CreateExchangePstExportRequest(ExchangeMailboxExportRequestDto dto)
        {
            // The row is read first because its own ServerRoleId, not a caller value, picks the
            // Exchange endpoint. Its settings supply the organization name and identity the server
            // is asked about.
            var row = Mailboxes.Row(dto.MailboxId);
            var mailbox = Mailboxes.Settings(row);
            // RequestNameGuid becomes the request's name on the server. The result is checked with
            // BadRequest, whereas CancelPSTRequest checks with NotFound.
            ExgConfTransaction.Check(Mailboxes.Exchange(row.ServerRoleId).CreateMailboxExportRequest(new ExchangeMailboxExportRequestPDto
            {
                OrganizationName = mailbox.OrganizationName, Identity = mailbox.Identity, FilePath = dto.PstExportPath, RequestName = dto.RequestNameGuid
            }), HttpStatusCode.BadRequest);
            return ExgMailboxTransaction.Ok(new StatusDto(), "export request made");
        }

        public StatusDto CreateExchangePstImportRequest(ExchangeMailboxImportRequestDto dto)
        {
            var row = Mailboxes.Row(dto.MailboxId);
            var mailbox = Mailboxes.Settings(row);
            ExgConfTransaction.Check(Mailboxes.Exchange(row.ServerRoleId).CreateMailboxImportRequest(new ExchangeMailboxImportRequestPDto
            {
                OrganizationName = mailbox.OrganizationName, Identity = mailbox.Identity, FilePath = dto.PstImportPath, RequestName = dto.RequestNameGuid
            }), HttpStatusCode.BadRequest);
            return ExgMailboxTransaction.Ok(new StatusDto(), "import request made");
        }

        public ExgMbExportReqStatDto GetExgMbExportReqStat(int mailboxId, int serverRoleId)
        {
            var row = Mailboxes.Row(mailboxId);
            var mailbox = Mailboxes.Settings(row);
            // The statistics are asked for by organization and identity alone, with no request
            // name. The answer for the mailbox is therefore what gets copied.
            var stat = Mailboxes.Exchange(row.ServerRoleId).GetExgMbExportReqStat(new ExgMbImportExportReqStatInputPDto { OrganizationName = mailbox.OrganizationName, Identity = mailbox.Identity });
            return ExgMailboxTransaction.Ok(new ExgMbExportReqStatDto { Name = stat.Name, SourceAlias = stat.SourceAlias, StatusDetail = stat.StatusDetail, PercentComplete = stat.PercentComplete }, null);
        }

        public ExgMbImportReqStatDto GetExgMbImportReqStat(int mailboxId, int serverRoleId)
        {
            var row = Mailboxes.Row(mailboxId);
            var mailbox = Mailboxes.Settings(row);
            var stat = Mailboxes.Exchange(row.ServerRoleId).GetExgMbImportReqStat(new ExgMbImportExportReqStatInputPDto { OrganizationName = mailbox.OrganizationName, Identity = mailbox.Identity });
            // This mirrors the export case, except the import answer carries TargetAlias where the
            // export answer carries SourceAlias.
            return ExgMailboxTransaction.Ok(new ExgMbImportReqStatDto { Name = stat.Name, TargetAlias = stat.TargetAlias, StatusDetail = stat.StatusDetail, PercentComplete = stat.PercentComplete }, null);
        }

        /// <summary>pstRequestType names the request kind: Export or Import.</summary>
        public StatusDto CancelPSTRequest(int mailboxId, string pstRequestType)
        {
            var row = Mailboxes.Row(mailboxId);
            var mailbox = Mailboxes.Settings(row);
            ExgConfTransaction.Check(Mailboxes.Exchange(row.ServerRoleId).CancelPSTRequest(new ExchangeMailboxPSTCancelRequestPDto
            {
                OrganizationName = mailbox.OrganizationName, Identity = mailbox.Identity, RequestType = pstRequestType
            }), HttpStatusCode.NotFound);
            // The message is built from the request type as given; for example, "Export" gives
            // "Export request cancelled".
            return ExgMailboxTransaction.Ok(new StatusDto(), pstRequestType + " request cancelled");
        }

        /// <summary>Whether an export or import request of the mailbox is still queued or running (the queued PST operations of the mailbox).</summary>
        public System.Threading.Tasks.Task<ExchangePstRequestDetailsModel> GetExgMailboxPstRequestDetails(int mailboxId, string applicationType, string objectType)
        {
            // Both flags come from MailboxQueuedOperations.HasPending with the two PST step types,
            // so no Exchange server is contacted here.
            var export = Commands.OperationExecution.MailboxQueuedOperations.HasPending(mailboxId, Commands.OperationExecution.StepOperationTypes.MbxPstExportRequest);
            var import = Commands.OperationExecution.MailboxQueuedOperations.HasPending(mailboxId, Commands.OperationExecution.StepOperationTypes.MbxPstImportRequest);
            // Task.FromResult hands back an already finished task. objectType takes the place of
            // the message the other methods pass as Ok's second argument.
            return System.Threading.Tasks.Task.FromResult(ExgMailboxTransaction.Ok(new ExchangePstRequestDetailsModel { IsPstExportAlreadyInProgress = export, IsPstImportAlreadyInProgress = import }, objectType));
        }

        /// <summary>The PST permission settings of the server role; none are kept here, so the settings hold no value.</summary>
        public System.Threading.Tasks.Task<ExchangePstPermissionSettingDto> GetExchangeServerPstPermissionSettings(int serverRoleId) =>
            System.Threading.Tasks.Task.FromResult(new ExchangePstPermissionSettingDto());

        /// <summary>The PST share of a request; none are kept here.</summary>
        public ExchangeServerPstDetailsDto GetExchangeServerPstDetails(System.Guid guid) => null;
    }
}
