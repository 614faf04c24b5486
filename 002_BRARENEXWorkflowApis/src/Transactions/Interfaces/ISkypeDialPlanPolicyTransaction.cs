using BRARENEX.Workflow.Apis.Models.Base.Enterprise;
using BRARENEX.Workflow.Apis.Models.Shared;
using BRARENEX.Workflow.Apis.Models.Skype;

namespace BRARENEX.Workflow.Apis.Transactions.Interfaces
{
    public interface ISkypeDialPlanPolicyTransaction
    {
        StatusDto AddSkypeDialPlanPolicy(SkypeDialPlanPolicyDto dto);

        StatusDto UpdateSkypeDialPlanPolicy(SkypeDialPlanPolicyDto dto);

        /// <summary>
        /// Lists the dial plan policies held on one server role.
        /// </summary>
        SkypeDialPlanPolicyListDto ListSkypeDialPlanPolicies(int serverRoleId);

        /// <summary>
        /// Here the role id is named serverRole, but it pairs with the policy name as in the other
        /// policy removals.
        /// </summary>
        StatusDto RemoveSkypeDialPlanPolicy(int serverRole, string policyName);

        /// <summary>
        /// The skype-server routes' forms: the names on the server as numbered items, and changes that
        /// throw the server's refusal as the answer (the server itself refuses a taken or unknown name,
        /// so the existence checks find no conflict beforehand).
        /// </summary>
        ItemListDto<SkypeServerItemDto> ListSkypeDialPlanPolicies(int serverRoleId, int apiUserId);

        int IsSkypeDialPlanPolicyExist(string name, int apiUserId);

        int IsSkypeDialPlanPolicyExist(int serverId, string name, int apiUserId);

        StatusDto AddSkypeDialPlanPolicy(SkypeDialPlanPolicyDto dto, int apiUserId);

        StatusDto UpdateSkypeDialPlanPolicy(SkypeDialPlanPolicyDto dto, int apiUserId);

        StatusDto DeleteSkypeDialPlanPolicy(int serverRoleId, string policyName, int apiUserId);

        ItemListDto<SkypeServerItemDto> ListPstnUsage(int serverRoleId, int apiUserId);
    }
}
