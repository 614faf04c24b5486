using BRARENEX.DAL.Core.Base;
using BRARENEX.DAL.Core.Interfaces;
using BRARENEX.DAL.Entities;
using System.Linq;
using MongoDB.Driver;
using MongoDB.Bson;


namespace BRARENEX.DAL.Extensions
{
    /// <summary>
    /// Repository extension class for EmailDeliverySettings
    /// </summary>
    public static class EmailDeliverySettingsRepositoryExtension
    {
        /// <summary>
        /// Retrieves the mail delivery settings of a user's parent first and child next
        /// </summary>
        /// <param name="repo"></param>
        /// <param name="userId"></param>
        /// <returns></returns>
        public static EmailDeliverySettings GetAncestorsMailDeliverySettings(this IRepository<EmailDeliverySettings> repo, int userId)
        {
            // Returns null when no customer setting is found or when CreatedBy is null,
            // since the settings are looked up through the setting's creator.
            var customerSetting = repo.MongoContext.GetCollection<CustomerSetting>("customersettings")
                                        .Find(repo.VisibilityCriteria & Builders<CustomerSetting>.Filter.Where(c => c.UserId == userId))
                                                .FirstOrDefault();
            if (customerSetting?.CreatedBy == null)
            {
                return null;
            }
            // Settings the creator defined for this particular child user take precedence.
            EmailDeliverySettings mailDeliverySettings = repo.GetCollection<EmailDeliverySettings>()
                                        .Find(Builders<EmailDeliverySettings>.Filter.Where(m => m.OwnerId == customerSetting.CreatedBy.Value &&
                                                                                                 m.ChildId == userId))
                                        .FirstOrDefault();
            // Falls back to the creator's default entry, stored with ChildId 0.
            if (mailDeliverySettings == null)
            {
                // Neither settings query applies the visibility criteria; only the customer
                // setting lookup does.
                mailDeliverySettings = repo.GetCollection<EmailDeliverySettings>().Find(Builders<EmailDeliverySettings>.Filter.Where(m => m.OwnerId == customerSetting.CreatedBy.Value &&
                                                                                                                           m.ChildId == 0)).FirstOrDefault();
            }
            // Returns null when the creator has neither a per-child nor a default entry.
            return mailDeliverySettings;
        }
    }
}
