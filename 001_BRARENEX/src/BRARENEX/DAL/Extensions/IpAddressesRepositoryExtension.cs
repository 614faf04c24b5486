using BRARENEX.DAL.Core.Base;
using BRARENEX.DAL.Core.Interfaces;
using BRARENEX.DAL.Entities;
using BRARENEX.DAL.Enums;
using MongoDB.Bson.Serialization;
using MongoDB.Driver;
using System;
using System.Linq;
using MongoDB.Bson;


namespace BRARENEX.DAL.Extensions
{
    /// <summary>
    /// Repository extension for IpAddresses Operations.
    /// </summary>
    public static class IpAddressesRepositoryExtension
    {
        /// <summary>
        /// Get a ipaddress for a server role
        /// </summary>
        /// <param name="repo">The repo.</param>
        /// <param name="serverRoleId">The server role identifier.</param>
        /// <param name="userId">The user identifier.</param>
        /// <param name="ipType">Type of the ip.</param>
        /// <returns>IpAddress</returns>
        public static IpAddress GetSingleUnassignedIp(this IRepository<IpAddress> repo, int serverRoleId, int userId, string ipType)
        {
            // An IP counts as free only when both VirtualMachineId and ServerId are null within
            // the given server role.
            FilterDefinition<IpAddress> filter = ((Builders<IpAddress>.Filter.Where(ip => ip.VirtualMachineId == null)
                                                    & Builders<IpAddress>.Filter.Where(ip => ip.ServerId == null))
                                                  & Builders<IpAddress>.Filter.Where(ip => ip.ServerRoleId == serverRoleId))
                                                  & repo.VisibilityCriteria;
            // ipType decides which pool is searched; the role pool is the given user's.
            if (ipType == IpAddressType.Controlserver.ToString())
            {
                // Control server addresses are taken from their own pool type.
                filter = filter & Builders<IpAddress>.Filter.Where(ip => ip.IpType == IpAddressType.Controlserver.ToString());
            }
            else
            {
                // Any other ipType draws from the role pool, limited to entries owned by userId.
                filter = filter & Builders<IpAddress>.Filter.Where(ip => ip.IpType == IpAddressType.RolePool.ToString() && ip.OwnerId == userId);                
            }
            // Returns null when the pool is empty. The IP is not reserved here, so concurrent
            // callers may get the same one.
            return repo.MongoCollection.Find(filter).FirstOrDefault();
        }

        /// <summary>
        /// Updates ip address.
        /// </summary>
        /// <param name="repo">The repo.</param>
        /// <param name="virtualMachineId">The virtual machine id.</param>
        /// <param name="ipAddressId">The ip address id.</param>
        public static void UpdateIpsForImportVm(this IRepository<IpAddress> repo, int virtualMachineId, int ipAddressId, bool isCloudVm = false)
        {
            // Matches by Id within the visibility criteria.
            FilterDefinition<IpAddress> ip = Builders<IpAddress>.Filter.Where(ips => ips.Id == ipAddressId) & repo.VisibilityCriteria;
            // Follows the same rule as the MAC update: the Id goes to virtualmachineid, and serverid
            // is never written. isCloudVm has no effect.
            UpdateDefinition<IpAddress> updateDef =
                Builders<DAL.Entities.IpAddress>.Update.Set("virtualmachineid", virtualMachineId);
            // The result is not checked.
            repo.MongoCollection.FindOneAndUpdate(ip, updateDef);
        }
    }

}
