using BRARENEX.DAL.Core.Base;
using BRARENEX.DAL.Core.Interfaces;
using BRARENEX.DAL.Entities;
using BRARENEX.DAL.Enums;
using MongoDB.Bson;
using MongoDB.Bson.Serialization;
using MongoDB.Driver;
using System;
using System.Linq;
using System.Threading.Tasks;


namespace BRARENEX.DAL.Extensions
{
    /// <summary>
    /// Database Repository extension class for managing Databases like database users
    /// </summary>
    public static class DatabaseRepositoryExtension
    {
        /// <summary>
        /// Assign database permittion
        /// </summary>
        /// <param name="repo">The repo.</param>
        public static void AssignPermissions(this IRepository<Database> repo)
        {
        }

        /// <summary>
        /// Always returns null, whatever the arguments.
        /// </summary>
        public static EntityCollection<Database> GetAssignedUsers(this IRepository<Database> repo, int ownerId, int databaseUserId)
        {
            // Callers must expect null here, never an empty collection.
            return null;
        }

        /// <summary>
        /// Updates the name of the instance.
        /// </summary>
        /// <param name="repo">The repo.</param>
        /// <param name="databaseId">The database id.</param>
        /// <param name="instanceName">Name of the instance.</param>
        public static void UpdateInstanceName(this IRepository<Database> repo, int databaseId, string instanceName)
        {
        }


        /// <summary>
        /// Determines whether [is database name available] [the specified repo].
        /// </summary>
        /// <param name="repo">The repo.</param>
        /// <param name="databaseName">Name of the database.</param>
        /// <param name="serverRoleId">The server role id.</param>
        /// <param name="instanceName">Name of the instance.</param>
        /// <returns>
        ///   <c>true</c> if [is database name available] [the specified repo]; otherwise, <c>false</c>.
        /// </returns>
        public static bool IsDatabaseNameAvailable(this IRepository<Database> repo, string databaseName, int serverRoleId, string instanceName)
        {
            // Only the database name is lower-cased; instanceName is compared exactly as given,
            // and a null instanceName matches only documents whose instance name is null.
            Task<long> databases =
                repo.MongoCollection.CountAsync(Builders<Database>.Filter.Where(db => (db.Name == databaseName.ToLower()) && (db.ServerRoleId == serverRoleId) && (db.InstanceName == instanceName)) &
                repo.VisibilityCriteria);

            // The name is free only when no visible database has the same name, server role and
            // instance.
            if (databases.Result > 0)
            {
                return false;
            }

            return true;
        }

    }
}
