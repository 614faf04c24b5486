/*
 * Persists and reads SkypePolicyProfile2Users rows, which carry ObjId, Object_id and ServiceId
 * keyed by ID. AddOrUpdate inserts through spAddSkypePolicyProfile2Users and returns its scalar as
 * an int. Get and List share spGetSkypePolicyProfile2Users: Get passes only ID, and List adds the
 * other fields and paging. Both readers turn each DBNull column into 0, so a missing value and a
 * stored 0 look the same to callers.
 */
using BRARENEX.DAL.Core.Base;
using BRARENEX.DAL.Core.Interfaces;
using BRARENEX.DAL.Entities;
using System.Data;
using System.Data.SqlClient;
using System.Web.Script.Serialization;

namespace BRARENEX.DAL.Repositories
{
    public class SkypePolicyProfile2UsersRepositry : RepositoryBase, IRepository<SkypePolicyProfile2Users>
    {
        public int AddOrUpdate(SkypePolicyProfile2Users model)
        {
            // CreatedBy is sent here but neither Get nor List reads it back. The scalar is held in
            // res and unboxed at the return, so it must be an int.
            var res = ExecProcScalar("spAddSkypePolicyProfile2Users",
              new SqlParameter("@ID", model.ID),
                new SqlParameter("@ObjId", model.ObjId),
                 new SqlParameter("@Object_id", model.Object_id),
                  new SqlParameter("@ServiceId", model.ServiceId),
                  new SqlParameter("@CreatedBy", model.CreatedBy)
                );
            return (int)res;

        }

        public void Delete(int ownerId, int userId)
        {
        }

        public SkypePolicyProfile2Users Get(int id)
        {
            // Returned unchanged, with every id 0, when nothing comes back.
            var skypePoicyProfile2UserEntity = new SkypePolicyProfile2Users();
            var results = ExecProcDS("spGetSkypePolicyProfile2Users",
                new SqlParameter("@ID", id));

            // The table count is checked before indexing, so a data set without tables also yields
            // the default entity. Only the first row is mapped.
            if (results != null && results.Tables.Count > 0 && results.Tables[0].Rows.Count > 0)
            {
                var update = results.Tables[0].Rows[0];
                skypePoicyProfile2UserEntity.ID = update["ID"] != System.DBNull.Value ? ((int)update["ID"]) : 0;
                skypePoicyProfile2UserEntity.ObjId = update["ObjId"] != System.DBNull.Value ?
                    ((int)update["ObjId"]) : 0;
                skypePoicyProfile2UserEntity.Object_id = update["Object_id"] != System.DBNull.Value ? ((int)update["Object_id"]) : 0;
                skypePoicyProfile2UserEntity.ServiceId = update["ServiceId"] != System.DBNull.Value ?
                    ((int)update["ServiceId"]) : 0;
            }
            return skypePoicyProfile2UserEntity;
        }

        public EntityCollection<SkypePolicyProfile2Users> List(SkypePolicyProfile2Users creteria)
        {
            var skypePoicyProfile2UserEntityResult = new
                EntityCollection<SkypePolicyProfile2Users>();
            var results = ExecProcDS("spGetSkypePolicyProfile2Users",
                new SqlParameter("@ID", creteria.ID),
                 new SqlParameter("@ObjId", creteria.ObjId),
                 new SqlParameter("@Object_id", creteria.Object_id),
                 new SqlParameter("@ServiceId", creteria.ServiceId),
                  new SqlParameter("@PageNumber", creteria.PageNumber),
                new SqlParameter("@PageSize", creteria.PageSize)
                );
            // SearchDescription and TotalPages both come from the first row: null and 0
            // respectively when there are no rows or the column is DBNull. When rows exist, both
            // columns must be present in the result, or the name indexer throws ArgumentException.
            skypePoicyProfile2UserEntityResult.SearchDescription = results != null && results.Tables.Count > 0 && results.Tables[0].Rows.Count > 0 && results.Tables[0].Rows[0]["SearchDescription"] != System.DBNull.Value ?
             ((string)results.Tables[0].Rows[0]["SearchDescription"]) : null;
            skypePoicyProfile2UserEntityResult.TotalPages = results != null && results.Tables.Count > 0 && results.Tables[0].Rows.Count > 0 && results.Tables[0].Rows[0]["TotalRecords"] != System.DBNull.Value ?
             ((int)results.Tables[0].Rows[0]["TotalRecords"]) : 0;
            if (results != null && results.Tables.Count > 0 && results.Tables[0].Rows.Count > 0)
            {
                // Each row becomes one entity in row order, using the same DBNull-to-0 rule as
                // Get.
                foreach (DataRow update in results.Tables[0].Rows)
                {
                    skypePoicyProfile2UserEntityResult.Add(new SkypePolicyProfile2Users()
                    {
                        ID = update["ID"] != System.DBNull.Value ?
                    ((int)update["ID"]) : 0,
                        ObjId = update["ObjId"] != System.DBNull.Value ?
                    ((int)update["ObjId"]) : 0,
                        Object_id = update["Object_id"] != System.DBNull.Value ?
                    ((int)update["Object_id"]) : 0,
                        ServiceId = update["ServiceId"] != System.DBNull.Value ?
                    ((int)update["ServiceId"]) : 0
                    });
                }
            }
            return skypePoicyProfile2UserEntityResult;
        }
    }
}
