using BRARENEX.DAL.Core.Base;
using BRARENEX.DAL.Core.Interfaces;
using BRARENEX.DAL.Entities;
using MongoDB.Bson.Serialization;
using MongoDB.Driver;
using System;
using System.Linq;
using System.Threading.Tasks;


namespace BRARENEX.DAL.Extensions
{
    /// <summary>
    /// The extension class for dns servers.
    /// </summary>
    public static class DnsServerRepositoryExtension
    {
        /// <summary>
        /// Determines whether [is DNS zone name available] [the specified repo].
        /// </summary>
        /// <param name="repo">The repo.</param>
        /// <param name="dnsZoneName">Name of the DNS zone.</param>
        /// <returns>
        ///   <c>true</c> if [is DNS zone name available] [the specified repo]; otherwise, <c>false</c>.
        /// </returns>
        public static bool IsDnsZoneNameAvailable(this IRepository<DnsZone> repo, string dnsZoneName)
        {
            // The name is lower-cased before counting, so stored zone names must also be lower
            // case for this check to find them.
            Task<long> dnsZones = repo.MongoCollection.CountAsync(Builders<DnsZone>.Filter.Eq("name", dnsZoneName.ToLower()) & repo.VisibilityCriteria);

            // Result blocks until the count finishes, which makes this an effectively synchronous
            // call.
            if (dnsZones.Result > 0)
            {
                return false;
            }

            return true;
        }

    }

}
