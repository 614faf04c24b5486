using BRARENEX.DAL.Core.Base;
using BRARENEX.DAL.Core.Interfaces;
using BRARENEX.DAL.Entities;
using MongoDB.Bson.Serialization;
using MongoDB.Driver;
using System.Linq;


namespace BRARENEX.DAL.Extensions
{
    /// <summary>
    /// Gateway transactions repository extension.
    /// </summary>
    public static class GatewayTransactionsRepositoryExtension
    {
        /// <summary>
        /// Gets the transaction details for a given transaction key or transmit session id.
        /// </summary>
        /// <param name="repo">The repo.</param>
        /// <param name="transactionKey">The transaction key.</param>
        /// <returns></returns>
        public static GatewayTransactions GetTransactionDetailsbyTransactionKey(this IRepository<GatewayTransactions> repo, string transactionKey)
        {
            // One key is compared against both Transactionkey and TransmitSessionId, so either
            // identifier finds the record.
            FilterDefinition<GatewayTransactions> result = Builders<GatewayTransactions>.Filter.Where(gatewayTransaction => (gatewayTransaction.Transactionkey == transactionKey || gatewayTransaction.TransmitSessionId == transactionKey)) & repo.VisibilityCriteria;
            // Returns null when nothing matches; if both fields match different records, the one
            // returned is whichever the server yields first.
            return repo.MongoCollection.Find(result).FirstOrDefault();
        }
    }

}
