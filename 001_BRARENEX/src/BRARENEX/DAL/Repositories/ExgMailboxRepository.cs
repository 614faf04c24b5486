/*
 * Saves and loads Exchange mailbox records through stored procedures on the _dbContext inherited
 * from RepositoryBase. AddOrUpdate sends the server URL, domain and front and back limits with the
 * audit fields, then writes the returned id back onto the object. Get and List read rows through a
 * callback handed to ExecuteReader and build entities with ExchangeMailboxMapper.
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
    public class ExgMailboxRepository : RepositoryBase, IRepository<ExgMailbox>
    {
        public int AddOrUpdate(ExgMailbox obj)
        {
            // The mailbox's present id travels with its connection and limit fields, and the
            // scalar the procedure returns is taken as the mailbox's stored id.
            var id = _dbContext.ExecuteScalar("usp_ExgMailbox_AddOrUpdate",
                CommandType.StoredProcedure,
                new SqlParameter(DbParameterNames.ExgMailboxId, obj.ExgMailboxId),
                new SqlParameter(DbParameterNames.ServerUrl, obj.ServerUrl),
                new SqlParameter(DbParameterNames.Domain, obj.Domain),
                new SqlParameter(DbParameterNames.FrontLimit, obj.FrontLimit),
                new SqlParameter(DbParameterNames.BackLimit, obj.BackLimit),
                new SqlParameter(DbParameterNames.IsActive, obj.IsActive),
                new SqlParameter(DbParameterNames.Comments, obj.Comments),
                new SqlParameter(DbParameterNames.CreatedBy, obj.CreatedBy),
                new SqlParameter(DbParameterNames.UpdatedBy, obj.UpdatedBy),
                new SqlParameter(DbParameterNames.RetValue, SqlDbType.Int, 4) { Direction = ParameterDirection.Output });

            // A null scalar gives 0; otherwise the value is unboxed and must be an int. A result
            // of 15, for example, makes both ExgMailboxId and the return value 15.
            obj.ExgMailboxId = id == null ? 0 : (int)id;
            return obj.ExgMailboxId;
        }

        public void Delete(int id, int deletedBy)
        {
            // Sends the mailbox id and the deleting user's id, and ignores the call's result, so
            // no error arises here when nothing matched.
            _dbContext.ExecuteNonQuery("usp_ExgMailbox_Delete", CommandType.StoredProcedure,
                new SqlParameter(DbParameterNames.ExgMailboxId,id),
                new SqlParameter(DbParameterNames.DeletedBy,deletedBy));
        }

        public ExgMailbox Get(int id)
        {
            ExgMailbox exgMailbox = null;
            // exgMailbox is captured by the lambda and set only when the reader yields a row,
            // otherwise null is returned.
            _dbContext.ExecuteReader("usp_ExgMailbox_Get", CommandType.StoredProcedure,
                r =>
                {
                    // Only the first row is consumed; any later rows are never read.
                    if (r.Read())
                    {
                        exgMailbox = ExchangeMailboxMapper.Map(r);
                    }
                }, new SqlParameter(DbParameterNames.ExgMailboxId,id));
            return exgMailbox;
        }

        public EntityCollection<ExgMailbox> List(ExgMailbox creteria)
        {
            var ExchangeMailboxCollection = new EntityCollection<ExgMailbox>();
            // The criteria object supplies only the paging, sorting, IsActive and IsPaging values,
            // and every row the procedure returns is mapped and appended in reader order. With no
            // rows, the collection is returned empty.
            _dbContext.ExecuteReader("usp_ExgMailbox_List", CommandType.StoredProcedure,
                r =>
                {
                    while (r.Read())
                    {
                        ExchangeMailboxCollection.AddEntity(ExchangeMailboxMapper.Map(r));
                    }
                },
                new SqlParameter(DbParameterNames.PageNo, creteria.PageNo),
                new SqlParameter(DbParameterNames.PageSize, creteria.PageSize),
                new SqlParameter(DbParameterNames.SortColumn, creteria.SortColumn),
                new SqlParameter(DbParameterNames.SortOrder, creteria.SortOrder),
                new SqlParameter(DbParameterNames.IsActive, creteria.IsActive),
                new SqlParameter(DbParameterNames.IsPaging, creteria.IsPaging));

            return ExchangeMailboxCollection;
        }

    }
}
