using BRARENEX.DAL.Core.Base;
using BRARENEX.DAL.Core.Interfaces;
using BRARENEX.DAL.Entities;
using System.Linq;
using MongoDB.Driver;
using MongoDB.Bson;


namespace BRARENEX.DAL.Extensions
{
    /// <summary>
    /// Repository extension class for exgMailBox like Mailbox details and updating mailboxusage
    /// </summary>
    public static class ExgMailboxRepositoryExtension
    {
        /// <summary>
        /// to get mailbox details for Mailbox
        /// </summary>
        /// <param name="repo"></param>
        /// <param name="userName"></param>
        /// <returns></returns>
        public static ExgMailbox GetMailboxDetailsByUserName(this IRepository<ExgMailbox> repo, string userName)
        {
            // Compares the name exactly as given, with no lower-casing, unlike the availability
            // checks.
            FilterDefinition<ExgMailbox> filter = (Builders<ExgMailbox>.Filter.Where(em => em.Name == userName) & repo.VisibilityCriteria);
            // Returns null when no visible mailbox has that name.
            return repo.MongoCollection.Find(filter).FirstOrDefault();
        }

        /// <summary>
        /// update Mailbox usages
        /// </summary>
        /// <param name="repo"></param>
        /// <param name="mailboxId"></param>
        /// <param name="mailboxUsage"></param>
        public static void UpdateMailboxUsage(this IRepository<ExgMailbox> repo, int mailboxId, double mailboxUsage)
        {
            // Matches by Id within the visibility criteria.
            FilterDefinition<ExgMailbox> filter = (Builders<ExgMailbox>.Filter.Where(em => em.Id == mailboxId) & repo.VisibilityCriteria);
            // The usage value replaces the stored one rather than being added to it.
            UpdateDefinition<ExgMailbox> updateDef =  Builders<ExgMailbox>.Update.Set("mailboxsizeinmbs", mailboxUsage);
            // No document is created when the Id is not found.
            repo.MongoCollection.FindOneAndUpdate(filter, updateDef);
        }
     
    }    
}
