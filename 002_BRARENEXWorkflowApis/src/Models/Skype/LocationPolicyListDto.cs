/*
 * Returns location policies in a public field, which is null until assigned.
 */
using System.Collections.Generic;
using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Models.Skype
{
    public class LocationPolicyListDto : StatusDto
    {
        public List<LocationPolicyDto> LocationPolicy;
    }
}
