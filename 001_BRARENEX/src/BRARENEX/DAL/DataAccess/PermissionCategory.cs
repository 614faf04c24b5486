using System.Linq;
using BRARENEX.DAL.Core;

namespace BRARENEX.DAL
{
    /// <summary>Reads of permission categories (the named rights of the API).</summary>
    public static class PermissionCategory
    {
        /// <summary>The permission with that name, or null.</summary>
        public static Entities.PermissionCategory GetPermissionByName(UnitOfWork dbContext, string name)
        {
            return dbContext.Repository<Entities.PermissionCategory>().FirstOrDefault(p => p.Name == name);
        }
    }
}
