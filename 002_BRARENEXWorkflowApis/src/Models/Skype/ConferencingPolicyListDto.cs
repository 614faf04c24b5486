/*
 * Carries a list of conferencing policies alongside the inherited StatusDto fields.
 */
using System.Collections.Generic;
using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Models.Skype
{
    public class ConferencingPolicyListDto : StatusDto
    {
        public List<ConferencingPolicyDto> ConferencingPolicy;
    }
}
