/*
 * Stores the configured operations for a control server, keyed by ControlServerId within the
 * repository's visible records. The first call for a server adds the passed object. Later calls
 * overwrite the matched document's fields with the passed object's values.
 */
using BRARENEX.DAL.Core.Interfaces;
using BRARENEX.DAL.Entities;
using System.Collections.Generic;
using System.Linq;
using MongoDB.Driver;
using MongoDB.Bson;
using MongoDB.Bson.Serialization;
using BRARENEX.DAL.Core.Base;

namespace BRARENEX.DAL.Extensions
{
    /// <summary>
    /// Repository extension class for control Server configured operation.
    /// </summary>
    public static class ControlServerConfiguredOperationRepositoryExtension
    {
        /// <summary>
        /// Add or Update Server configured operation details
        /// </summary>
        /// <param name="repo">The repository.</param>
        /// <param name="operationdetail">The configured operation details of the control server.</param>
        /// <returns></returns>
        public static int AddUpdateControlServerGeneralOperation(this IRepository<ControlServersConfiguredOperations> repo, ControlServersConfiguredOperations operationdetail)
        {
            FilterDefinition<ControlServersConfiguredOperations> filter = Builders<ControlServersConfiguredOperations>.Filter.Where(oper => oper.ControlServerId == operationdetail.ControlServerId) & repo.VisibilityCriteria;
            ControlServersConfiguredOperations operations = repo.MongoCollection.Find(filter).FirstOrDefault();
            if (operations == null)
            {
                repo.Add(operationdetail);                
            }
            else
            {
                // The identifier elements are removed so that the update leaves the stored
                // document's identity untouched, since MongoDB does not allow _id to be changed by
                // an update.
                BsonDocument newValue = operationdetail.ToBsonDocument();
                newValue.Remove("_id");
                newValue.Remove("id");
                UpdateDefinition<ControlServersConfiguredOperations> newValues = new BsonDocumentUpdateDefinition<ControlServersConfiguredOperations>(newValue);
                repo.MongoCollection.FindOneAndUpdate(filter, newValues);
            }           
            // In the update branch this is the caller's Id, which may differ from the stored
            // document's, because that identifier is never read back.
            return operationdetail.Id;
        }
    }
}
