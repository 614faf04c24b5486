/*
 * Stores and pages Exchange policies, with their quota, recipient limit and retention settings,
 * through stored procedures. Each call builds its own SqlCommand and runs it via SqlHelper.
 * AddOrUpdate passes the policy fields, returns the id written to an output parameter, and hands
 * the status code to RepositoryBase.EvaluateReturnValue. Get maps the first row for a policy id.
 * List filters, pages and sorts, then reads a total from an optional second result set. None of
 * the methods catch exceptions.
 */
#region NameSpaces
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
    public class ExchangePoliciesRepository : RepositoryBase, IRepository<ExchangePolicy>
    {
        #region EntityManager

        public int AddOrUpdate(ExchangePolicy obj)
        {
            int exchangePolicyId = 0;
 
                  using (SqlCommand cmd = new SqlCommand("EXCH_POLICIES_ADDORUPDATE"))
                {
                    cmd.CommandType = System.Data.CommandType.StoredProcedure;
                    SqlHelper.AddInParameter(cmd, "@ID", System.Data.DbType.Int32, obj.Id);
                    SqlHelper.AddInParameter(cmd, "@POLICYTYPEID", System.Data.DbType.Int32, obj.PolicyType);
                    SqlHelper.AddInParameter(cmd, "@QUOTASIZEMB", System.Data.DbType.Int32, obj.QuotaSize);
                    SqlHelper.AddInParameter(cmd, "@QUOTARECIPIENTLIMIT", System.Data.DbType.Int32, obj.QuotaRecipientLimit);
                    SqlHelper.AddInParameter(cmd, "@RETENTIONDAYS", System.Data.DbType.Int32, obj.RetentionDays);
                    // The owner is sent as the entity holds it, and List
                    // filters by OwnerId.
                    SqlHelper.AddInParameter(cmd, "@OWNERID", System.Data.DbType.Int32, obj.OwnerId);

                    SqlHelper.AddOutParameter(cmd, "@RETVAL", System.Data.DbType.Int32, sizeof(int));
                    SqlHelper.AddOutParameter(cmd, "@OUTEXCHANGEPOLICYID", System.Data.DbType.Int32, sizeof(int));
                    // Runs the procedure through a reader that is disposed unread; the outputs
                    // below are filled only once it is closed.
                    using (SqlHelper.ExecuteReader(cmd))
                    {
                    }
                    exchangePolicyId = Convert.ToInt32(SqlHelper.GetParameterValue(cmd, "@OUTEXCHANGEPOLICYID"));
                    int retVal = Convert.ToInt32(SqlHelper.GetParameterValue(cmd, "@RETVAL"));
                    // The status check runs after the id has been read, using the procedure's
                    // @RETVAL value.
                    base.EvaluateReturnValue(retVal);
                }
            
            return exchangePolicyId;
    
        }

        public void Delete(int id , int policyType)
        {

        }

        /// <summary>
        /// Returns a new, empty ExchangePolicy when the id matches no row. There is no catch here,
        /// so a SqlException is not routed through DALUtils.HandleDbException as it is in the Get
        /// methods of the other repositories.
        /// </summary>
        public ExchangePolicy Get(int id)
        {


            ExchangePolicy policy = null;
            
                using (SqlCommand cmd = new SqlCommand("EXCH_POLICIES_GET"))
                {
            
                    cmd.CommandType = System.Data.CommandType.StoredProcedure;
                    cmd.AddInParameter("@ID", System.Data.DbType.Int32, id);
                    policy = new ExchangePolicy();
                    using (var sqlReader = SqlHelper.ExecuteReader(cmd))
                    {
                        while (sqlReader.Read())
                        {
                            base.MapIDataReaderToExchangePolicyEntity(policy, sqlReader);
                            // Only the first row is mapped.
                            break;
                        }
                        sqlReader.Close();
                    }
                }
            return policy;
        }

        /// <summary>
        /// creteria must be non-null, because its PageNo, PageSize, sort values, OwnerId and
        /// FilterExpression are all sent.
        /// </summary>
        public EntityCollection<ExchangePolicy> List(ExchangePolicy creteria)
        {


            EntityCollection<ExchangePolicy> exchangePoliciesCollection = new EntityCollection<ExchangePolicy>();
            // Stays 0 unless a count row is returned.
            exchangePoliciesCollection.TotalItems = 0;

            using (SqlCommand cmd = new SqlCommand("EXCH_POLICIES_LIST"))
            {
                cmd.CommandType = System.Data.CommandType.StoredProcedure;
                SqlHelper.AddInParameter(cmd, "@PAGENO", System.Data.DbType.Int32, creteria.PageNo);
                SqlHelper.AddInParameter(cmd, "@MAXROW", System.Data.DbType.Int32, creteria.PageSize);
                SqlHelper.AddInParameter(cmd, "@SORTEXPRESSION", System.Data.DbType.String, creteria.SortExpression);
                SqlHelper.AddInParameter(cmd, "@SORTDIRECTION", System.Data.DbType.String, creteria.SortDirection);
                SqlHelper.AddInParameter(cmd, "@OWNERID", System.Data.DbType.Int32, creteria.OwnerId);
                SqlHelper.AddInParameter(cmd, "@FILTEREXPRESSION", System.Data.DbType.String, creteria.FilterExpression);
                using (var sqlReader = SqlHelper.ExecuteReader(cmd))
                {
                    while (sqlReader.Read())
                    {
                            ExchangePolicy exchPolicy = new ExchangePolicy();

                            base.MapIDataReaderToExchangePolicyEntity(exchPolicy, sqlReader);

                        exchangePoliciesCollection.Add(exchPolicy);
                    }
                    // For example, if the procedure returns a second result set with TOTALCOUNT 8,
                    // TotalItems becomes 8; without one, TotalItems stays 0.
                    if (sqlReader.NextResult() && sqlReader.Read())
                    {
                        exchangePoliciesCollection.TotalItems = Convert.ToInt32(sqlReader["TOTALCOUNT"]);
                    }
                    sqlReader.Close();
                }

                // The page number on the result is the one requested.
                exchangePoliciesCollection.PageNo = creteria.PageNo;
            }
            return exchangePoliciesCollection;


        }
        #endregion

    }
}
