/*
 * Groups all policies assigned to one user, with the StatusDto base for status data.
 */
using System.Collections.Generic;
using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Models.ExchangeServer
{
    public class UserPolicyListDto : StatusDto
    {
        public int UserId { get; set; }

        public IList<UserPolicyDto> UserPoliciesList { get; set; }
    }
}
