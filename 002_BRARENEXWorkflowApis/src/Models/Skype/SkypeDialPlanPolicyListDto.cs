/*
 * Returns dial plan policies, each with its rules, together with a status.
 */
using System.Collections.Generic;
using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Models.Skype
{
    public class SkypeDialPlanPolicyListDto : StatusDto
    {
        public List<SkypeDialPlanPolicyDto> DialPlanPolicy;
    }
}
