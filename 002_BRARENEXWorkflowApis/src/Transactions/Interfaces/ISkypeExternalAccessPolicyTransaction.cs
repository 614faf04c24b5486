using BRARENEX.Workflow.Apis.Models.Shared;
using BRARENEX.Workflow.Apis.Models.Skype;

namespace BRARENEX.Workflow.Apis.Transactions.Interfaces
{
    public interface ISkypeExternalAccessPolicyTransaction
    {
        /// <summary>
        /// External access policies are kept per server role and listed by its id.
        /// </summary>
        ExternalAccessPolicyListDto ListExternalAccessPolicies(int serverRoleId);

        StatusDto AddExternalAccessPolicy(ExternalAccessPolicyDto dto);

        StatusDto UpdateExternalAccessPolicy(ExternalAccessPolicyDto dto);

        /// <summary>
        /// Removal finds the policy by server role and policy name, not by a stored id.
        /// </summary>
        StatusDto RemoveExternalAccessPolicy(int serverRoleId, string name);
    }
}
