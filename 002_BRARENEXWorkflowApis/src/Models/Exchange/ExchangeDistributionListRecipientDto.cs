/*
 * Carries one recipient of a distribution list, tied to it by DistributionListId, plus StatusDto
 * fields.
 */
using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Models.Exchange
{
    public class ExchangeDistributionListRecipientDto : StatusDto
    {
        public int DistributionListId { get; set; }

        public string EmailAddress { get; set; }

        public string DisplayName { get; set; }
    }
}
