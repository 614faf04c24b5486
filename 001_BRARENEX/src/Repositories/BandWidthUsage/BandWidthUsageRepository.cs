/*
 * Implements the generic repository contract for BandWidthUsage, but only deletion reaches the
 * database. Get returns null, AddOrUpdate returns 0 and List returns an empty collection, none of
 * them running a query.
 */
using System.Collections.Generic;
using System.Linq;
using BRARENEX.DAL;
using BRARENEX.DAL.Entities;
using System.Data.SqlClient;
using System.Data;
using BRARENEX.DAL.Core.Base;
using BRARENEX.DAL.Core.Interfaces;
using BRARENEX.Common;

namespace Repositories.BandWidthUsage
{
    class BandWidthUsageRepository : RepositoryBase, IRepository<BRARENEX.DAL.Entities.BandWidthUsage>
    {

        public BRARENEX.DAL.Entities.BandWidthUsage Get(int id)
        {
                return null;
        }
        
        public int AddOrUpdate(BRARENEX.DAL.Entities.BandWidthUsage entity)
        {
            return 0;
        }
        
        public void Delete(int entityId, int entityTypeId)
        {
            #region Remove record from database

            // execute stored procedure
             ExecuteSP("BandWidth_DEL", CommandType.StoredProcedure, new SQLParamCollection {
                            {"@Entity", entityId},
                            {"@UserName", LoginUserEmail}});
           

            #endregion
        }
        /// <summary>
        /// Callers get an empty collection rather than null, so they can enumerate the result
        /// without a null check.
        /// </summary>
        public EntityCollection<BRARENEX.DAL.Entities.BandWidthUsage> List(BRARENEX.DAL.Entities.BandWidthUsage entity)
        {
                return new EntityCollection<BRARENEX.DAL.Entities.BandWidthUsage>();
        }
    }
}
