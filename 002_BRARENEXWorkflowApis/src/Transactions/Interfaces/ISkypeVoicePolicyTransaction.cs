using BRARENEX.Workflow.Apis.Models.Base.Enterprise;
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

        /// <summary>
        /// The skype-server routes' forms: the names on the server as numbered items, and changes that
        /// throw the server's refusal as the answer (the server itself refuses a taken or unknown name,
        /// so the existence checks find no conflict beforehand).
        /// </summary>
        ItemListDto<SkypeServerItemDto> ListSkypeVoicePolicies(int serverRoleId, int apiUserId);

        int IsSkypeVoicePolicyExist(string name, int apiUserId);

        int IsSkypeVoicePolicyExist(int serverId, string name, int apiUserId);

        StatusDto AddSkypeVoicePolicy(VoicePolicyDto dto, int apiUserId);

        StatusDto UpdateSkypeVoicePolicy(VoicePolicyDto dto, int apiUserId);

        StatusDto DeleteSkypeVoicePolicy(int serverRoleId, string policyName, int apiUserId);
    }
}
