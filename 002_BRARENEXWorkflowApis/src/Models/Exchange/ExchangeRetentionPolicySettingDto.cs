namespace BRARENEX.Workflow.Apis.Models.Exchange
{
    /// <summary>
    /// Retention settings for one mailbox. Unlike most DTOs here it carries no StatusDto fields;
    /// omitted flags default to true.
    /// </summary>
    public class ExchangeRetentionPolicySettingDto
    {
        /// <summary>
        /// Gets or sets MailboxId
        /// </summary>
        public int MailboxId { get; set; }

        /// <summary>
        /// Gets or sets RetentionDays
        /// </summary>
        public int RetentionDays { get; set; }

        /// <summary>
        /// Gets or sets IsPermanentDelete
        /// </summary>
        public bool IsPermanentDelete { get; set; } = true;

        /// <summary>
        /// Gets or sets IsRetentionDefault
        /// </summary>
        public bool IsRetentionDefault { get; set; } = true;
    }
}
