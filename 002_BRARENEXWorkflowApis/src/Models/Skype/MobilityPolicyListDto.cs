using System.Collections.Generic;
using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Models.Skype
{
    public class MobilityPolicyListDto : StatusDto
    {
        /// <summary>
        /// Public field holding several mobility policies for one response.
        /// </summary>
        public List<MobilityPolicyDto> MobilityPolicy;
    }
}
