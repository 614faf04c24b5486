/*
 * Reads and writes SHExistence records through stored procedures, storing the SHExistence column
 * in the SHExistence1 property. Both readers call spGetSHExistence with no parameters, so Get
 * ignores its argument and List ignores its criteria; neither one filters or pages.
 */
using BRARENEX.DAL.Core.Base;
using BRARENEX.DAL.Core.Interfaces;
using BRARENEX.DAL.Entities;
using System.Data;
using System.Data.SqlClient;
using System.Web.Script.Serialization;

namespace BRARENEX.DAL.Repositories
{
    public class SHExistenceRepository : RepositoryBase, IRepository<SHExistence>
    {
        /// <summary>
        /// Sends ID, the SHExistence1 value and SHProvType. The procedure's scalar result must be a
        /// boxed int for the cast.
        /// </summary>
        public int AddOrUpdate(SHExistence sharedHostingEntities)
        {
            return (int)ExecProcScalar("spAddOrUpdateSHExistence", new SqlParameter("@ID", sharedHostingEntities.ID),
                    new SqlParameter("@SHExistence", sharedHostingEntities.SHExistence1),
                    new SqlParameter("@SHProvType", sharedHostingEntities.SHProvType)
                );
        }

        public void Delete(int id, int deletedBy)
        {
        }

        /// <summary>
        /// userId is never passed to the procedure. The entity is built from whatever rows come
        /// back, and with several rows the last one is kept; with no rows a default entity is
        /// returned.
        /// </summary>
        public SHExistence Get(int userId)
        {
            var ds = ExecProcDS("spGetSHExistence");
            var sharedHostings = new SHExistence();
            if (ds != null && ds.Tables.Count > 0)
            {
                var dt = ds.Tables[0];
                if (dt != null && dt.Rows.Count > 0)
                {
                    foreach (DataRow dr in dt.Rows)
                    {
                        sharedHostings = new SHExistence()
                        {
                            ID = dr["ID"] != System.DBNull.Value ? (int)dr["ID"] : 0,
                            SHExistence1 = dr["SHExistence"] != System.DBNull.Value ? (int)dr["SHExistence"] : 0,
                            SHProvType = dr["SHProvType"] != System.DBNull.Value ? (string)dr["SHProvType"] : "",
                        };
                    }
                }
            }
            return sharedHostings;
        }

        public EntityCollection<SHExistence> List(SHExistence creteria)
        {
            var ds = ExecProcDS("spGetSHExistence");
            var sharedHostingEntitiesResult = new
                EntityCollection<SHExistence>();
            // Every row is added, with DBNull mapped to 0 or an empty string. TotalPages and
            // SearchDescription are not set, since no paging takes place here.
            if (ds != null && ds.Tables[0] != null && ds.Tables[0].Rows.Count > 0)
            {
                foreach (DataRow dr in ds.Tables[0].Rows)
                {
                    sharedHostingEntitiesResult.Add(new SHExistence
                    {
                        ID = dr["ID"] != System.DBNull.Value ? (int)dr["ID"] : 0,
                        SHExistence1 = dr["SHExistence"] != System.DBNull.Value ? (int)dr["SHExistence"] : 0,
                        SHProvType = dr["SHProvType"] != System.DBNull.Value ? (string)dr["SHProvType"] : "",
                    });
                }
            }
            return sharedHostingEntitiesResult;
        }
    }
}
