using BRARENEX.Workflow.Apis.Models.Base.Enterprise;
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

        /// <summary>
        /// The skype-server routes' forms: the names on the server as numbered items, and changes that
        /// throw the server's refusal as the answer (the server itself refuses a taken or unknown name,
        /// so the existence checks find no conflict beforehand).
        /// </summary>
        ItemListDto<SkypeServerItemDto> ListSkypeLocationPolicies(int serverRoleId, int apiUserId);

        int IsSkypeLocationPolicyExist(string name, int apiUserId);

        int IsSkypeLocationPolicyExist(int serverId, string name, int apiUserId);

        StatusDto AddSkypeLocationPolicy(LocationPolicyDto dto, int apiUserId);

        StatusDto UpdateSkypeLocationPolicy(LocationPolicyDto dto, int apiUserId);

        StatusDto DeleteSkypeLocationPolicy(int serverRoleId, string policyName, int apiUserId);

        int IsSubnetExists(string locationInformation, int apiUserId);
    }
}
