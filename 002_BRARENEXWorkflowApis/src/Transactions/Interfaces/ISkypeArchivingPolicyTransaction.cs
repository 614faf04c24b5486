using BRARENEX.Workflow.Apis.Models.Base.Enterprise;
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

        /// <summary>
        /// The skype-server routes' forms: the names on the server as numbered items, and changes that
        /// throw the server's refusal as the answer (the server itself refuses a taken or unknown name,
        /// so the existence checks find no conflict beforehand).
        /// </summary>
        ItemListDto<SkypeServerItemDto> ListSkypeArchivingPolicies(int serverRoleId, int apiUserId);

        int IsArchivingPolicyExist(string name, int apiUserId);

        int IsArchivingPolicyExist(int serverId, string name, int apiUserId);

        StatusDto AddSkypeArchivingPolicy(ArchivingPolicyDto dto, int apiUserId);

        StatusDto UpdateSkypeArchivingPolicy(ArchivingPolicyDto dto, int apiUserId);

        StatusDto DeleteSkypeArchivingPolicy(int serverRoleId, string policyName, int apiUserId);
    }
}
