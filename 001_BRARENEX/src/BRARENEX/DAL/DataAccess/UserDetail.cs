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
    }
}
