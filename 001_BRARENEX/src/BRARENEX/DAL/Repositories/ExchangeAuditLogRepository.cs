/*
 * Provides the IRepository contract for AuditLog on RepositoryBase, where adding returns 0, Get
 * returns null and Delete has no effect.
 */
using BRARENEX.DAL.Entities;
using BRARENEX.DAL.Core.Base;
using BRARENEX.DAL.Core.Interfaces;
using BRARENEX.Common;
namespace BRARENEX.DAL.Repositories
{
    public class ExchangeAuditLogRepository : RepositoryBase, IRepository<AuditLog>
    {
        public int AddOrUpdate(AuditLog audit)
        {
            return 0;
        }

        public void Delete(int id, int deletedBy)
        {
        }

        public AuditLog Get(int id)
        {
            return null;
        }

        /// <summary>
        /// Callers get null, not an empty collection, for any criteria.
        /// </summary>
        public EntityCollection<AuditLog> List(AuditLog criteria)
        {
            return null;
        }
    }
}
