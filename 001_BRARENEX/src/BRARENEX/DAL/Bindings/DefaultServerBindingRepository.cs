/*
 * Persists default server bindings through stored procedures run on the _dbContext inherited from
 * RepositoryBase. Every operation sends its values as named SqlParameters. Writes go through
 * ExecuteScalar or ExecuteNonQuery. Reads pass ExecuteReader a callback that walks the open reader
 * and turns each row into an entity with DefaultServerBindindMapper. The id that AddOrUpdate
 * returns is the key that Get and Delete take.
 */
using System.Data;
using System.Data.SqlClient;
using BRARENEX.Common.Helpers;
using BRARENEX.DAL.Core.Base;
using BRARENEX.DAL.Core.Interfaces;
using BRARENEX.DAL.Entities;
using BRARENEX.DAL.SQLHelpers;
using BRARENEX.DAL.Entities.Mapper;

namespace BRARENEX.DAL.Bindings
{
    /// <summary>
    /// Declared without an access modifier, so the class is internal and visible only inside its
    /// own assembly.
    /// </summary>
    class DefaultServerBindingRepository : RepositoryBase , IRepository<DefaultServerBinding>
    {
        public int AddOrUpdate(DefaultServerBinding binding)
        {
            // The binding's current id is sent together with its mailbox link, date range, active
            // flag, comments and audit user ids, and the procedure's scalar result is taken as the
            // stored id.
            var id = _dbContext.ExecuteScalar(
                "usp_DefaultServerBinding_AddOrUpdate",
                CommandType.StoredProcedure,
                new SqlParameter(DbParameterNames.DefaultServerBindingId, binding.DefaultServerBindingId),
                new SqlParameter(DbParameterNames.ExgMailboxId, binding.ExgMailboxId),
                new SqlParameter(DbParameterNames.FromDate, binding.FromDate),
                new SqlParameter(DbParameterNames.ToDate, binding.ToDate),
                new SqlParameter(DbParameterNames.IsActive, binding.IsActive),
                new SqlParameter(DbParameterNames.Comments, binding.Comments),
                new SqlParameter(DbParameterNames.CreatedBy, binding.CreatedBy),
                new SqlParameter(DbParameterNames.UpdatedBy, binding.UpdatedBy),
                new SqlParameter(DbParameterNames.RetValue, SqlDbType.Int, 4)
                    { Direction = ParameterDirection.Output });


            // A null scalar leaves the id at 0. Any other result is unboxed, so it must come back
            // as an int. For example, a result of 42 sets DefaultServerBindingId to 42 and returns
            // 42, so the caller's object matches the return value.
            binding.DefaultServerBindingId = id == null ? 0 : (int)id;
            return binding.DefaultServerBindingId;
        }

        public void Delete(int id, int deletedBy)
        {
            // Only the id and the deleting user's id are sent, and the call's result is discarded,
            // so the caller is not told whether a row matched.
            _dbContext.ExecuteNonQuery(
                "usp_DefaultServerBinding_Delete",
                CommandType.StoredProcedure,
                new SqlParameter(DbParameterNames.DefaultServerBindingId, id),
                new SqlParameter(DbParameterNames.DeletedBy, deletedBy)
                );
        }

        public DefaultServerBinding Get(int id)
        {
            // obj is assigned inside the reader callback, so it stays null when the procedure
            // returns no row.
            DefaultServerBinding obj = null;
            _dbContext.ExecuteReader(
                "usp_DefaultServerBinding_Get",
                CommandType.StoredProcedure,
                r =>
                {
                    // A single Read means only the first row is mapped, and any further rows are
                    // ignored.
                    if (r.Read())
                    {
                        obj = DefaultServerBindindMapper.Map(r);
                    }
                },
                new SqlParameter(DbParameterNames.DefaultServerBindingId, id)
                );
            return obj;
        }

        public EntityCollection<DefaultServerBinding> List(DefaultServerBinding creteria)
        {
            // Only the paging, sorting and IsActive fields of the criteria object are sent, so its
            // other properties do not filter the result.
            var serverBindingCollection = new EntityCollection<DefaultServerBinding>();
            _dbContext.ExecuteReader(
                "usp_DefaultServerBinding_List",
                CommandType.StoredProcedure,
                r =>
                {
                    // Every returned row is mapped and appended in the order the reader yields it.
                    // No rows gives an empty collection, not null.
                    while (r.Read())
                    {
                        serverBindingCollection.AddEntity(DefaultServerBindindMapper.Map(r));
                    }
                },
                new SqlParameter(DbParameterNames.PageNo, creteria.PageNo),
                new SqlParameter(DbParameterNames.PageSize, creteria.PageSize),
                new SqlParameter(DbParameterNames.SortColumn, creteria.SortColumn),
                new SqlParameter(DbParameterNames.SortOrder, creteria.SortOrder),
                new SqlParameter(DbParameterNames.IsActive, creteria.IsActive),
                new SqlParameter(DbParameterNames.IsPaging, creteria.IsPaging)
                );
            return serverBindingCollection;
        }

    }
}
