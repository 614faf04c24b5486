/*
 * Carries a registration id, a password and the PNameServer and SNameServer values, plus the
 * StatusDto members.
 */
using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Models.DomainRegistration
{
    public class DomainNameServersDto : StatusDto
    {
        public int RegistrationId { get; set; }

        public string Password { get; set; }

        public string PNameServer { get; set; }

        public string SNameServer { get; set; }
    }
}
