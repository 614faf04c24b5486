/*
 * Reads and writes plan visibility records through stored procedures on the _dbContext from
 * RepositoryBase. AddOrUpdate sends the plan link, active flag, comments and audit ids, then
 * stores the returned id on the passed object. Get and List give ExecuteReader a callback that
 * converts rows with PlanVisibilityMapper, and Delete passes the id and the deleting user.
 */
using System.Data;
using System.Data.SqlClient;
using BRARENEX.Common.Helpers;
using BRARENEX.DAL.Core.Base;
using BRARENEX.DAL.Core.Interfaces;
using BRARENEX.DAL.Entities;
using BRARENEX.DAL.Entities.Mapper;
using BRARENEX.DAL.SQLHelpers;

namespace BRARENEX.DAL.Repositories
{
    public class PlanVisibilityRepository : RepositoryBase, IRepository<PlanVisibility>
    {
        public int AddOrUpdate(PlanVisibility plan)
        {
            // The current PlanVisibilityId is sent with the other fields, and the procedure's
            // scalar result becomes the record's id.
            var id = _dbContext.ExecuteScalar("usp_PlanVisibility_AddOrUpdate",
                CommandType.StoredProcedure,
                new SqlParameter(DbParameterNames.PlanVisibilityId, plan.PlanVisibilityId),
                new SqlParameter(DbParameterNames.PlanId,plan.PlanId),
                new SqlParameter(DbParameterNames.IsActive, plan.IsActive),
                new SqlParameter(DbParameterNames.Comments, plan.Comments),
                new SqlParameter(DbParameterNames.CreatedBy, plan.CreatedBy),
                new SqlParameter(DbParameterNames.UpdatedBy, plan.UpdatedBy),
                new SqlParameter(DbParameterNames.RetValue, SqlDbType.Int, 4) { Direction = ParameterDirection.Output });

            // A null result sets 0, and any other result is unboxed as an int. For example, a
            // returned 3 makes PlanVisibilityId 3 and the method returns 3.
            plan.PlanVisibilityId = id == null ? 0 : (int)id;
            return plan.PlanVisibilityId;
        }

        public void Delete(int id, int deletedBy)
        {
            // The procedure receives the id and the deleting user's id, and its result is
            // discarded.
            _dbContext.ExecuteNonQuery("usp_PlanVisibility_Delete", CommandType.StoredProcedure,
                new SqlParameter(DbParameterNames.PlanVisibilityId, id),
                new SqlParameter(DbParameterNames.DeletedBy, deletedBy));
        }

        public PlanVisibility Get(int id)
        {
            PlanVisibility planVisibility = null;
            // The local is filled inside the callback while the reader is open, so it remains null
            // when no row comes back.
            _dbContext.ExecuteReader("[usp_PlanVisibility_Get]", CommandType.StoredProcedure,
                r =>
                {
                    // Only the first row is mapped.
                    if (r.Read())
                    {
                        planVisibility = PlanVisibilityMapper.Map(r);
                    }
                }, new SqlParameter(DbParameterNames.PlanVisibilityId, id));

            return planVisibility;
        }

        public EntityCollection<PlanVisibility> List(PlanVisibility creteria)
        {
            var planMessageVisibilityCollection = new EntityCollection<PlanVisibility>();
              // Paging, sorting, IsActive and IsPaging come from the criteria object, and each
              // returned row is mapped and appended in reader order. An empty result leaves the
              // collection empty.
              _dbContext.ExecuteReader("usp_PlanMessageVisibility_List", CommandType.StoredProcedure,
                r =>
                {
                    while (r.Read())
                    {
                        planMessageVisibilityCollection.AddEntity(PlanVisibilityMapper.Map(r));
                    }
                },
                new SqlParameter(DbParameterNames.PageNo, creteria.PageNo),
                new SqlParameter(DbParameterNames.PageSize, creteria.PageSize),
                new SqlParameter(DbParameterNames.SortColumn, creteria.SortColumn),
                new SqlParameter(DbParameterNames.SortOrder, creteria.SortOrder),
                new SqlParameter(DbParameterNames.IsActive, creteria.IsActive),
                new SqlParameter(DbParameterNames.IsPaging, creteria.IsPaging));
            return planMessageVisibilityCollection;
        }
    }
}
