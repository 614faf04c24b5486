using BRARENEX.Workflow.Apis.Models.Base.Enterprise;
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

        /// <summary>
        /// The skype-server routes' forms: the names on the server as numbered items, and changes that
        /// throw the server's refusal as the answer (the server itself refuses a taken or unknown name,
        /// so the existence checks find no conflict beforehand).
        /// </summary>
        ItemListDto<SkypeServerItemDto> ListSkypeConferencingPolicies(int serverRoleId, int apiUserId);

        int IsConferencingPolicyExist(string name, int apiUserId);

        int IsConferencingPolicyExist(int serverId, string name, int apiUserId);

        StatusDto AddSkypeConferencingPolicy(ConferencingPolicyDto dto, int apiUserId);

        StatusDto UpdateSkypeConferencingPolicy(ConferencingPolicyDto dto, int apiUserId);

        StatusDto DeleteSkypeConferencingPolicy(int serverRoleId, string policyName, int apiUserId);
    }
}
