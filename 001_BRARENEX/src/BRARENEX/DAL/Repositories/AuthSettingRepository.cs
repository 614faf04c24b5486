/*
 * Stores and reads authorization URL settings for an organization through stored procedures,
 * building one SqlCommand per call and running it with SqlHelper. AddOrUpdate sends the settings
 * and reads the saved id and a status code back from output parameters. Get fetches the setting
 * row for an organization id, and List maps each returned row. RepositoryBase maps reader rows to
 * entities and receives the status code. Get and List turn a SqlException into whatever
 * DALUtils.HandleDbException builds.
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
    /// <summary>
    /// Implements IRepository&lt;AuthSetting&gt; on top of RepositoryBase, and relies on its
    /// MapIDataReaderToAuthSettingEntity and EvaluateReturnValue.
    /// </summary>
    public class AuthSettingRepository : RepositoryBase, IRepository<AuthSetting>
    {

        #region EntityManager
        public int AddOrUpdate(AuthSetting obj)
        {
            int authSettingId = 0;
            using (SqlCommand cmd = new SqlCommand("CP_AUTHSETTINGS_ADDORUPDATE"))
            {
                cmd.CommandType = System.Data.CommandType.StoredProcedure;
                SqlHelper.AddInParameter(cmd, "@AUTHSETTINGID", System.Data.DbType.Int32, obj.AuthorizationSettingId);
                SqlHelper.AddInParameter(cmd, "@EXTERNALAUTHURL", System.Data.DbType.String, obj.ExternalAuthUrl);
                SqlHelper.AddInParameter(cmd, "@EXTERNALTOKENURL", System.Data.DbType.String, obj.ExternalTokenUrl);
                SqlHelper.AddInParameter(cmd, "@INTERNALAUTHURL", System.Data.DbType.String, obj.InternalAuthUrl);
                SqlHelper.AddInParameter(cmd, "@INTERNALTOKENURL", System.Data.DbType.String, obj.InternalTokenUrl);
                // Organization must be set on the entity; a null Organization throws
                // NullReferenceException here, before the procedure runs.
                SqlHelper.AddInParameter(cmd, "@ORGID", System.Data.DbType.Int32, obj.Organization.OrganizationId);
                SqlHelper.AddOutParameter(cmd, "@RETVAL", System.Data.DbType.Int32, sizeof(int));
                SqlHelper.AddOutParameter(cmd, "@OUTAUTHSETTINGID", System.Data.DbType.Int32, sizeof(int));
                // The empty block only executes the procedure; no rows are read from it.
                using (SqlHelper.ExecuteReader(cmd))
                {
                }
                // The output parameters are read after the reader is closed, as they only hold the
                // procedure's values once it has finished.
                authSettingId = Convert.ToInt32(SqlHelper.GetParameterValue(cmd, "@OUTAUTHSETTINGID"));
                int retVal = Convert.ToInt32(SqlHelper.GetParameterValue(cmd, "@RETVAL"));
                // The procedure's status code is handed to RepositoryBase.EvaluateReturnValue only
                // after both output values have been read.
                base.EvaluateReturnValue(retVal);
            }
            return authSettingId;
        }

        public void Delete(int id, int deletedBy)
        {

        }

        /// <summary>
        /// The id is sent as the procedure's ORGID parameter, so the lookup is by organization, and
        /// only the first row returned is mapped.
        /// </summary>
        public AuthSetting Get(int id)
        {
            AuthSetting authSetting = null;
           
            using (SqlCommand cmd = new SqlCommand("CP_AUTHSETTINGS_GETBYORGID"))
            {
                try
                {
                    cmd.CommandType = System.Data.CommandType.StoredProcedure;
                    cmd.AddInParameter("ORGID", System.Data.DbType.Int32, id);
                    // The entity is created before the query runs, so a missing row yields an
                    // empty AuthSetting; the method never returns null.
                    authSetting = new AuthSetting();
                    using (var sqlReader = SqlHelper.ExecuteReader(cmd))
                    {
                        while (sqlReader.Read())
                        {
                            MapIDataReaderToAuthSettingEntity(authSetting, sqlReader);
                            // Stops after the first row, so later rows cannot overwrite its
                            // values.
                            break;
                        }
                        sqlReader.Close();
                    }
                }
                catch (Exception exp)
                {
                    // A SqlException is converted by DALUtils.HandleDbException and the result is
                    // thrown; any other exception is rethrown.
                    if (exp is SqlException)
                    {
                        throw DALUtils.HandleDbException((SqlException)exp);
                    }
                    else
                        throw exp;
                }
            }
            return authSetting;
        }

        /// <summary>
        /// Runs the list procedure with no parameters and adds a new AuthSetting for each row;
        /// TotalItems and PageNo are not set here.
        /// </summary>
        public EntityCollection<AuthSetting> List(AuthSetting creteria)
        {
             EntityCollection<AuthSetting> authSettings = new EntityCollection<AuthSetting>();
           
            using (SqlCommand cmd = new SqlCommand("CP_AUTHSETTINGS_List"))
            {
                try
                {
                    cmd.CommandType = System.Data.CommandType.StoredProcedure;
                    
                    using (var sqlReader = SqlHelper.ExecuteReader(cmd))
                    {
                        while (sqlReader.Read())
                        {
                            var authSetting = new AuthSetting();
                            MapIDataReaderToAuthSettingEntity(authSetting, sqlReader);
                            authSettings.Add(authSetting);
                        }
                        sqlReader.Close();
                    }
                }
                catch (Exception exp)
                {
                    if (exp is SqlException)
                    {
                        throw DALUtils.HandleDbException((SqlException)exp);
                    }
                    else
                        throw exp;
                }
            }
            return authSettings;
        
        }

        #endregion

    }
}
