using BRARENEX.Workflow.Apis.Models.Shared;
using BRARENEX.Workflow.Apis.Models.Skype;

namespace BRARENEX.Workflow.Apis.Transactions.Interfaces
{
    public interface ISkypeConferencingPolicyTransaction
    {
        /// <summary>
        /// Conferencing policies live per server role and are listed by its id.
        /// </summary>
        ConferencingPolicyListDto ListConferencingPolicies(int serverRoleId);

        StatusDto AddConferencingPolicy(ConferencingPolicyDto dto);

        StatusDto UpdateConferencingPolicy(ConferencingPolicyDto dto);

        /// <summary>
        /// Removes a policy found by its name within the given server role.
        /// </summary>
        StatusDto RemoveConferencingPolicy(int serverRoleId, string name);
    }
}
