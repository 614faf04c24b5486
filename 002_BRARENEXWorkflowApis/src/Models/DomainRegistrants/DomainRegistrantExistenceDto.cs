/*
 * Reports a registrant's name and configured flag, alongside the inherited StatusDto fields.
 */
using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Models.DomainRegistrants
{
    public class DomainRegistrantExistenceDto : StatusDto
    {
        public string RegistrantName { get; set; }
        public bool Configured { get; set; }
    }
}
