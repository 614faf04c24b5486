using System.Linq;
using BRARENEX.DAL.Core;

namespace BRARENEX.DAL
{
    /// <summary>Reads of users through a context created by UnitOfWorkScope.CreateContext().</summary>
    public static class User
    {
        /// <summary>The user with that id, or null.</summary>
        public static Entities.User GetUserById(UnitOfWork dbContext, int id)
        {
            return dbContext.Repository<Entities.User>().FirstOrDefault(u => u.Id == id);
        }
    }
}
