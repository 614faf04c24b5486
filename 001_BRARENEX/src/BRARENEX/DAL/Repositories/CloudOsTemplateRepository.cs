/*
 * Persists and queries OS templates through stored procedures, building one SqlCommand per call
 * and running it with SqlHelper. AddOrUpdate sends the template fields, returns the id from an
 * output parameter and passes the status code to the base class. Get maps the first row for one
 * template id. List sends paging, sort and filter values, maps each row, then reads a total count
 * from an optional second result set. Row mapping is done by
 * RepositoryBase.MapIDataReaderToOSTemplateEntity.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;

using BRARENEX.DAL.Core.Base;
using BRARENEX.DAL.Core.DB;
using BRARENEX.DAL.Core.Interfaces;
using BRARENEX.DAL.Entities;

namespace BRARENEX.DAL.Repositories
{
    public class CloudOsTemplateRepository : RepositoryBase, IRepository<CloudOsTemplate>
    {
        #region EntityManager
        /// <summary>
        /// OsType and Organization must both be non-null, because their members are read while the
        /// parameters are built.
        /// </summary>
        public int AddOrUpdate(CloudOsTemplate osTemplate)
        {
            int osTempId = 0;
            using (SqlCommand cmd = new SqlCommand("CP_OSTEMPLATE_ADDORUPDATE"))
            {
                cmd.CommandType = System.Data.CommandType.StoredProcedure;
                SqlHelper.AddInParameter(cmd, "@OSTEMPLATEID", System.Data.DbType.Int32, osTemplate.OsTemplateId);
                // The trailing number is the parameter size passed to SqlHelper: 50 for the name
                // and version, 20 for the OS type description.
                SqlHelper.AddInParameter(cmd, "@OSTEMPLATENAME", System.Data.DbType.String, osTemplate.OsTemplateName, 50);
                SqlHelper.AddInParameter(cmd, "@OSTYPE", System.Data.DbType.Int32, osTemplate.OsType.EntityId, 20);
                SqlHelper.AddInParameter(cmd, "@OSTYPEDESC", System.Data.DbType.String, osTemplate.OsType.EntityName, 20);
                SqlHelper.AddInParameter(cmd, "@OSVERSION", System.Data.DbType.String, osTemplate.OSVersion, 50);
                SqlHelper.AddInParameter(cmd, "@ORGID", System.Data.DbType.Int32, osTemplate.Organization.OrganizationId);

                SqlHelper.AddOutParameter(cmd, "@RETVAL", System.Data.DbType.Int32, sizeof(int));
                SqlHelper.AddOutParameter(cmd, "@OUTOSTEMPLATEID", System.Data.DbType.Int32, sizeof(int));
                // Disposing the reader at once closes it, and after that the output parameters
                // hold the procedure's values.
                using (SqlHelper.ExecuteReader(cmd))
                {
                }
                osTempId = Convert.ToInt32(SqlHelper.GetParameterValue(cmd, "@OUTOSTEMPLATEID"));
                int retVal = Convert.ToInt32(SqlHelper.GetParameterValue(cmd, "@RETVAL"));
                base.EvaluateReturnValue(retVal);
            }
            // Returns the id from @OUTOSTEMPLATEID, not osTemplate.OsTemplateId.
            return osTempId;
        }

        public void Delete(int osTemplateId, int deletedBy)
        {

        }

        public CloudOsTemplate Get(int osTemplateId)
        {
            CloudOsTemplate osTemplate = null;
            
                using (SqlCommand cmd = new SqlCommand("CP_OSTEMPLATE_GET"))
                {
                    try
                    {
                        cmd.CommandType = System.Data.CommandType.StoredProcedure;
                        SqlHelper.AddInParameter(cmd, "OSTEMPLATEID", System.Data.DbType.Int32, osTemplateId);

                        // The template is created before the read, so an unknown id returns a
                        // default CloudOsTemplate and never null.
                        osTemplate = new CloudOsTemplate();
                        using (var sqlReader = SqlHelper.ExecuteReader(cmd))
                        {
                            while (sqlReader.Read())
                            {
                                MapIDataReaderToOSTemplateEntity(osTemplate, sqlReader);

                                // Only the first row is used.
                                break;

                            }
                            sqlReader.Close();
                        }
                    }
                    catch (Exception exp)
                    {
                        // A database error leaves as the exception built by
                        // DALUtils.HandleDbException; anything else is rethrown.
                        if (exp is SqlException)
                        {
                            throw DALUtils.HandleDbException((SqlException)exp);
                        }
                        else
                            throw exp;
                    }

                
                  
                }
            
            return osTemplate;
        }

        /// <summary>
        /// creteria supplies the paging, sorting and filter values and must not be null. Unlike
        /// Get, this method has no catch block, so a SqlException reaches the caller unconverted.
        /// </summary>
        public EntityCollection<CloudOsTemplate> List(CloudOsTemplate creteria)
        {
             EntityCollection<CloudOsTemplate>  templateCollection = new EntityCollection<CloudOsTemplate>();

             // Stays 0 unless a second result set with a row comes back.
             templateCollection.TotalItems = 0;
            
                using (SqlCommand cmd = new SqlCommand("CP_OSTEMPLATE_LIST"))
                {
                    cmd.CommandType = System.Data.CommandType.StoredProcedure;
                    SqlHelper.AddInParameter(cmd, "@PAGENO", System.Data.DbType.Int32, creteria.PageNo);
                    SqlHelper.AddInParameter(cmd, "@MAXROW", System.Data.DbType.Int32, creteria.PageSize);
                    SqlHelper.AddInParameter(cmd, "@SORTEXPRESSION", System.Data.DbType.String, creteria.SortExpression);
                    SqlHelper.AddInParameter(cmd, "@SORTDIRECTION", System.Data.DbType.String, creteria.SortDirection);
                    SqlHelper.AddInParameter(cmd, "@FILTEREXPRESSION", System.Data.DbType.String, creteria.FilterExpression);
                    using (var sqlReader = SqlHelper.ExecuteReader(cmd))
                    {
                        while (sqlReader.Read())
                        {
                            CloudOsTemplate osTemplate = new CloudOsTemplate();
                            MapIDataReaderToOSTemplateEntity(osTemplate, sqlReader);
                            templateCollection.Add(osTemplate);

                        }
                        // A second result set, if present, carries the total match count in
                        // TOTALCOUNT. For example, if its first row holds TOTALCOUNT 42,
                        // TotalItems becomes 42 no matter how many rows were added above. If that
                        // set is absent or empty, TotalItems stays 0.
                        if (sqlReader.NextResult() && sqlReader.Read())
                        {
                            templateCollection.TotalItems = Convert.ToInt32(sqlReader["TOTALCOUNT"]);
                        }
                        sqlReader.Close();
                    }


                    // The requested page number is copied onto the result, so callers get it
                    // alongside the rows.
                    templateCollection.PageNo = creteria.PageNo;
                    
                }
            
            return templateCollection;
        }
        #endregion

    }
}
