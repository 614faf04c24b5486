using BRARENEX.Workflow.Apis.Models.Base.Enterprise;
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

        /// <summary>
        /// The skype-server routes' forms: the names on the server as numbered items, and changes that
        /// throw the server's refusal as the answer (the server itself refuses a taken or unknown name,
        /// so the existence checks find no conflict beforehand).
        /// </summary>
        ItemListDto<SkypeServerItemDto> ListSkypeExternalAccessPolicies(int serverRoleId, int apiUserId);

        int IsExternalAccessPolicyExist(string name, int apiUserId);

        int IsExternalAccessPolicyExist(int serverId, string name, int apiUserId);

        StatusDto AddSkypeExternalAccessPolicy(ExternalAccessPolicyDto dto, int apiUserId);

        StatusDto UpdateSkypeExternalAccessPolicy(ExternalAccessPolicyDto dto, int apiUserId);

        StatusDto DeleteSkypeExternalAccessPolicy(int serverRoleId, string policyName, int apiUserId);
    }
}
