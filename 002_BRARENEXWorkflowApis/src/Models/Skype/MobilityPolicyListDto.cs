/*
 * Wraps mobility policies with a status, building the list from MobilityPolicy items.
 */
using System.Collections.Generic;
using System.Linq;
using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Models.Skype
{
    public class MobilityPolicyListDto : StatusDto
    {
        public List<MobilityPolicyDto> MobilityPolicy;

        public MobilityPolicyListDto()
        {
        }

        public MobilityPolicyListDto(List<MobilityPolicy> policies, string status) : base(status)
        {
            // MobilityPolicy derives from MobilityPolicyDto, so each cast succeeds and the objects
            // are kept as they are. A null list throws.
            MobilityPolicy = policies.Cast<MobilityPolicyDto>().ToList();
        }
    }

    /// <summary>A mobility policy as the server lists it.</summary>
    public class MobilityPolicy : MobilityPolicyDto
    {
    }
}
