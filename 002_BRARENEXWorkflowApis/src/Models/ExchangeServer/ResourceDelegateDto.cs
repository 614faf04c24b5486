/*
 * One delegate of a resource, by email address and display name, plus StatusDto's members.
 */
using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Models.ExchangeServer
{
    public class ResourceDelegateDto : StatusDto
    {
        public string EmailAddress { get; set; }

        public string DisplayName { get; set; }
    }
}
