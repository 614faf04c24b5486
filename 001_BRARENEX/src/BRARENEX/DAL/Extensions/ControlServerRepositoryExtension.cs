using BRARENEX.DAL.Core.Base;
using BRARENEX.DAL.Core.Interfaces;
using BRARENEX.DAL.Entities;
using System.Linq;
using MongoDB.Bson.Serialization;
using MongoDB.Driver;
using MongoDB.Bson;

namespace BRARENEX.DAL.Extensions
{
    /// <summary>
    /// Repository extension class for control Server like to update credential for controlserver
    /// </summary>
    public static class ControlServerRepositoryExtension
    {
        /// <summary>
        /// Update control server credentials
        /// </summary>
        /// <param name="repo"></param>
        /// <param name="controlserverId"></param>
        /// <param name="domainName"></param>
        /// <param name="Password"></param>
        /// <returns></returns>
        public static int UpdateControlServerCredentials(this IRepository<ControlServers> repo, int controlserverId, string domainName, string Password)
        {
            // Matches by Id within the visibility criteria.
            FilterDefinition<ControlServers> filter = (Builders<ControlServers>.Filter.Where(cs => cs.Id == controlserverId) &
                                                       repo.VisibilityCriteria);
            // The field names adUsername and adDomainPassword differ in case from adUserName and
            // adUserPassword in UpdateControlServerInfo, and the case-sensitive names stay
            // separate fields in the document.
            UpdateDefinition<ControlServers> updateDef =
                Builders<ControlServers>.Update.Set("adUsername", domainName)
                    .Set("adDomainPassword", Password);
            // The password is stored exactly as given.
            repo.MongoCollection.FindOneAndUpdate(filter, updateDef);

            // Returns the Id passed in, whether or not a server matched.
            return controlserverId;
        }

        /// <summary>
        /// Updates the control server information.
        /// </summary>
        /// <param name="repo">The repo.</param>
        /// <param name="controlserverId">The controlserver id.</param>
        /// <param name="friendlyName">Name of the friendly.</param>
        /// <param name="systemname">The systemname.</param>
        /// <param name="apiurl">The apiurl.</param>
        /// <param name="apiuserId">The apiuser id.</param>
        /// <param name="forallprovisioningservers">if set to <c>true</c> [forallprovisioningservers].</param>
        /// <param name="controlServerIp">The control server ip.</param>
        /// <param name="adUser">The AD user.</param>
        /// <param name="adUserPassword">The AD user password.</param>
        /// <returns></returns>
        public static int UpdateControlServerInfo(this IRepository<ControlServers> repo, int controlserverId, string friendlyName, string systemname, string apiurl, int apiuserId, bool forallprovisioningservers, string controlServerIp, string adUser = "", string adUserPassword = "")
        {
            // Matches by Id within the visibility criteria.
            FilterDefinition<ControlServers> filter = (Builders<ControlServers>.Filter.Where(cs => cs.Id == controlserverId) &
                                                       repo.VisibilityCriteria);
            // All eight fields are always written. Leaving out adUser or adUserPassword stores
            // empty strings and does not keep the old values.
            UpdateDefinition<ControlServers> updateDef =
                Builders<ControlServers>.Update.Set("name", friendlyName)
                    .Set("systemname", systemname)
                    .Set("adminapiurl", apiurl)
                    .Set("genericapiuserid", apiuserId)
                    .Set("forallprovisioningservers", forallprovisioningservers)
                    .Set("controlServerIp", controlServerIp)
                    .Set("adUserName", adUser)
                    .Set("adUserPassword", adUserPassword);
            // A missing or hidden server leaves the collection unchanged without error.
            repo.MongoCollection.FindOneAndUpdate(filter, updateDef);
            return controlserverId;
        }

        /// <summary>
        /// Get the control server to host server credentials.
        /// </summary>
        /// <param name="repo">The repo.</param>
        /// <param name="serverid">The serverid.</param>
        /// <returns></returns>
        public static ControlServers GetControlServerToServerCredentials(this IRepository<ControlServers> repo, int serverid)
        {

           // Despite the parameter name, serverid is matched against the control server's own Id.
           // Returns null when none is visible.
           return repo.MongoCollection.Find(Builders<ControlServers>.Filter.Where(cserver => cserver.Id == serverid) &
                                            repo.VisibilityCriteria).FirstOrDefault();
        }

    }
}
