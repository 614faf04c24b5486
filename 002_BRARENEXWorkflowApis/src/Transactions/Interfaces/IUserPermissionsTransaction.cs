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
        /// <summary>The user's read right on the named permission category (the host holds every right).</summary>
        bool HasPermission(int userId, string permission);
        /// <summary>As HasPermission, refusing with UnAuthorizedException when it is not held.</summary>
        void HasPermissionThrowUnAuthorized(int userId, string permission);
        /// <summary>The user's read right on the named permission category.</summary>
        bool HavePermission(string permission, BRARENEX.Workflow.Apis.Models.Models.UserModel user);
        /// <summary>Whether selling the plan would pass a resource's MaxQty.</summary>
        BRARENEX.Workflow.Apis.Models.Plan.ResourceIncreaseReportDto ReportResourceIncrease(int planId);
        bool ValidateRights(int conditionalApiUserId, int ownerId);
        /// <summary>Whether the user may act on the principal's items (ValidateRights).</summary>
        bool HasAccessToUser(int apiUserId, int principalId);
        bool ValidateOrganization(int apiUserId, int orgId);
        /// <summary>The host reaches every organization; another user those it belongs to.</summary>
        bool UserOrganizationIsValid(int apiUserId, int orgId);
        /// <summary>The organization of the signed-in user (0 for a user of none, such as the host).</summary>
        int GetOrganizationId();

        /// <summary>The user's right of that kind over the application object, and over the organization when one is given.</summary>
        bool ValidateUserPermission(string applicationObject, BRARENEX.Common.Constants.AuthorizationTypes authorizationType, BRARENEX.Workflow.Apis.Models.Shared.ApiUserContext user, int organizationId = 0);
        /// <summary>The signed-in user's right of that kind on the permission category (DisplaySettingsController).</summary>
        bool IsUserHasPermission(string section, BRARENEX.Common.Constants.AuthorizationTypes permission);
        bool ValidateSubOuRights(int apiUserId, int orgId, string subOu);
        System.Threading.Tasks.Task<bool> HasPermission(int permissionCategoryId, int apiUserId, int function);
        Models.Users.UserPermissionResultDto CheckUserPermissions(int? userId, string permissionName);
        System.Threading.Tasks.Task<Models.Users.UserPermissionResultDto> CheckIfUserHasAuthorization(BRARENEX.Common.Enums.ResourceActionEnum action, string permissionName);
        BRARENEX.Workflow.Apis.Models.ExchangeServer.UserPolicyListDto GetUserExchangePolicies(int apiUserId, int userId, int serverRoleId);
        /// <summary>Each named permission category with whether the user may read it.</summary>
        System.Collections.Generic.Dictionary<string, bool> HavePermissionInBulk(System.Collections.Generic.List<string> permissions, int userId, bool isLogin, bool isReseller);
        /// <summary>Makes the user's next checks see changed role permissions.</summary>
        void Refresh(int userId);
        AssignedModulesDto GetAssignedModules(int userId);
    
        /// <summary>The user of the API user id (null for an unknown id).</summary>
        BRARENEX.Workflow.Apis.Models.User.UserDto GetUserByApiUserId(int apiUserId);

        Models.WebsiteIO.Responses.UserRightsDto GetByApiUserIdAndOwnerId(int apiUserId, int ownerId);

        /// <summary>The user's rights on the feature in the organization (as Office365SharePointGroupController asks).</summary>
        Models.Office365.O365FeaturePermissionsDto GetByPermissionTypeAndOrganizationId(int organizationId, string permissionType, Models.Shared.ApiUserContext user);

        /// <summary>Whether the user holds the right in the module over the organization (the column list names the right as the data of another version kept it).</summary>
        bool CheckConditionalRights(int? organizationId, int partnerId, int apiUserId, Global.Modules module, Global.Permissions permission, string rightColumns);
    }
}
