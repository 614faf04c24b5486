using BRARENEX.DAL.Core.Interfaces;
using BRARENEX.DAL.Entities;
using System.Linq;
using MongoDB.Driver;
using MongoDB.Bson;
using BRARENEX.DAL.Core;

namespace BRARENEX.DAL.Extensions
{
    /// <summary>
    /// Repository extension for macAddresses operations.
    /// </summary>
    public static class MacAddressesRepositoryExtension
    {
        /// <summary>
        /// Get an unassigned MAC address for a server role
        /// </summary>
        /// <param name="repo">The repo.</param>
        /// <param name="serverRoleId">The server role id.</param>
        /// <returns>MAC Adress</returns>
        public static MacAddress GetSingleUnassignedMac(this IRepository<MacAddress> repo, int serverRoleId)
        {
            // A MAC counts as unassigned only when both VirtualMachineId and ServerId are null and
            // it belongs to the requested server role.
            FilterDefinition<MacAddress> filter = ((Builders<MacAddress>.Filter.Where(mac => mac.VirtualMachineId == null)
                                                    & Builders<MacAddress>.Filter.Where(mac => mac.ServerId == null))
                                                  & Builders<MacAddress>.Filter.Where(mac => mac.ServerRoleId == serverRoleId))
                                                  & repo.VisibilityCriteria;

            // Returns null when the pool for this role is empty. Nothing here marks the returned
            // MAC as taken, so two callers can receive the same address.
            return repo.MongoCollection.Find(filter).FirstOrDefault();
        }

        /// <summary>
        /// Updates the macaddress from the ip from the Ip pool for import Vm.
        /// </summary>
        /// <param name="repo">The repo.</param>
        /// <param name="virtualMachineId">The virtual machine id/server id.</param>
        /// <param name="macAddressId">The ip address id for the internal Ip.</param>
        public static void UpdateMacForImportVm(this IRepository<MacAddress> repo, int virtualMachineId, int macAddressId)
        {
            // Matches by Id within the visibility criteria.
            FilterDefinition<MacAddress> mac = Builders<MacAddress>.Filter.Where(mc => mc.Id == macAddressId) & repo.VisibilityCriteria;
            // virtualMachineId, positive, zero or negative, is written to virtualmachineid; serverid
            // is never written.
            UpdateDefinition<MacAddress> updateDef = 
                Builders<DAL.Entities.MacAddress>.Update.Set("virtualmachineid", virtualMachineId);
            repo.MongoCollection.FindOneAndUpdate(mac, updateDef);
        }
    }

}
