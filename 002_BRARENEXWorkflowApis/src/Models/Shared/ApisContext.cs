using BRARENEX.Common.Helpers;
using BRARENEX.Workflow.Apis.Models.User;
using System.Web;

namespace BRARENEX.Workflow.Apis.Models.Shared
{
    public static class ApisContext
    {
        /// <summary>
        /// Precedence makes this true for any host, even with a role other than Subadmin or Admin;
        /// otherwise Admin also counts.
        /// </summary>
        public static bool IsSubadmin => null != User && (User.RoleId == (int)Enums.UserRoles.Subadmin ||
                                User.RoleId == (int)Enums.UserRoles.Admin) || IsHost;
        public static bool IsHost => null != User && User.IsHost.GetValueOrDefault();
        public static bool IsOrgSubadmin => null != User && User.OwnerUser != null;
        /// <summary>
        /// Without a signed-in user the numeric members return -1 and UserName returns an empty
        /// string.
        /// </summary>
        public static int UserId => null != User ? User.UserId : -1;
        public static int UserRoleId => null != User ? User.RoleId : -1;
        public static int OwnerRoleId => null != User ? User.OwnerRoleId : -1;
        public static string UserName => null != User ? User.UserName : "";
        /// <summary>
        /// Falls back to the conditional API user id (the caller's own, -1) when no user is stored
        /// for the request.
        /// </summary>
        public static int OwnerId => null != User ? User.OwnerId : ConditionalApiUserId;
        public static int ConditionalApiUserId => UserId;
        public static string AuthToken => HttpContextHelpers.GetCurrentContext()?.Items["auth_token"] as string;

        /// <summary>
        /// Reads the per-request item "user"; null when absent or not a UserDto, or outside ASP.NET
        /// (no HttpContext; the request's properties hold the same items, see BaseController).
        /// </summary>
        private static UserDto User => HttpContext.Current?.Items["user"] as UserDto;
    }
}
