using BRARENEX.DAL.Core.Base;
using BRARENEX.DAL.Core.Interfaces;
using BRARENEX.DAL.Entities;
using MongoDB.Driver;
using System;
using System.Linq;
using System.Threading.Tasks;


namespace BRARENEX.DAL.Extensions
{
    /// <summary>
    /// Repository extension class for parked domain.
    /// </summary>
    public static class ParkedDomainRepositoryExtension
    {
        /// <summary>
        /// Determines whether [is parked domain already exists] [the specified repo].
        /// </summary>
        /// <param name="repo">The repo.</param>
        /// <param name="parkedDomainName">Name of the parked domain.</param>
        /// <param name="websiteId">The website id.</param>
        /// <returns>
        ///   <c>true</c> if no parked domain with this name exists yet; otherwise, <c>false</c>.
        /// </returns>
        public static bool IsParkedDomainAlreadyExists(this IRepository<ParkedDomain> repo, string parkedDomainName, int websiteId)
        {
            // Despite its name, the method returns true when the name is free. websiteId is not
            // part of the filter, so names are unique across all websites.
            Task<long> parkedDomains = repo.MongoCollection.CountAsync(Builders<ParkedDomain>.Filter.Where(pa => pa.Name == parkedDomainName.ToLower()) & repo.VisibilityCriteria);

            // Result blocks until the asynchronous count finishes.
            if (parkedDomains.Result > 0)
            {
                return false;
            }

            return true;
        }
    }

}
