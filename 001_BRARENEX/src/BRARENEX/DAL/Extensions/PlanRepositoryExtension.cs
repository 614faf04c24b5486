using BRARENEX.DAL.Core.Base;
using BRARENEX.DAL.Core.Interfaces;
using BRARENEX.DAL.Entities;
using System.Linq;
using MongoDB.Driver;
using MongoDB.Bson;


namespace BRARENEX.DAL.Extensions
{
    /// <summary>
    /// Repository extension for Plan Operations.
    /// </summary>
    public static class PlanRepositoryExtension
    {
        /// <summary>
        /// Determines whether [is plan name available] [the specified repo].
        /// </summary>
        /// <param name="repo">The repo.</param>
        /// <param name="planName">Name of the plan.</param>
        /// <param name="ownerId">The owner id.</param>
        /// <returns>
        ///   <c>true</c> if [is plan name available] [the specified repo]; otherwise, <c>false</c>.
        /// </returns>
        public static bool IsPlanNameAvailable(this IRepository<Plan> repo, string planName, int ownerId)
        {
            // The name is compared without lower-casing, and the visibility criteria are not
            // applied, so hidden plans also make a name unavailable.
            Plan plans = repo.MongoCollection.Find(Builders<Plan>.Filter.Where(P => P.Name == planName) & Builders<Plan>.Filter.Where(Cs => Cs.OwnerId == ownerId)).FirstOrDefault();

            // Any existing plan with this name and owner makes the name unavailable.
            if (plans != null)
            {
                return false;
            }

            return true;
        }
    }

}
