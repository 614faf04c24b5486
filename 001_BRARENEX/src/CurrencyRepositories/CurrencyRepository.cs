/*
 * Saves and loads currencies through stored procedures, executing them with SqlHelper. Parameters
 * are added and read through the command's own AddInParameter, AddOutParameter and
 * GetParameterValue calls. AddOrUpdate sends the id, name and symbol and returns the id from an
 * output parameter. Get runs the lookup for one id inside a handler that converts a SqlException
 * through DALUtils.HandleDbException. The class is internal, so only code in its own assembly can
 * create it.
 */
#region NameSpaces
using System;
using System.Data.SqlClient;

using BRARENEX.DAL.Core.Base;
using BRARENEX.DAL.Core.DB;
using BRARENEX.DAL.Core.Interfaces;
using BRARENEX.DAL.Entities;
#endregion

namespace CurrencyRepositories
{
    internal class CurrencyRepository : RepositoryBase, IRepository<Currency>
    {

        #region EntityManager

        public int AddOrUpdate(Currency currency)
        {
    
                  int currencyId = 0;

                  using (SqlCommand cmd = new SqlCommand("SP_ADDORUPDATECURRENCY"))
                {
                    cmd.CommandType = System.Data.CommandType.StoredProcedure;
 
                    cmd.AddInParameter("@CURRENCYID", System.Data.DbType.Int32, currency.Id);
                    cmd.AddInParameter("@FULLNAME", System.Data.DbType.String, currency.CurrencyName);
                    cmd.AddInParameter("@SYMBOL", System.Data.DbType.String, currency.Symbol);
                    cmd.AddOutParameter("@RETVAL", System.Data.DbType.Int32, sizeof(int));
                    cmd.AddOutParameter("@OUTCURRENCYID", System.Data.DbType.Int32, sizeof(int));
                    // The reader is disposed without reading, which closes it so the output
                    // parameter can be read next.
                    using (SqlHelper.ExecuteReader(cmd))
                    {
                    }
                    currencyId = Convert.ToInt32(cmd.GetParameterValue("@OUTCURRENCYID"));
                 
                }
            
            return currencyId;
    
        }

        public void Delete(int id , int deletedBy)
        {

        }

        /// <summary>
        /// Creates the Currency before executing, so the method returns that instance whether or
        /// not a row is found.
        /// </summary>
        public Currency Get(int id)
        {

    
                Currency category = null;
            
                using (SqlCommand cmd = new SqlCommand("SP_GETCURRENCY"))
                {
                    try
                    {
                        cmd.CommandType = System.Data.CommandType.StoredProcedure;
                        cmd.AddInParameter("@CURRENCYID", System.Data.DbType.Int32, id);
                        category = new Currency();
                        using (var sqlReader = SqlHelper.ExecuteReader(cmd))
                        {
                            while (sqlReader.Read())
                            {
                                break;
                                
                            }
                            sqlReader.Close();
                        }
                    }
                    catch (Exception exp)
                    {
                        // Database errors become the exception DALUtils.HandleDbException builds,
                        // and any other exception is rethrown.
                        if (exp is SqlException)
                        {
                            throw DALUtils.HandleDbException((SqlException)exp);
                        }
                        else
                            throw exp;
                    }
            
                
                 
                }
            
            return category;
    
        }

        public BRARENEX.DAL.Core.Base.EntityCollection<Currency> List(Currency criteria)
        {
            return null;
        }
        #endregion

    }
}
