using BRARENEX.DAL.Core.Base;
using BRARENEX.DAL.Core.Interfaces;
using BRARENEX.DAL.Entities;
using MongoDB.Bson;
using MongoDB.Driver;
using System;
using System.Linq;


namespace BRARENEX.DAL.Extensions
{
    /// <summary>
    /// Repoitory extension for mail domain
    /// </summary>
    public static class MailDomainRepositoryExtension
    {
        /// <summary>
        /// Check whether mail name is available
        /// </summary>
        /// <param name="repo"></param>
        /// <param name="mailDomainName"></param>
        /// <returns></returns>
        public static bool IsMailDomainNameAvailable(this IRepository<MailDomain> repo, string mailDomainName)
        {
            // The domain name is lower-cased, so stored names must be lower case for a match.
            FilterDefinition<MailDomain> filter = Builders<MailDomain>.Filter.Where(md => md.Name == mailDomainName.ToLower())
                                                  & repo.VisibilityCriteria;
            // Counts across every owner within the visibility criteria, so a domain name is unique
            // across users, not just per user.
            long mailDomainCount = repo.MongoCollection.Count(filter);
            return mailDomainCount < 1;
        }

        /// <summary>
        /// Transfers the domain ownership.
        /// </summary>
        /// <param name="repo">The repo.</param>
        /// <param name="mailDomainId">The mail domain identifier.</param>
        /// <param name="ownerId">The owner identifier.</param>
        public static void TransferMailDomain(this IRepository<MailDomain> repo, int mailDomainId, int ownerId)
        {
            // Matches by Id within the visibility criteria.
            FilterDefinition<MailDomain> filter = Builders<MailDomain>.Filter.Where(md => md.Id == mailDomainId)
                                                  & repo.VisibilityCriteria;
            // Changes only the owner; all other fields of the domain stay as they are. Nothing
            // happens when no document matches.
            UpdateDefinition<MailDomain> updateDef = Builders<MailDomain>.Update.Set("ownerid", ownerId);
            repo.MongoCollection.FindOneAndUpdate(filter, updateDef);
        }
    }
}
