/*
 * Reads and writes ProvisioningItemConfig records through stored procedures and maps rows of the
 * first result table back into entities. AddOrUpdate sends every field to one procedure and
 * returns that procedure's scalar as an int. Get and List both call spGetProvisioningItemConfig:
 * Get passes only the id, and List adds the filter fields and paging. The class keeps no state of
 * its own, and all database access goes through the inherited ExecProcScalar and ExecProcDS
 * helpers.
 */
using BRARENEX.DAL.Core.Base;
using BRARENEX.DAL.Core.Interfaces;
using BRARENEX.DAL.Entities;
using System.Data;
using System.Data.SqlClient;
using System.Web.Script.Serialization;

namespace BRARENEX.DAL.Repositories
{
    public class ProvisioningItemConfigReposirtory : RepositoryBase, IRepository<ProvisioningItemConfig>
    {
        /// <summary>
        /// ProvisioningItemConfigId is sent along with the other fields to the same add-or-update
        /// procedure. The unboxing cast needs the procedure's scalar to be a boxed int, otherwise
        /// it throws InvalidCastException.
        /// </summary>
        public int AddOrUpdate(ProvisioningItemConfig obj)
        {
            return (int)ExecProcScalar("spAddorUpdateProvisioningItemConfig", new SqlParameter("@ProvisioningItemConfigId", obj.ProvisioningItemConfigId),
                new SqlParameter("@ChannelId", obj.ChannelId),
                  new SqlParameter("@ProvisioningModelItemId", obj.ProvisioningModelItemId),
                  new SqlParameter("@ServiceAccountId", obj.ServiceAccountId),
                  new SqlParameter("@ScriptDefinition", obj.ScriptDefinition),
               
                  new SqlParameter("@IsActive", obj.IsActive),
                  new SqlParameter("@CreatedBy", obj.CreatedBy));
        }

        public void Delete(int id, int deletedBy)
        {
        }

        public                    ProvisioningItemConfig Get(int id)
        {
            // Starts as a default entity, so a missing data set, table or row yields an empty
            // object rather than null. Callers cannot detect "not found" with a null check.
            var ProvisioningItemConfigEntity = new  ProvisioningItemConfig();

            var ds = ExecProcDS("spGetProvisioningItemConfig", new SqlParameter("@ProvisioningItemConfigId", id));

            if (ds != null && ds.Tables.Count > 0)
            {
                var dt = ds.Tables[0];
                if (dt != null && dt.Rows.Count > 0)
                {
                    // Each row replaces the entity, so when several rows come back only the last
                    // one is returned.
                    foreach (DataRow dr in dt.Rows)
                    {
                        // The direct casts throw on DBNull for the id, ChannelId,
                        // ProvisioningModelItemId, ServiceAccountId and IsActive. ScriptDefinition
                        // goes through ToString, which turns DBNull into an empty string.
                        ProvisioningItemConfigEntity = new ProvisioningItemConfig
                        {
                            ProvisioningItemConfigId = (int)dr["ProvisioningItemConfigId"],

                            ChannelId = (int)dr["ChannelId"],

                            ProvisioningModelItemId = (string)dr["ProvisioningModelItemId"],

                            ServiceAccountId = (int)dr["ServiceAccountId"],

                            ScriptDefinition = (dr["ScriptDefinition"].ToString()),



                            IsActive = (bool)dr["IsActive"],

                        };
                    }
                }
            }

            return ProvisioningItemConfigEntity;
        }

        public EntityCollection<ProvisioningItemConfig> List
            (ProvisioningItemConfig creteria)
        {
            var ProvisionListResult = new EntityCollection<ProvisioningItemConfig>();
            var results = ExecProcDS("spGetProvisioningItemConfig", new
                SqlParameter("@ProvisioningItemConfigId", creteria.ProvisioningItemConfigId),
            new SqlParameter("@ChannelId", creteria.ChannelId),
                    new SqlParameter("@ProvisioningModelItemId", creteria.ProvisioningModelItemId),
          
            new SqlParameter("@ServiceAccountId", creteria.ServiceAccountId),
            new SqlParameter("@IsActive", creteria.IsActive),
            new SqlParameter("@PageNumber", creteria.PageNumber),
            new SqlParameter("@PageSize", creteria.PageSize));





            // TotalPages is taken from the TotalRecords column of the first row only. An empty
            // result or a DBNull there gives 0.
            ProvisionListResult.TotalPages= results != null && results.Tables[0].Rows.Count > 0 && results.Tables[0].Rows[0]["TotalRecords"] != System.DBNull.Value ?
             ((int)results.Tables[0].Rows[0]["TotalRecords"]) : 0;
            if (results != null && results.Tables[0].Rows.Count > 0)
            {
                foreach (DataRow dr in results.Tables[0].Rows)
                {
                    // Field<int> and Field<bool> throw on DBNull, while Field<string> returns
                    // null. So here ProvisioningModelItemId and ScriptDefinition can come back
                    // null, whereas Get returns an empty ScriptDefinition for the same stored
                    // value.
                    ProvisionListResult.Add(new ProvisioningItemConfig()
                    {
                        ProvisioningItemConfigId= dr.Field<int>("ProvisioningItemConfigId"),
                        ChannelId = dr.Field<int>("ChannelId"),
                        ProvisioningModelItemId = dr.Field<string>("ProvisioningModelItemId"),
                        ServiceAccountId = dr.Field<int>("ServiceAccountId"),
                        ScriptDefinition = dr.Field<string>("ScriptDefinition"),
                        
                    IsActive = dr.Field<bool>("IsActive"),
                    });
                }
            }
            return ProvisionListResult;
        }


    }
}
