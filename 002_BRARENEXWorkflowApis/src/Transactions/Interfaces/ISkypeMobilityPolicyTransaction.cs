using BRARENEX.Workflow.Apis.Models.Shared;
using BRARENEX.Workflow.Apis.Models.Skype;

namespace BRARENEX.Workflow.Apis.Transactions.Interfaces
{
    public interface ISkypeMobilityPolicyTransaction
    {
        /// <summary>
        /// Lists the mobility policies kept on one server role.
        /// </summary>
        MobilityPolicyListDto ListMobilityPolicies(int serverRoleId);

        StatusDto AddMobilityPolicy(MobilityPolicyDto dto);

        StatusDto UpdateMobilityPolicy(MobilityPolicyDto dto);

        /// <summary>
        /// Removes a policy found by its name within the given server role.
        /// </summary>
        StatusDto RemoveMobilityPolicy(int serverRoleId, string name);
    }
}
