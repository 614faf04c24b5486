/*
 * Extension methods on the BillingConfig repository write selected parts of an existing billing
 * configuration. Each method builds a filter, combines it with the repository's VisibilityCriteria
 * and issues a single FindOneAndUpdate. It discards the returned document and hands back the Id of
 * the object passed in. No method inserts, so when the filter matches nothing, nothing is written.
 */
using MongoDB.Bson;
using MongoDB.Bson.Serialization;
using MongoDB.Driver;
using System.Linq;
using BRARENEX.DAL.Core.Base;
using BRARENEX.DAL.Core.Interfaces;
using BRARENEX.DAL.Entities;

namespace BRARENEX.DAL.Extensions
{
    /// <summary>
    /// Repository extension class for billing config operations
    /// </summary>
    public static class BillingConfigRepositoryExtension
    {
        /// <summary>
        /// Updates the user's default currency settings.
        /// </summary>
        /// <param name="repo">The repo.</param>
        /// <param name="billingConfig">The billing configuration.</param>
        /// <returns></returns>
        public static int AddOrUpdateUserDefaultCurrency(this IRepository<BillingConfig> repo, BillingConfig billingConfig)
        {
            // The record is found by the user and server role pair rather than by Id, so the
            // caller's Id plays no part in choosing which record is changed.
            FilterDefinition<BillingConfig> newFilter =
                Builders<BillingConfig>.Filter.Where(bc => (bc.UserId == billingConfig.UserId) && (bc.ServerRoleId == billingConfig.ServerRoleId)) & repo.VisibilityCriteria;

            // The whole object is serialized into the update document, so it carries every
            // serialized property of billingConfig, not only the currency fields.
            UpdateDefinition<BillingConfig> newValues = new BsonDocumentUpdateDefinition<BillingConfig>(billingConfig.ToBsonDocument());
            // No upsert option is passed, so despite the method name, a missing user and role pair
            // leaves the collection unchanged.
            repo.MongoCollection.FindOneAndUpdate(newFilter, newValues);

            return billingConfig.Id;
        }

        /// <summary>
        /// Sets the billing status.
        /// </summary>
        /// <param name="repo">The repo.</param>
        /// <param name="billingConfig">The billing configuration.</param>
        /// <returns></returns>
        public static int SetBillingStatus(this IRepository<BillingConfig> repo, BillingConfig billingConfig)
        {
            FilterDefinition<BillingConfig> newFilter =
                Builders<BillingConfig>.Filter.Where(bc => bc.Id == billingConfig.Id) & repo.VisibilityCriteria;
            // Field names are given as strings, so they must match the element names stored in the
            // collection; a renamed property would not be caught at compile time.
            UpdateDefinition<BillingConfig> newValues =
                Builders<BillingConfig>.Update.Set("EnableBilling", billingConfig.EnableBilling);
                
            repo.MongoCollection.FindOneAndUpdate(newFilter, newValues);
            return billingConfig.Id;
        }

        /// <summary>
        /// Sets the status of the Payment gateways.
        /// </summary>
        /// <param name="repo">The repo.</param>
        /// <param name="billingConfig">The billing configuration.</param>
        /// <returns></returns>
        public static int SetGatewaysStatus(this IRepository<BillingConfig> repo, BillingConfig billingConfig)
        {
            FilterDefinition<BillingConfig> newFilter =
                Builders<BillingConfig>.Filter.Where(bc => bc.Id == billingConfig.Id) & repo.VisibilityCriteria;
            // All four gateway flags are written together, so the caller must supply the current
            // value of any flag it does not mean to change.
            UpdateDefinition<BillingConfig> newValues =
                 Builders<BillingConfig>.Update
                                        .Set("EnableAuthorizeDotNetPayment", billingConfig.EnableAuthorizeDotNetPayment)
                                        .Set("EnableFirstDataPayment", billingConfig.EnableFirstDataPayment)
                                        .Set("EnableLinkPointPayment", billingConfig.EnableLinkPointPayment)
                                        .Set("EnablePayPalPayment", billingConfig.EnablePayPalPayment);
            
            repo.MongoCollection.FindOneAndUpdate(newFilter, newValues);
            return billingConfig.Id;
        }

        /// <summary>
        /// Sets the tax gateway status.
        /// </summary>
        /// <param name="repo">The repo.</param>
        /// <param name="billingConfig">The billing configuration.</param>
        /// <returns></returns>
        public static int SetTaxStatus(this IRepository<BillingConfig> repo, BillingConfig billingConfig)
        {
            FilterDefinition<BillingConfig> newFilter =
                Builders<BillingConfig>.Filter.Where(bc => bc.Id == billingConfig.Id) & repo.VisibilityCriteria;
            // Only the tax flag is written; every other field of billingConfig is ignored here.
            UpdateDefinition<BillingConfig> newValues =
                Builders<BillingConfig>.Update.Set("EnableIsraelTax", billingConfig.EnableIsraelTax);               

            repo.MongoCollection.FindOneAndUpdate(newFilter, newValues);
            return billingConfig.Id;
        }
    }
}
