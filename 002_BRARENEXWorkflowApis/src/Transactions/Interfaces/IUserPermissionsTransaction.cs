using System.Net.Http;
using BRARENEX.Workflow.Apis.Models.PermissionCategory;

namespace BRARENEX.Workflow.Apis.Transactions.Interfaces
{
    /// <summary>
    /// Contract for permission checks on menu items, resources, owners, organizations and sub-OUs.
    /// </summary>
    public interface IUserPermissionsTransaction
    {
        /// <summary>
        /// Permission is checked per menu item and per HTTP method, so the same item can allow
        /// reading but not writing.
        /// </summary>
        UserPermissionDto ValidateUserRolePermissions(int userId, string menuItemName, HttpMethod method);
        PanelPermissionsDto ValidateUserRolePermissions(PanelPermissionsDto permissionDto);
        bool CheckIfAllocated(int userId, int cResourceId);
        bool ValidateRights(int conditionalApiUserId, int ownerId);
        bool ValidateOrganization(int apiUserId, int orgId);
        bool ValidateSubOuRights(int apiUserId, int orgId, string subOu);
        System.Threading.Tasks.Task<bool> HasPermission(int permissionCategoryId, int apiUserId, int function);
        Models.Users.UserPermissionResultDto CheckUserPermissions(int? userId, string permissionName);
        System.Threading.Tasks.Task<Models.Users.UserPermissionResultDto> CheckIfUserHasAuthorization(BRARENEX.Common.Enums.ResourceActionEnum action, string permissionName);
    }
}
