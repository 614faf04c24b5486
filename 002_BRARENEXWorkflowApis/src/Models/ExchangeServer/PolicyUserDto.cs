/*
 * A user identified by email address and display name, plus the members StatusDto supplies.
 */
using System.Runtime.CompilerServices;
using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Models.ExchangeServer
{
    public class PolicyUserDto : StatusDto
    {
        public string EmailAddress { get; set; }

        public string DisplayName { get; set; }
    }
}
