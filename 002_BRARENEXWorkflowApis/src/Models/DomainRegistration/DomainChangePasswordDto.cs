/*
 * Carries a registration id and a new password, along with the inherited StatusDto members, for a
 * password change.
 */
using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Models.DomainRegistration
{
    public class DomainChangePasswordDto : StatusDto
    {
        public int RegistrationId { get; set; }

        public string Password { get; set; }
    }
}
