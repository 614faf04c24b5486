/*
 * Declares role listing, either for an owner with an optional flag or by flag alone.
 */
using BRARENEX.Workflow.Apis.Models.User;

namespace BRARENEX.Workflow.Apis.Transactions.Interfaces
{
    public interface IUserRoleTransaction
    {
        UserRolesDto GetAllUserRoles(int ownerId, string flag = "");

        UserRolesDto GetRoles(string flag);
    }
}
