/*
 * Reads a directory user by SyncKey and, in a second query on the same UnitOfWork, fills its
 * AzureConnector from AzureConnectorId.
 */
using System.Linq;
using BRARENEX.DAL.Core;

namespace BRARENEX.DAL
{
    public static class AzureDirectoryUser
    {
        /// <summary>The directory user with that SyncKey with its connector loaded, or null.</summary>
        public static Entities.AzureDirectoryUser GetAzureDirectoryUserBySyncKey(UnitOfWork dbContext, string syncKey)
        {
            var user = dbContext.Repository<Entities.AzureDirectoryUser>().FirstOrDefault(u => u.SyncKey == syncKey);
            // Without a match no connector query runs; a missing connector row leaves
            // AzureConnector null.
            if (user != null)
                user.AzureConnector = dbContext.Repository<Entities.AzureConnector>().FirstOrDefault(c => c.Id == user.AzureConnectorId);
            return user;
        }
    }
}
