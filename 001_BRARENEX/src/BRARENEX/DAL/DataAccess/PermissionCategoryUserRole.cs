using System.Linq;
using BRARENEX.DAL.Core;
using BRARENEX.DAL.Entities;

namespace BRARENEX.DAL
{
    /// <summary>Reads of what a user role may do with a permission category.</summary>
    public static class PermissionCategoryUserRole
    {
        /// <summary>The role's grant on the permission; nothing allocated when the role has none.</summary>
        public static PermissionCategoryPermissions GetPermissionByUserRoleId(UnitOfWork dbContext, int permissionCategoryId, int userRoleId)
        {
            return dbContext.Repository<PermissionCategoryPermissions>()
                .FirstOrDefault(p => p.PermissionCategoryId == permissionCategoryId && p.RoleId == userRoleId)
                ?? new PermissionCategoryPermissions { PermissionCategoryId = permissionCategoryId, RoleId = userRoleId };
        }
    }
}
