using BRARENEX.DAL.Core.Interfaces;
using BRARENEX.DAL.Entities;
using System.Linq;
using MongoDB.Driver;
using MongoDB.Bson;


namespace BRARENEX.DAL.Extensions
{
    /// <summary>
    /// Repository extension for Mail box
    /// </summary>
    public static class MailBoxRepositoryExtension
    {
        /// <summary>
        /// Check whether mailbox name is available
        /// </summary>
        /// <param name="repo"></param>
        /// <param name="mailDomainId"></param>
        /// <param name="mailBoxName"></param>
        /// <returns></returns>
        public static bool IsMailBoxNameAvailable(this IRepository<MailBox> repo, int mailDomainId, string mailBoxName)
        {
            // The mailbox name is lower-cased before comparing; the domain Id is compared exactly
            // as given.
            FilterDefinition<MailBox> filter = 
                                            (Builders<MailBox>.Filter.Where(mb => mb.MailDomainId  == mailDomainId)
                                            & Builders<MailBox>.Filter.Where(mb => mb.Name == mailBoxName.ToLower()))
                                            & repo.VisibilityCriteria;
            // Count is the synchronous driver call here, unlike the CountAsync(...).Result pattern
            // used elsewhere.
            long MailBoxCount =  repo.MongoCollection.Count(filter);
            // Available only when no visible mailbox in that domain has the name.
            return MailBoxCount < 1;
        }
    }
}
