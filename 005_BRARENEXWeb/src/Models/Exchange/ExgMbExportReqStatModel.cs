/*
 * Holds the status of a mailbox's PST export request, including progress and the last request
 * time, along with whether an export is allowed, a reject reason and the export request details.
 */
using BRARENEX.Web.Models.Shared;

namespace BRARENEX.Web.Models.Exchange
{
    //Note: This model class is used instantiated in ExchangeMailboxController -> MailboxesPSTExportRequestsStats.
    //API Endpoints used: Exchange/Mailbox/PSTExportRequestsStats.
    public class ExgMbExportReqStatModel : TemplateModel
    {
        public int MailboxId { get; set; }

        public int ServerRoleId { get; set; }

        public string SourceAlias { get; set; }

        public string Name { get; set; }

        public string StatusDetail { get; set; }

        public int PercentComplete { get; set; }

        /// <summary>
        /// Kept as text, so this model does no date parsing.
        /// </summary>
        public string LastRequestTime { get; set; }

        public string OperationStatus { get; set; }

        /// <summary>
        /// MailBoxId and ServerRoleID differ from MailboxId and ServerRoleId only by letter case,
        /// so C# treats them as separate properties that are each set on their own.
        /// </summary>
        public int MailBoxId { get; set; }
        public string MBName { get; set; }
        public bool IsAllowed { get; set; }
        public int ServerRoleID { get; set; }
        public int ServerID { get; set; }
        public BRARENEX.Web.Common.Enums.ExportRejectReasons Reason { get; set; }
        public ExchangeMailboxExportRequestModel ExchangeMailboxes { get; set; }
    }
}
