/*
 * Permission questions from the controllers all come down to one read check. CanRead asks
 * ValidateUserRolePermissions with the GET method and treats anything but a true Read as no
 * permission, including a thrown exception. HasPermission first turns a permission category id
 * into its name. CheckUserPermissions wraps the yes or no in a result that carries 200 or 403.
 * GetByApiUserIdAndOwnerId maps the user's WebsiteIO module rights onto the file manager's flags.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using BRARENEX.Common.Constants;
using BRARENEX.Common.Enums;
using BRARENEX.DAL.Core;
using BRARENEX.DAL.Entities;
using BRARENEX.Workflow.Apis.Models.Shared;
using BRARENEX.Workflow.Apis.Models.Users;

namespace BRARENEX.Workflow.Apis.Transactions
{
    /// <summary>
    /// The permission checks of the controllers that ask by permission name or category id: the
    /// read right of ValidateUserRolePermissions. A user or permission that is not found has none.
    /// </summary>
    public partial class UserPermissionsTransaction
    {
        public int GetOrganizationId()
        {
            using (var dbScope = new UnitOfWorkScope())
            using (var dbContext = dbScope.CreateContext())
            {
                // A missing or non-integer ApiUserId claim becomes -1. When the lookup returns
                // null or finds no active detail row, the result is 0, so callers see 0 whenever
                // no organization is found.
                return DAL.UserDetail.GetActiveUserDetailsByUserId(dbContext, TokenUtil.GetClaim("ApiUserId") as int? ?? -1)?.Select(detail => detail.OrganizationId).FirstOrDefault() ?? 0;
            }
        }

        public Task<bool> HasPermission(int permissionCategoryId, int apiUserId, int function)
        {
            string name;
            using (var scope = new UnitOfWorkScope())
            {
                // A category id with no row leaves the name null, and the read check then runs
                // with that null name.
                name = new UnitOfWork().Repository<PermissionCategory>().Get(permissionCategoryId)?.Name;
                scope.Complete();
            }
            return Task.FromResult(CanRead(apiUserId, name));
        }

        public UserPermissionResultDto CheckUserPermissions(int? userId, string permissionName)
        {
            // A null userId falls back to the request's own user, which is how
            // CheckIfUserHasAuthorization checks the caller.
            var allowed = CanRead(userId ?? ApisContext.UserId, permissionName);
            return new UserPermissionResultDto
            {
                HasPermission = allowed,
                HttpStatusCode = allowed ? HttpStatusCode.OK : HttpStatusCode.Forbidden,
                NoPermissionMessage = allowed ? null : "permission denied",
                Code = ApisContext.OwnerId
            };
        }

        public Task<UserPermissionResultDto> CheckIfUserHasAuthorization(ResourceActionEnum action, string permissionName)
        {
            return Task.FromResult(CheckUserPermissions(null, permissionName));
        }

        /// <summary>
        /// What the user may do with the websites' files: its rights on the file manager
        /// (WebsiteIO, the permission category ValidateRights checks it by); null when the user has
        /// none to read.
        /// </summary>
        public Models.WebsiteIO.Responses.UserRightsDto GetByApiUserIdAndOwnerId(int apiUserId, int ownerId)
        {
            Models.PermissionCategory.UserPermissionDto rights;
            try
            {
                rights = GetAssignedModules(apiUserId).Get("WebsiteIO");
            }
            catch (Exception)
            {
                return null;
            }
            // Rename and move both follow the Update right. A missing WebsiteIO entry or a lookup
            // that throws gives null, not an all-false set.
            return rights == null ? null : new Models.WebsiteIO.Responses.UserRightsDto
            {
                IsWebsiteFilesView = rights.Read,
                IsWebsiteFilesCreate = rights.Create,
                IsWebsiteFilesUpdate = rights.Update,
                IsWebsiteFilesRename = rights.Update,
                IsWebsiteFilesMove = rights.Update,
                IsWebsiteFilesDelete = rights.Delete
            };
        }

        private bool CanRead(int userId, string permissionName)
        {
            try
            {
                // A null answer compares unequal to true and so denies, the same as a Read of
                // false.
                return ValidateUserRolePermissions(userId, permissionName, HttpMethod.Get)?.Read == true;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
