using BRARENEX.Workflow.Apis.Models.Base.Enterprise;
using BRARENEX.Workflow.Apis.Models.Shared;
using BRARENEX.Workflow.Apis.Models.Skype;

namespace BRARENEX.Workflow.Apis.Transactions.Interfaces
{
    public interface ISkypePersistanChatPolicyTransaction
    {
        /// <summary>
        /// Lists the persistent chat policies for one server role.
        /// </summary>
        PersistentChatPolicyListDto ListPersistentChatPolicies(int serverRoleId);

        StatusDto AddPersistentChatPolicy(PersistentChatPolicyDto inputDto);

        StatusDto UpdatePersistentChatPolicy(PersistentChatPolicyDto inputDto);

        /// <summary>
        /// Removes a policy found by its name within the server role.
        /// </summary>
        StatusDto RemovePersistentChatPolicy(int serverRoleId, string name);

        /// <summary>
        /// The skype-server routes' forms: the names on the server as numbered items, and changes that
        /// throw the server's refusal as the answer (the server itself refuses a taken or unknown name,
        /// so the existence checks find no conflict beforehand).
        /// </summary>
        ItemListDto<SkypeServerItemDto> ListSkypePersistentChatPolicies(int serverRoleId, int apiUserId);

        int IsSkypePersistentChatPolicyExist(string name, int apiUserId);

        int IsSkypePersistentChatPolicyExist(int serverId, string name, int apiUserId);

        StatusDto AddSkypePersistentChatPolicy(PersistentChatPolicyDto dto, int apiUserId);

        StatusDto UpdateSkypePersistentChatPolicy(PersistentChatPolicyDto dto, int apiUserId);

        StatusDto DeleteSkypePersistentChatPolicy(int serverRoleId, string policyName, int apiUserId);
    }
}
