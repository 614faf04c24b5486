/*
 * Reads enterprise user records through two stored procedures run by SqlHelper; AddOrUpdate
 * returns 0 and Delete does nothing, and neither touches the database. Get fetches rows for a user
 * id, and List fetches a page of users filtered by FilterBy. Both map rows through
 * RepositoryBase.MapIDataReaderToEnterpriseUserEntity. Neither method catches exceptions, so
 * database errors reach the caller as raised.
 */
#region NameSpace
using System;
using System.Collections.Generic;
using System.Data.SqlClient;

using BRARENEX.DAL.Core.Base;
using BRARENEX.DAL.Core.DB;
using BRARENEX.DAL.Core.Interfaces;
using BRARENEX.DAL.Entities;
#endregion

namespace BRARENEX.DAL.Repositories
{
    public class EnterpriseUserRepository : RepositoryBase, IRepository<EnterpriseUser>
    {

        #region EntityManager

        public int AddOrUpdate(EnterpriseUser messageUser)
        {
            return 0;
        }

        public void Delete(int id, int deletedBy)
        {

        }

        /// <summary>
        /// Returns a non-null EnterpriseUser even when no row comes back.
        /// </summary>
        public EnterpriseUser Get(int id)
        {


            EnterpriseUser entUser = null;

            using (SqlCommand cmd = new SqlCommand("EXCH_ENTERPRISEUSER_GET"))
            {
                
                cmd.CommandType = System.Data.CommandType.StoredProcedure;
                cmd.AddInParameter("@USERID", System.Data.DbType.Int32, id);
                // The procedure runs once, through SqlHelper, to read the rows.

                entUser = new EnterpriseUser();
                using (var sqlReader = SqlHelper.ExecuteReader(cmd))
                {

                    // There is no break, so every row is mapped onto the same entity, and the
                    // values of the last row read are the ones returned.
                    while (sqlReader.Read())
                    {
                        base.MapIDataReaderToEnterpriseUserEntity(entUser, sqlReader);
                            

                    }
                    sqlReader.Close();
                }
            }
            return entUser;
        }

        /// <summary>
        /// Sends the page number, page size and FilterBy, so creteria must not be null.
        /// </summary>
        public EntityCollection<EnterpriseUser> List(EnterpriseUser creteria)
        {

            EntityCollection<EnterpriseUser> entUserCollection = new EntityCollection<EnterpriseUser>();
            // Stays 0, because this method reads no count result set.
            entUserCollection.TotalItems = 0;

            using (SqlCommand cmd = new SqlCommand("EXCH_ENTERPRISEUSER_LIST"))
            {
                cmd.CommandType = System.Data.CommandType.StoredProcedure;
                SqlHelper.AddInParameter(cmd, "@PAGENO", System.Data.DbType.Int32, creteria.PageNo);
                SqlHelper.AddInParameter(cmd, "@MAXROW", System.Data.DbType.Int32, creteria.PageSize);
                SqlHelper.AddInParameter(cmd, "@FILTERBY", System.Data.DbType.String, creteria.FilterBy);

                using (var sqlReader = SqlHelper.ExecuteReader(cmd))
                {

                    while (sqlReader.Read())
                    {
                        EnterpriseUser entUser = new EnterpriseUser();
                        base.MapIDataReaderToEnterpriseUserEntity(entUser, sqlReader);

                        entUserCollection.Add(entUser);

                    }


                    sqlReader.Close();
                }

                // PageNo is taken from the request.
                entUserCollection.PageNo = creteria.PageNo;
            }
                return entUserCollection;
        }

        #endregion

    }
}
