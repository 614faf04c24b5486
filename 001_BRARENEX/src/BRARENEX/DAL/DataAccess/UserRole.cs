using System.Collections.Generic;
using System.Linq;
using BRARENEX.Common.Constants;
using BRARENEX.DAL.Core;

namespace BRARENEX.DAL
{
    /// <summary>Reads of user roles through a context created by UnitOfWorkScope.CreateContext().</summary>
    public static class UserRole
    {
        /// <summary>
        /// The roles the owner may hand out: every role for the host and the platform admins,
        /// the others without the SuperAdmin and Admin roles; a flag keeps the role of that name.
        /// </summary>
        public static List<Entities.UserRole> GetAllUserRoles(UnitOfWork dbContext, int ownerId, string flag, bool isPlatformAdmin)
        {
            var isHost = dbContext.Repository<Entities.User>().Any(u => u.Id == ownerId && u.IsHost == true);
            var roles = dbContext.Repository<Entities.UserRole>().AsQueryable();
            if (!isPlatformAdmin && !isHost)
            {
                roles = roles.Where(r => r.Id != CConstants.SuperAdmin && r.Id != CConstants.Admin);
            }
            if (!string.IsNullOrEmpty(flag))
            {
                roles = roles.Where(r => r.Name == flag);
            }
            return roles.OrderBy(r => r.Id).ToList();
        }
    }
}
