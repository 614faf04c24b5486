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
    }
}
