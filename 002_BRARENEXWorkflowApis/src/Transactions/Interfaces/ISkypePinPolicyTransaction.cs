using BRARENEX.Workflow.Apis.Models.Base.Enterprise;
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

        /// <summary>
        /// The skype-server routes' forms: the names on the server as numbered items, and changes that
        /// throw the server's refusal as the answer (the server itself refuses a taken or unknown name,
        /// so the existence checks find no conflict beforehand).
        /// </summary>
        ItemListDto<SkypeServerItemDto> ListSkypePinPolicies(int serverRoleId, int apiUserId);

        int IsPinPolicyExist(string name, int apiUserId);

        int IsPinPolicyExist(int serverId, string name, int apiUserId);

        StatusDto AddSkypePinPolicy(PinPolicyDto dto, int apiUserId);

        StatusDto UpdateSkypePinPolicy(PinPolicyDto dto, int apiUserId);

        StatusDto DeleteSkypePinPolicy(int serverRoleId, string policyName, int apiUserId);
    }
}
