using System;
using System.Linq;
using BRARENEX.DAL.Core;
using UserRow = BRARENEX.DAL.Entities.User;
using UserOrganizationRow = BRARENEX.DAL.Entities.UserOrganizations;

namespace BRARENEX.DAL.UserManagement.User
{
    /// <summary>The rights of a panel user as the users' rows hold them.</summary>
    public static class CPermissionCommon
    {
        /// <summary>True for the host administrator, who holds every right.</summary>
        public static bool IsSuperAdmin(int userId) =>
            new UnitOfWork().Repository<UserRow>().Any(x => x.Id == userId && x.IsHost == true);
    }

    /// <summary>What a panel user may reach.</summary>
    public static class CSecurityCommon
    {
        /// <summary>Throws when the user is not the host and does not belong to the Exchange organization.</summary>
        public static void CheckExchangeOrganizationPermissions(int userId, int organizationId)
        {
            if (!CPermissionCommon.IsSuperAdmin(userId) && !new UnitOfWork().Repository<UserOrganizationRow>().Any(x => x.UserId == userId && x.OrganizationId == organizationId))
            {
                throw new UnauthorizedAccessException("The user has no access to organization " + organizationId);
            }
        }
    }
}
