using BRARENEX.Web.Models.Shared;

namespace BRARENEX.Web.Models.Exchange
{
    //Note: This model class is used instantiated in ExchangeMailboxController -> MailboxesPSTImportRequestsStats.
    //API Endpoints used: Exchange/Mailbox/PSTImportRequestsStats.
    public class ExgMbImportReqStatModel : TemplateModel
    {
        public int MailboxId { get; set; }

        public string TargetAlias { get; set; }

        public string Name { get; set; }

        public string StatusDetail { get; set; }

        /// <summary>
        /// A plain int, so nothing here limits it to 0..100, and a missing value reads as 0.
        /// </summary>
        public int PercentComplete { get; set; }

        public int ServerRoleId { get; set; }

        /// <summary>
        /// Kept as a string, so it is shown as received and does not sort as a date.
        /// </summary>
        public string LastRequestTime { get; set; }
    }
}
