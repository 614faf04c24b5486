using BRARENEX.DAL.Core;
using BRARENEX.DAL.Core.Base;
using BRARENEX.DAL.Core.Interfaces;
using BRARENEX.DAL.Entities;
using System.Linq;
using MongoDB;
using MongoDB.Driver;

namespace BRARENEX.DAL.Extensions
{
    /// <summary>
    /// Nat IP address repository extension methods for MongoDB
    /// </summary>
    public static class NatIpAddressesRepositoryExtension
    {
        /// <summary>
        /// Get a external Ip for a serverId
        /// </summary>
        /// <param name="repo">The repo.</param>
        /// <param name="serverid">The server identifier.</param>
        /// <param name="internalIp">The internal ip.</param>
        /// <returns>Nat IP </returns>
        public static string GetExternalIp(this IRepository<NatIpAddress> repo, int serverid, string internalIp)
        {
            // The lambda uses the non-short-circuit & between the two comparisons. Only NAT
            // entries whose role is VirtualMachine are considered.
            FilterDefinition<NatIpAddress> filter = (Builders<NatIpAddress>.Filter.Where(ips => ips.ServerId == serverid
                                                    & ips.ServerRoleId == (int)ServerRoleIdentifier.VirtualMachine) &
                                                    Builders<NatIpAddress>.Filter.Where(ips => (ips.InternalIp == internalIp)) &
                                                    repo.VisibilityCriteria);
            // The first matching entry wins when several exist for the same server and internal
            // IP.
            NatIpAddress natip = repo.MongoCollection.Find(filter).FirstOrDefault();
            // Returns null when no mapping exists, so callers must handle a null address.
            return natip == null ? null : natip.ExternalIp;

        }

    }
}
