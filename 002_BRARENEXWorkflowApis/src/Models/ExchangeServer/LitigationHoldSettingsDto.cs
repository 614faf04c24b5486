using System.Runtime.Serialization;
using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Models.ExchangeServer
{
    /// <summary>
    /// Litigation hold settings of a mailbox
    /// </summary>
    public class LitigationHoldSettingsDto : StatusDto
    {
        /// <summary>
        /// Mailbox identifier
        /// </summary>
        public int MailboxId { get; set; }

        /// <summary>
        /// User who owns the mailbox
        /// </summary>
        public int OwnerId { get; set; }

        /// <summary>
        /// User who issued the request
        /// </summary>
        [IgnoreDataMember]
        public int ApiUserId { get; set; }


        /// <summary>
        /// Gets or sets the flag for litigation hold.
        /// </summary>
        public bool LitigationHoldEnabled { get; set; }

        /// <summary>
        /// Gets or sets the retention URL.
        /// </summary>
        /// <value>The retention URL.</value>
        public string RetentionUrl { get; set; }

        /// <summary>
        /// Gets or sets the retention comment.
        /// </summary>
        /// <value>The retention comment.</value>
        public string RetentionComment { get; set; }

        /// <summary>
        /// Gets or sets the litigation hold duration.
        /// </summary>
        /// <value>The litigation hold duration.</value>
        public string LitigationHoldDuration { get; set; }

        /// <summary>
        /// Gets or sets the resource quantity violation report.
        /// </summary>
        /// <value>The resource quantity violation report.</value>
        [IgnoreDataMember]
        public ResourceQtyViolationReportDto ViolationResourcesReport { get; set; }
    }
}
