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
    }
}
