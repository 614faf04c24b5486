using BRARENEX.Workflow.Apis.Models.Shared;
using BRARENEX.Workflow.Apis.Models.Skype;

namespace BRARENEX.Workflow.Apis.Transactions.Interfaces
{
    public interface ISkypePinPolicyTransaction
    {
        /// <summary>
        /// Lists the PIN policies for one server role.
        /// </summary>
        PinPolicyListDto ListPinPolicies(int serverRoleId);

        StatusDto AddPinPolicy(PinPolicyDto dto);

        StatusDto UpdatePinPolicy(PinPolicyDto dto);

        /// <summary>
        /// Removal finds the policy by server role id and name.
        /// </summary>
        StatusDto RemovePinPolicy(int serverRoleId, string name);
    }
}
