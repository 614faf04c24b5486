/*
 * Adds owner id and domain name filters to the inherited PaginationDto members.
 */
using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Models.DomainRegistration
{
    public class RegisteredDomainSearchDto : PaginationDto
    {
        public int OwnerId { get; set; }

        public string DomainName { get; set; }
    }
}
