using BRARENEX.DAL.Core.Base;
using BRARENEX.DAL.Core.Interfaces;
using BRARENEX.DAL.Entities;
using System.Collections.Generic;
using System.Linq;
using MongoDB.Bson;
using MongoDB.Driver;

namespace BRARENEX.DAL.Extensions
{
    /// <summary>
    /// Repository extension  class for bandwidth/diskquota/ipv4 and ipv6.
    /// </summary>
    public static class ResourceRepositoryExtension
    {
        /// <summary>
        /// Get Resource
        /// </summary>
        /// <param name="repo"></param>
        /// <param name="resourceId"></param>
        /// <param name="ownerId"></param>
        /// <returns></returns>
        public static Resource Get( this IRepository<Resource> repo, int resourceId, int ownerId )
        {
            // Both Id and owner must match, so a resource owned by another user yields null.
            FilterDefinition<Resource> filter = ( Builders<Resource>.Filter.Where( resource => resource.Id == resourceId ) & Builders<Resource>.Filter.Where( resource => resource.OwnerId == ownerId ) & repo.VisibilityCriteria );
            return repo.MongoCollection.Find( filter ).FirstOrDefault();
        }


        /// <summary>
        /// Determines whether [is resource name available] [the specified repo].
        /// </summary>
        /// <param name="repo">The repo.</param>
        /// <param name="resourceName">Name of the resource.</param>
        /// <param name="ownerId">The owner id.</param>
        /// <returns>
        ///   <c>true</c> if [is resource name available] [the specified repo]; otherwise, <c>false</c>.
        /// </returns>
        public static bool IsResourceNameAvailable(this IRepository<Resource> repo, string resourceName, int ownerId)
        {
            // The name is lower-cased, and uniqueness is per owner within the visibility criteria.
            long resources = repo.MongoCollection.Count(Builders<Resource>.Filter.Where(r => r.Name == resourceName.ToLower()) & Builders<Resource>.Filter.Where(rs => rs.OwnerId == ownerId) & repo.VisibilityCriteria);

            // Any visible match means the name is taken.
            if (resources > 0)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Gets the by resource guid.
        /// </summary>
        /// <param name="repo">The repo.</param>
        /// <param name="guid">The unique identifier.</param>
        /// <returns></returns>
        public static List<Resource> GetByResourceGuid(this IRepository<Resource> repo, string guid)
        {
            // Returns every visible resource with this guid, or an empty list when none exist,
            // never null.
            List<Resource> resource = repo.MongoCollection.Find(repo.VisibilityCriteria & Builders<Resource>.Filter.Where(r => r.ResourceGuid == guid)).ToList();
            return resource;
        }
    }

}
