using System.Collections.Generic;
using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Models.Skype
{
    public class PinPolicyListDto : StatusDto
    {
        /// <summary>
        /// This is a public field, not a property, and is null unless assigned.
        /// </summary>
        public List<PinPolicyDto> PinPolicy;

        /// <summary>The panel's copies of the server role's policies, and the role's server.</summary>
        public List<PinPolicyDto> PinPolicyItems { get; set; }

        public SkypeServerSettings.ServerSettingsDto Settings { get; set; }
    }
}
