/*
 * Holds one Exchange organization's mail disclaimer, its text, recipient condition and enabled
 * flag, for the disclaimer routes.
 */
using System.Runtime.Serialization;
using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Models.Exchange
{
    /// <summary>
    /// The mail disclaimer of an Exchange organization (one per organization).
    /// </summary>
    public class ExchangeMailDisclaimerDto : StatusDto
    {
        public string DisclaimerName { get; set; }

        public string DisclaimerText { get; set; }

        public string ApplyIfSentTo { get; set; }

        public bool Enabled { get; set; }

        public int OwnerId { get; set; }

        public int OrganizationId { get; set; }

        /// <summary>
        /// Left out of data-contract serialization, so only server code sets it.
        /// </summary>
        [IgnoreDataMember]
        public int ApiUserId { get; set; }
    }
}
