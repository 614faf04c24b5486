/*
 * Describes one blocked-domain mail rule: its name, recipient scope, sender patterns, rejection
 * text and enabled flag, tied to an owner and organization, with StatusDto's inherited fields.
 */
using System.Runtime.Serialization;
using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Models.Exchange
{
    public class ExchangeBlockedDomainRuleDto :StatusDto
    {
        public int BlockedDomainId { get; set; }

        public string RuleName { get; set; }

        public string SentToScope { get; set; }

        public string FromAddressMatchesPatterns { get; set; }

        public string RejectMessageReasonText { get; set; }

        public bool Enabled { get; set; }

        /// <summary>
        /// Unlike in the enable/disable DTO, OwnerId here is serialized.
        /// </summary>
        public int OwnerId { get; set; }

        public int OrganizationId { get; set; }

        /// <summary>
        /// ApiUserId and the violation report are marked IgnoreDataMember, so data-contract
        /// serialization leaves both out.
        /// </summary>
        [IgnoreDataMember]
        public int ApiUserId { get; set; }

        [IgnoreDataMember]
        public ResourceQtyViolationReportDto ViolationResourcesReport { get; set; }
    }
}
