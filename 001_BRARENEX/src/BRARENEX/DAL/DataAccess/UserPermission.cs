using System.Linq;
using BRARENEX.DAL.Core;

namespace BRARENEX.DAL
{
    /// <summary>Reads and writes of the permissions held by one user.</summary>
    public static class UserPermission
    {
        /// <summary>
        /// What the user's rows allocate on the permission (of the given permission group): each
        /// flag is set when any row sets it; nothing allocated when the user has no row.
        /// </summary>
        public static Entities.UserPermission GetUserPermissionsAllocatedCount(UnitOfWork dbContext, int permissionCategoryId, int userId, int permissionCategoryGroupId)
        {
            var rows = dbContext.Repository<Entities.UserPermission>()
                .Where(p => p.UserId == userId && p.PermissionCategoryId == permissionCategoryId
                    && p.PermissionCategory.PermissionCategoryGroupId == permissionCategoryGroupId).ToList();
            return new Entities.UserPermission
            {
                UserId = userId,
                PermissionCategoryId = permissionCategoryId,
                AllocatedInput = rows.Any(p => p.AllocatedInput),
                AllocatedOutput = rows.Any(p => p.AllocatedOutput),
                AllocatedPrint = rows.Any(p => p.AllocatedPrint),
                EditOnly = rows.Any(p => p.EditOnly),
                EditOnlyPrint = rows.Any(p => p.EditOnlyPrint)
            };
        }

        /// <summary>The user's own row on the permission, or null.</summary>
        public static Entities.UserPermission GetUserPermissionByPermissionCategoryId(UnitOfWork dbContext, int userId, int permissionCategoryId)
        {
            return dbContext.Repository<Entities.UserPermission>()
                .FirstOrDefault(p => p.UserId == userId && p.PermissionCategoryId == permissionCategoryId);
        }

        public static Entities.UserPermission CreateUserPermission(UnitOfWork dbContext, Entities.UserPermission userPermission)
        {
            dbContext.Repository<Entities.UserPermission>().Add(userPermission);
            dbContext.SaveChanges();
            return userPermission;
        }

        /// <summary>
        /// Whether the user's allocation on the resource's permission (any of input, output or
        /// print) is the one asked for.
        /// </summary>
        public static bool CheckIfAllocated(UnitOfWork dbContext, int userId, int cResourceId, bool allocated)
        {
            return dbContext.Repository<Entities.UserPermission>()
                .Any(p => p.UserId == userId && p.PermissionCategoryId == cResourceId
                    && (p.AllocatedInput || p.AllocatedOutput || p.AllocatedPrint) == allocated);
        }
    }
}
