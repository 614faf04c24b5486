using BRARENEX.DAL.Core.Base;
using BRARENEX.DAL.Core.Interfaces;
using BRARENEX.DAL.Entities;
using MongoDB.Driver;
using System;
using System.Linq;


namespace BRARENEX.DAL.Extensions
{
    /// <summary>
    /// Platform Repository extension class.
    /// </summary>
    public static class PlatformRepositoryExtension
    {
        /// <summary>
        /// Gets the platform id based on platform name.
        /// </summary>
        /// <param name="repo">The repo.</param>
        /// <param name="platformName">Name of the platform.</param>
        /// <returns></returns>
        public static int GetPlatformId(this IRepository<Platform> repo, string platformName)
        {
            // The filter matches platforms whose Guid is Guid.Empty, unless a name is given, in
            // which case it matches by name instead.
            FilterDefinition<Platform> filter = Builders<Platform>.Filter.Where(m => m.Guid == Guid.Empty);
            if (!String.IsNullOrEmpty(platformName))
            {
                // A null or empty name leaves only the Guid.Empty match.
                filter = Builders<Platform>.Filter.Where(m => m.Name == platformName.ToLower());
            }
            // Passes the built filter to the GetPlatformId overload that takes a filter.
            return repo.GetPlatformId(filter);
        }        
    }

}
