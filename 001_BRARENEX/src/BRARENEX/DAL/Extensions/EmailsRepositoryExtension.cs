using BRARENEX.DAL.Core.Base;
using BRARENEX.DAL.Core.Interfaces;
using BRARENEX.DAL.Entities;
using MongoDB.Bson.Serialization;
using MongoDB.Driver;
using System.Linq;


namespace BRARENEX.DAL.Extensions
{
    /// <summary>
    /// Repository extension class for Emails.
    /// </summary>
    public static class EmailsRepositoryExtension
    {
        /// <summary>
        /// Updates the statuses.
        /// </summary>
        /// <param name="repo">The repo.</param>
        /// <param name="emailId">The email id.</param>
        /// <param name="emailStatus">if set to <c>true</c> [email status].</param>
        /// <param name="retryCount">The retry count.</param>
        /// <param name="emailError">The email error.</param>
        public static void UpdateEmailStatus(this IRepository<Email> repo, int emailId, bool emailStatus, int retryCount,  string emailError)
        {
            // Matches by Id within the visibility criteria.
            FilterDefinition<Email> emailFilter = Builders<Email>.Filter.Where(emails => emails.Id == emailId) & repo.VisibilityCriteria;

            // The retry count and error message are overwritten, not appended, so each call keeps
            // only the latest attempt.
            UpdateDefinition<Email> statusDef =
                Builders<Email>.Update.Set("emailserrorstatus", emailStatus)
                                      .Set("retrycount", retryCount)
                                      .Set("errormsg", emailError);
            // Nothing happens when the email is not found.
            repo.MongoCollection.FindOneAndUpdate(emailFilter, statusDef);
        }

        /// <summary>
        /// Resets the try count.
        /// </summary>
        /// <param name="repo">The repo.</param>
        /// <param name="emailId">The email id.</param>
        /// <param name="retryCount">The retry count.</param>
        public static void ResetTryCount(this IRepository<Email> repo, int emailId, int retryCount)
        {
            // Matches by Id within the visibility criteria.
            FilterDefinition<Email> emailFilter = Builders<Email>.Filter.Where(emails => emails.Id == emailId) & repo.VisibilityCriteria;
            // The caller chooses the new count, which is usually zero for a reset, but any value
            // is written as given.
            UpdateDefinition<Email> statusDef =Builders<Email>.Update.Set("retrycount", retryCount);
            // Only retrycount changes; the error status and message stay as stored.
            repo.MongoCollection.FindOneAndUpdate(emailFilter, statusDef);
        }
    }

}
