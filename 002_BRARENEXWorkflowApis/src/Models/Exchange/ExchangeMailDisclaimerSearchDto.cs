/*
 * Narrows a paged disclaimer search by organization and owner; both are ints that default to 0.
 */
using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Models.Exchange
{
    public class ExchangeMailDisclaimerSearchDto : PaginationDto
    {
        public int OrganizationId { get; set; }

        public int OwnerId { get; set; }
    }
}
