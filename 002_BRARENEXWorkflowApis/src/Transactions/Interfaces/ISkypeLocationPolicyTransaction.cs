using BRARENEX.Workflow.Apis.Models.Shared;
using BRARENEX.Workflow.Apis.Models.Skype;

namespace BRARENEX.Workflow.Apis.Transactions.Interfaces
{
    public interface ISkypeLocationPolicyTransaction
    {
        /// <summary>
        /// Location policies are read per server role, by its id.
        /// </summary>
        LocationPolicyListDto ListLocationPolicies(int serverRoleId);

        StatusDto AddLocationPolicy(LocationPolicyDto dto);

        StatusDto UpdateLocationPolicy(LocationPolicyDto dto);

        /// <summary>
        /// Removal finds the policy by server role id and name.
        /// </summary>
        StatusDto RemoveLocationPolicy(int serverRoleId, string name);
    }
}
