using BRARENEX.Workflow.Apis.Models.Base.Enterprise;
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

        /// <summary>
        /// The skype-server routes' forms: the names on the server as numbered items, and changes that
        /// throw the server's refusal as the answer (the server itself refuses a taken or unknown name,
        /// so the existence checks find no conflict beforehand).
        /// </summary>
        ItemListDto<SkypeServerItemDto> ListSkypeMobilityPolicies(int serverRoleId, int apiUserId);

        int IsMobilityPolicyExist(string name, int apiUserId);

        int IsMobilityPolicyExist(int serverId, string name, int apiUserId);

        StatusDto AddSkypeMobilityPolicy(MobilityPolicyDto dto, int apiUserId);

        StatusDto UpdateSkypeMobilityPolicy(MobilityPolicyDto dto, int apiUserId);

        StatusDto DeleteSkypeMobilityPolicy(int serverRoleId, string policyName, int apiUserId);
    }
}
