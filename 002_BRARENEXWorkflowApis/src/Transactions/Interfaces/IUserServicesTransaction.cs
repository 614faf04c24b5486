/*
 * Declares bulk user disabling and advanced deletion, plus suspending or resuming one user's
 * resources and enabling or disabling one user.
 */
using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Transactions.Interfaces
{
    public interface IUserServicesTransaction
    {
        StatusDto DisableUsers();
        StatusDto AdvancedDelete();
        bool SuspendResumeResources(int userId, int ownerId, bool isSuspend);
        bool EnabledDisabledUsers(int ownerId, int userId, int isDisabled);
    }
}
