using BRARENEX.DAL.Core.Interfaces;
using BRARENEX.DAL.Entities;
using MongoDB.Bson.Serialization;
using MongoDB.Driver;
using System;
using System.Linq;


namespace BRARENEX.DAL.Extensions
{
    /// <summary>
    /// Repository extension class for CResource.
    /// </summary>
    public static class CResourceRepositoryExtension
    {
        /// <summary>
        /// Determines whether [is C resource name available] [the specified repo].
        /// </summary>
        /// <param name="repo">The repo.</param>
        /// <param name="cResourceName">Name of the c resource.</param>
        /// <param name="ownerId">The owner id.</param>
        /// <returns>
        ///   <c>true</c> if [is C resource name available] [the specified repo]; otherwise, <c>false</c>.
        /// </returns>
        public static bool IsCResourceNameAvailable(this IRepository<CResource> repo, string cResourceName, int ownerId)
        {
            // The name is lower-cased and the check is limited to one owner, so other owners may
            // reuse the same name.
            long cResources = repo.MongoCollection.Count(Builders<CResource>.Filter.Where(C => C.Name == cResourceName.ToLower()) & Builders<CResource>.Filter.Where(Cs => Cs.OwnerId == ownerId) & repo.VisibilityCriteria);

            // Any visible match with this name and owner makes the name unavailable.
            if (cResources > 0)
            {
                return false;
            }

            return true;
        }
    }
}
