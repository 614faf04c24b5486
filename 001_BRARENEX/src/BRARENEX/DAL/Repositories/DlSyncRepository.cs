/*
 * Satisfies IRepository<DlSync> without reaching any database: AddOrUpdate returns 0, Get and List
 * return null, and Delete does nothing, so no data is stored or loaded through this class.
 */
#region Namespace
using System.Collections.Generic;

using System.Data.SqlClient;

using BRARENEX.DAL.Core.Base;
using BRARENEX.DAL.Core.Interfaces;
using BRARENEX.DAL.Entities;
#endregion
namespace BRARENEX.DAL.Repositories
{
    public class DlSyncRepository : RepositoryBase, IRepository<DlSync>
    {
        #region EntityManager

        public int AddOrUpdate(DlSync messageUser)
        {
            return 0;
        }

        public void Delete(int id , int deletedBy)
        {
        }

        public DlSync Get(int id)
        {
            return null;
        }

        public EntityCollection<DlSync> List(DlSync criteria)
        {
            return null;
        }

        #endregion

    }
}
