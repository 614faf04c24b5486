/*
 * Persists recurring duration definitions through stored procedures and maps result rows back into
 * RecurringDurations entities. AddOrUpdate sends all fields plus the isUpdate flag to
 * spAddRecurringDurations. Get and List both read from spgetRecurringDurations: Get passes only
 * the id, and List adds name, active flag and paging. The two readers convert columns differently,
 * since Get unboxes with explicit DBNull defaults while List mostly uses Convert, so they accept
 * different column types and react differently to nulls.
 */
using BRARENEX.DAL.Core.Base;
using BRARENEX.DAL.Core.Interfaces;
using BRARENEX.DAL.Entities;
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web.Script.Serialization;

namespace BRARENEX.DAL.Repositories
{
    public class RecurringDurationsRepository : RepositoryBase, IRepository<RecurringDurations>
    {
        public         int AddOrUpdate(RecurringDurations RecurringDurations)
        {
            return (int)ExecProcScalar("spAddRecurringDurations",
                new SqlParameter("@Id", RecurringDurations.Id),
                  new SqlParameter("@Name", RecurringDurations.Name),
                  new SqlParameter("@Duration", RecurringDurations.Duration),
                  new SqlParameter("@FreQuency", RecurringDurations.Frequency),
                  new SqlParameter("@Dis", RecurringDurations.Description),
                  new SqlParameter("@DisplayOrder", RecurringDurations.DisplayOrder),
                  new SqlParameter("@IsActive", RecurringDurations.IsActive),
                  new SqlParameter("@isUpdate", RecurringDurations.isUpdate),
                  new SqlParameter("@CreatedBy", RecurringDurations.CreatedBy)
                  );
        }

        public void Delete(int recurringDurationId, int deletedBy)
        {
        }

        public RecurringDurations Get(int recurringDurationId)
        {
            // This default entity is what comes back when no data set, table or row is returned.
            var RecurringDurationsEntity = new RecurringDurations();
            var ds = ExecProcDS("spgetRecurringDurations",new
                SqlParameter("@Id",recurringDurationId)
                );
            if (ds != null && ds.Tables.Count > 0)
            {
                var dt = ds.Tables[0];
                if (dt != null && dt.Rows.Count > 0)
                { 
                    // Each row overwrites the entity, so only the last row survives.
                    foreach (DataRow dr in dt.Rows)
                            {

                            // The unboxing casts need exact types: Duration must arrive as
                            // decimal, and Frequency and DisplayOrder as int, or the cast throws.
                            // DBNull in any column except Id falls back to an empty string, 0 or
                            // false, while Id has no DBNull guard and throws on it.
                            RecurringDurationsEntity = new RecurringDurations
                        {
                            Id = (int)dr["Id"],
                            Name = dr["Name"] != System.DBNull.Value ?
                                (string)dr["Name"] : "",
                            Description = dr["Dis"] != System.DBNull.Value ?
                                (string)dr["Dis"] : "",
                            Duration = dr["Duration"] != System.DBNull.Value ?
                                (decimal)dr["Duration"] :0 ,


                            Frequency = dr["Frequency"] != System.DBNull.Value ?
                                (int)dr["Frequency"] : 0,

                            IsActive = dr["IsActive"] != System.DBNull.Value ? (bool)dr["IsActive"]
                            : false,
                            
                            DisplayOrder=
                            dr["DisplayOrder"] != System.DBNull.Value ? (int)dr["DisplayOrder"]
                            : 0,



                        };
                    }
                }
            }
            return RecurringDurationsEntity;
        }

        public EntityCollection<RecurringDurations> List(RecurringDurations creteria)
        {
            var RecurringDurationsListResult = new EntityCollection<RecurringDurations>();
            var results = ExecProcDS("spgetRecurringDurations", new
            SqlParameter("@Id", creteria.Id),
            new SqlParameter("@Name", creteria.Name),
            new SqlParameter("@IsActive", creteria.IsActive),
            new SqlParameter("@PageNumber", creteria.PageNumber),
            new SqlParameter("@PageSize", creteria.PageSize));



            // Only the first row's TotalRecords is read; no rows or a DBNull value gives 0.
            RecurringDurationsListResult.TotalPages= results != null && results.Tables[0].Rows.Count > 0 && results.Tables[0].Rows[0]["TotalRecords"] != System.DBNull.Value ?
             ((int)results.Tables[0].Rows[0]["TotalRecords"]) : 0;
            if (results != null && results.Tables[0].Rows.Count > 0)
            { 
                // Indexed walk over the first table, adding a new object per row in row order.
                for (int i = 0; i < results.Tables[0].Rows.Count; i++)
                    {

                        RecurringDurations obj=new RecurringDurations();

                        // Id and Name are guarded against DBNull and default to 0 and an empty
                        // string.
                        obj.Id = results.Tables[0].Rows[i]["Id"] != System.DBNull.Value ?
                 System.Convert.ToInt32(results.Tables[0].Rows[i]["Id"]) : 0;

                        obj.Name = results.Tables[0].Rows[i]["Name"] != System.DBNull.Value ?
                 System.Convert.ToString(results.Tables[0].Rows[i]["Name"]) : "";
                        // From here on Convert runs without a DBNull check. Convert.ToBoolean,
                        // ToDecimal and ToInt32 throw InvalidCastException on DBNull, while
                        // Convert.ToString for Description returns an empty string. Unlike Get,
                        // Convert accepts any convertible type, so an int Duration value of 5
                        // becomes 5m instead of failing.
                        obj.IsActive = System.Convert.ToBoolean(results.Tables[0].Rows[i]["IsActive"]);
                        obj.Duration =  Convert.ToDecimal( results.Tables[0].Rows[i]["Duration"]);
                        obj.Frequency = Convert.ToInt32(results.Tables[0].Rows[i]["Frequency"]);
                        obj.Description = System.Convert.ToString(results.Tables[0].Rows[i]["Dis"]);
                        obj.DisplayOrder = System.Convert.ToInt32(results.Tables[0].Rows[i]["DisplayOrder"]);
                        RecurringDurationsListResult.Add(obj);
                    }
                }
            return RecurringDurationsListResult;
        }
    }
}
