/*
 * Stores and reads Exchange mail domains through stored procedures run on the _dbContext from
 * RepositoryBase. Writes bind the domain's fields, including its ParentId, as SqlParameters. Reads
 * give ExecuteReader a callback that maps rows with ExchangeMailDomainMapper. The id returned by
 * AddOrUpdate is the key that Get and Delete expect.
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
    public class ExchangeMailDomainRepository : RepositoryBase, IRepository<ExchangeMailDomain>
    {
        public int AddOrUpdate(ExchangeMailDomain obj)
        {
            // Domain name, parent link, active flag, comments and audit user ids are sent with the
            // current id, and the procedure's scalar result is treated as the stored id.
            var id = _dbContext.ExecuteScalar("usp_ExchangeMailDomain_AddOrUpdate",
                CommandType.StoredProcedure,
                new SqlParameter(DbParameterNames.ExchangeMailDomainId, obj.ExchangeMailDomainId),
                new SqlParameter(DbParameterNames.DomainName, obj.DomainName),
                new SqlParameter(DbParameterNames.ParentId, obj.ParentId),
                new SqlParameter(DbParameterNames.IsActive, obj.IsActive),
                new SqlParameter(DbParameterNames.Comments, obj.Comments),
                new SqlParameter(DbParameterNames.CreatedBy, obj.CreatedBy),
                new SqlParameter(DbParameterNames.UpdatedBy, obj.UpdatedBy),
                new SqlParameter(DbParameterNames.RetValue, SqlDbType.Int, 4) { Direction = ParameterDirection.Output });

            // A null result becomes 0, and any other result is unboxed as an int. For instance, a
            // returned 7 is copied into ExchangeMailDomainId, so the passed object and the return
            // value agree.
            obj.ExchangeMailDomainId = id == null ? 0 : (int)id;
            return obj.ExchangeMailDomainId;
        }

        public void Delete(int id, int deletedBy)
        {
            // Only the id and the deleting user's id reach the procedure, and whatever the call
            // returns is dropped.
            _dbContext.ExecuteNonQuery("usp_ExchangeMailDomain_Delete", CommandType.StoredProcedure,
                new SqlParameter(DbParameterNames.ExchangeMailDomainId, id),
                new SqlParameter(DbParameterNames.DeletedBy, deletedBy));
        }

        public ExchangeMailDomain Get(int id)
        {
            ExchangeMailDomain exchangeMailDomain = null;
            // The callback runs while the reader is open and fills the captured local there, so
            // the local stays null if no row arrives.
            _dbContext.ExecuteReader("usp_ExchangeMailDomain_Get", CommandType.StoredProcedure,
                r =>
                {
                    // One Read call, so just the first matching row is mapped.
                    if (r.Read())
                    {
                        exchangeMailDomain = ExchangeMailDomainMapper.Map(r);
                    }
                }, new SqlParameter(DbParameterNames.ExchangeMailDomainId, id));
            return exchangeMailDomain;
        }

        public EntityCollection<ExchangeMailDomain> List(ExchangeMailDomain creteria)
        {
            var ExchangeMailDomainCollection = new EntityCollection<ExchangeMailDomain>();
            // Paging and sorting are left to the procedure. PageNo, PageSize, SortColumn,
            // SortOrder, IsActive and IsPaging are copied from the criteria object, and each row
            // is mapped and appended in reader order. An empty result gives an empty collection.
            _dbContext.ExecuteReader("usp_ExchangeMailDomain_List", CommandType.StoredProcedure,
                r =>
                {
                    while (r.Read())
                    {
                        ExchangeMailDomainCollection.AddEntity(ExchangeMailDomainMapper.Map(r));
                    }
                },
                new SqlParameter(DbParameterNames.PageNo, creteria.PageNo),
                new SqlParameter(DbParameterNames.PageSize, creteria.PageSize),
                new SqlParameter(DbParameterNames.SortColumn, creteria.SortColumn),
                new SqlParameter(DbParameterNames.SortOrder, creteria.SortOrder),
                new SqlParameter(DbParameterNames.IsActive, creteria.IsActive),
                new SqlParameter(DbParameterNames.IsPaging, creteria.IsPaging));

            return ExchangeMailDomainCollection;
        }

    }
}
