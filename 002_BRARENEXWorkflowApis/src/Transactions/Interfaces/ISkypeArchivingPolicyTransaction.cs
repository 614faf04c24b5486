using BRARENEX.Workflow.Apis.Models.Shared;
using BRARENEX.Workflow.Apis.Models.Skype;

namespace BRARENEX.Workflow.Apis.Transactions.Interfaces
{
    public interface ISkypeArchivingPolicyTransaction
    {
        /// <summary>
        /// Policies are scoped to one server role, so every call names the role by id.
        /// </summary>
        ArchivingPolicyListDto ListArchivingPolicies(int serverRoleId);

        StatusDto AddArchivingPolicy(ArchivingPolicyDto dto);

        StatusDto UpdateArchivingPolicy(ArchivingPolicyDto dto);

        /// <summary>
        /// Removal finds the policy by role id and policy name, not by a stored id.
        /// </summary>
        StatusDto RemoveArchivingPolicy(int serverRoleId, string name);
    }
}
