/*
 * Looks up one sub-organisation by id through the caller's unit of work, returning null when none
 * matches.
 */
using System.Linq;
using BRARENEX.DAL.Core;

namespace BRARENEX.DAL
{
    public static class SubOrganization
    {
        /// <summary>The sub-organisation with that id, or null.</summary>
        public static Entities.SubOrganization GetSubOrganizationById(UnitOfWork dbContext, int id)
        {
            return dbContext.Repository<Entities.SubOrganization>().FirstOrDefault(s => s.Id == id);
        }
    }
}
