/*
 * Extension methods on the UserBillingConfig repository update fields of a user's billing
 * configuration, found by UserId plus the repository's VisibilityCriteria. Each method sets named
 * fields from the passed object in one FindOneAndUpdate. It returns the caller's Id, not a value
 * read from the database.
 */
using MongoDB.Bson.Serialization;
using MongoDB.Driver;
using System.Linq;
using BRARENEX.DAL.Core.Base;
using BRARENEX.DAL.Core.Interfaces;
using BRARENEX.DAL.Entities;

namespace BRARENEX.DAL.Extensions
{
    /// <summary>
    /// Repository extension for user billing config operations.
    /// </summary>
    public static class UserBillingConfigRepositoryExtension
    {
        /// <summary>
        /// Writes only MaxCreditLimit. FindOneAndUpdate changes one document, so if several visible
        /// records share the UserId only the first match changes, and none changes when nothing
        /// matches.
        /// </summary>
        public static int UpdateUserCreditLimit(this IRepository<UserBillingConfig> repo, UserBillingConfig billingConfig)
        {
            FilterDefinition<UserBillingConfig> newFilter =
                Builders<UserBillingConfig>.Filter.Where(bc => bc.UserId == billingConfig.UserId) & repo.VisibilityCriteria;
            UpdateDefinition<UserBillingConfig> newValues =
                Builders<UserBillingConfig>.Update.Set("MaxCreditLimit", billingConfig.MaxCreditLimit);

            repo.MongoCollection.FindOneAndUpdate(newFilter, newValues);
            return billingConfig.Id;
        }

        /// <summary>
        /// Resets the user billing configuration.
        /// </summary>
        /// <param name="repo">The repo.</param>
        /// <param name="billingConfig">The billing configuration.</param>
        /// <returns></returns>
        public static int ResetUserBillingConfig(this IRepository<UserBillingConfig> repo, UserBillingConfig billingConfig)
        {
            FilterDefinition<UserBillingConfig> newFilter =
                Builders<UserBillingConfig>.Filter.Where(bc => bc.UserId == billingConfig.UserId) & repo.VisibilityCriteria;
            // The five values are copied from billingConfig, so a reset yields whatever values the
            // caller placed in it, and fields not listed keep their stored values. The string
            // names must match the stored element names.
            UpdateDefinition<UserBillingConfig> newValues =
                 Builders<UserBillingConfig>.Update
                                        .Set("EnableAnnualNoCommitment", billingConfig.EnableAnnualNoCommitment)
                                        .Set("NotifyUserOnBillingOnDate", billingConfig.NotifyUserOnBillingOnDate)
                                        .Set("NotifyUserWhenBalanceExceed", billingConfig.NotifyUserWhenBalanceExceed)
                                        .Set("NotifyUserWhenBalanceUsed", billingConfig.NotifyUserWhenBalanceUsed)
                                        .Set("NotifyUserWhenBalanceUsedPercent", billingConfig.NotifyUserWhenBalanceUsedPercent);

            repo.MongoCollection.FindOneAndUpdate(newFilter, newValues);
            return billingConfig.Id;
        }
    }
}
