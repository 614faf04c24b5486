using System.Collections.Generic;
using System.Linq;
using BRARENEX.DAL.Core;

namespace BRARENEX.DAL
{
    /// <summary>Reads of the organisation records of users.</summary>
    public static class UserDetail
    {
        /// <summary>The user's active organisation records (empty when there is none).</summary>
        public static List<Entities.UserDetail> GetActiveUserDetailsByUserId(UnitOfWork dbContext, int userId)
        {
            return dbContext.Repository<Entities.UserDetail>().Where(d => d.UserId == userId && d.IsActive).ToList();
        }

        /// <summary>
        /// The user with its role (UserRoleId); the name and action are the stored procedure's
        /// filters and select nothing else here.
        /// </summary>
        public static Entities.User GetUserDetailByUserId(UnitOfWork dbContext, int userId, string name, string action)
        {
            return dbContext.Repository<Entities.User>().FirstOrDefault(u => u.Id == userId);
        }
    }
}
