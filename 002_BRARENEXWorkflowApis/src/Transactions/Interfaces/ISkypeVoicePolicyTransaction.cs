using BRARENEX.Workflow.Apis.Models.Shared;
using BRARENEX.Workflow.Apis.Models.Skype;

namespace BRARENEX.Workflow.Apis.Transactions.Interfaces
{
    public interface ISkypeVoicePolicyTransaction
    {
        /// <summary>
        /// Voice policies are listed, added and removed per server role, by policy name.
        /// </summary>
        StatusDto AddSkypeVoicePolicy(VoicePolicyDto dto);

        StatusDto UpdateSkypeVoicePolicy(VoicePolicyDto dto);

        VoicePolicyListDto ListSkypeVoicePolicies(int serverRoleId);

        /// <summary>
        /// Here the role id is named serverRole; the policy is found by its name within that role.
        /// </summary>
        StatusDto RemoveSkypeVoicePolicy(int serverRole, string policyName);

        /// <summary>
        /// Lists the PSTN usages defined on one server role.
        /// </summary>
        PstnUsageListDto GetUsageList(int serverRoleId);
    }
}
