/*
 * Carries a registration id and its lock status string, plus the StatusDto members.
 */
using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Models.DomainRegistration
{
    public class DomainLockStatusDto : StatusDto
    {
        public int RegistrationId { get; set; }

        public string LockStatus { get; set; }
    }
}
