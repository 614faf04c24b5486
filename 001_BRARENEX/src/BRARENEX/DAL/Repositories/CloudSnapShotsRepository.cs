/*
 * Saves and reads cloud snapshot records through stored procedures run by SqlHelper, one
 * SqlCommand per call. AddOrUpdate sends the snapshot fields and reads the saved id and a status
 * code back from output parameters. It then hands the code to RepositoryBase.EvaluateReturnValue.
 * Get maps the first row for a snapshot id into a new entity. List pages and sorts rows, maps each
 * through MapIDataReaderToCloudSnapShotEntity, and takes the total from a second result set when
 * one is returned.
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
    public class CloudSnapShotsRepository : RepositoryBase, IRepository<CloudSnapShots>
    {

        #region EntityManager

        public int AddOrUpdate(CloudSnapShots obj)
        {
    
                  int snapShotId = 0;

                  using (SqlCommand cmd = new SqlCommand("CP_CLOUDSNAPSHOT_ADDORUPDATE"))
                {
                    cmd.CommandType = System.Data.CommandType.StoredProcedure;
                    SqlHelper.AddInParameter(cmd, "@CLOUDSNAPSHOTID", System.Data.DbType.Int32, obj.CloudSnapShotId);
                    SqlHelper.AddInParameter(cmd, "@OSVERSION", System.Data.DbType.String, obj.OSVersion);
                    // SnapShotRefName is sent as @SNAPSHOTNM with a size of 50, while the other
                    // string, OSVersion, is passed without a size.
                    SqlHelper.AddInParameter(cmd, "@SNAPSHOTNM", System.Data.DbType.String, obj.SnapShotRefName, 50);
                    SqlHelper.AddInParameter(cmd, "@SERVERIMAGEID", System.Data.DbType.Int32, obj.ServerImageId);
                    SqlHelper.AddInParameter(cmd, "@ORGID", System.Data.DbType.Int32, obj.Organization.OrganizationId);
                    SqlHelper.AddOutParameter(cmd, "@RETVAL", System.Data.DbType.Int32, sizeof(int));
                    SqlHelper.AddOutParameter(cmd, "@OUTCLOUDSNAPSHOTID", System.Data.DbType.Int32, sizeof(int));
                    // Executes the procedure; the reader is disposed unread so that the outputs
                    // can be fetched next.
                    using (SqlHelper.ExecuteReader(cmd))
                    {
                    }
                    snapShotId = Convert.ToInt32(SqlHelper.GetParameterValue(cmd, "@OUTCLOUDSNAPSHOTID"));
                    int retVal = Convert.ToInt32(SqlHelper.GetParameterValue(cmd, "@RETVAL"));
                    base.EvaluateReturnValue(retVal);
                }
            
            return snapShotId;
    
        }

        public void Delete(int id , int deletedBy)
        {

        }

        /// <summary>
        /// Looks up one snapshot by id and returns a new, empty CloudSnapShots when no row matches,
        /// so the result is never null.
        /// </summary>
        public CloudSnapShots Get(int snapShotsId)
        {

    
                CloudSnapShots snapShot = null;
            
                using (SqlCommand cmd = new SqlCommand("CP_CLOUDSNAPSHOT_GET"))
                {
                    try
                    {
                        cmd.CommandType = System.Data.CommandType.StoredProcedure;
                        // The id is added with the command's own AddInParameter call rather than
                        // SqlHelper.AddInParameter.
                        cmd.AddInParameter("CLOUDSNAPSHOTID", System.Data.DbType.Int32, snapShotsId);
                        snapShot = new CloudSnapShots();
                        using (var sqlReader = SqlHelper.ExecuteReader(cmd))
                        {
                            while (sqlReader.Read())
                            {
                                MapIDataReaderToCloudSnapShotEntity(snapShot, sqlReader);


                                // Exits after one row, so any further rows are ignored.
                                break;
                                
                            }
                            sqlReader.Close();
                        }
                    }
                    catch (Exception exp)
                    {
                        // A SqlException is replaced by the exception DALUtils.HandleDbException
                        // returns; other exceptions are rethrown.
                        if (exp is SqlException)
                        {
                            throw DALUtils.HandleDbException((SqlException)exp);
                        }
                        else
                            throw exp;
                    }
            
                
                 
                }
            
            return snapShot;
    
        }

        /// <summary>
        /// Unlike the OS template list, no filter expression is sent, only the page number, page
        /// size, sort expression and sort direction. There is no catch block, so a SqlException is
        /// not passed through DALUtils.
        /// </summary>
        public EntityCollection<CloudSnapShots> List(CloudSnapShots creteria)
        {
     
                EntityCollection<CloudSnapShots> snapShotCollection = new EntityCollection<CloudSnapShots>();
                // This default is kept when no count result set comes back.
                snapShotCollection.TotalItems = 0;
            
                using (SqlCommand cmd = new SqlCommand("CP_CLOUDSNAPSHOT_LIST"))
                {
                    cmd.CommandType = System.Data.CommandType.StoredProcedure;
                    SqlHelper.AddInParameter(cmd, "@PAGENO", System.Data.DbType.Int32, creteria.PageNo);
                    SqlHelper.AddInParameter(cmd, "@MAXROW", System.Data.DbType.Int32, creteria.PageSize);
                    SqlHelper.AddInParameter(cmd, "@SORTEXPRESSION", System.Data.DbType.String, creteria.SortExpression);
                    SqlHelper.AddInParameter(cmd, "@SORTDIRECTION", System.Data.DbType.String, creteria.SortDirection);
                    using (var sqlReader = SqlHelper.ExecuteReader(cmd))
                    {

                        while (sqlReader.Read())
                        {

                            CloudSnapShots snapShot=new CloudSnapShots();
                            base.MapIDataReaderToCloudSnapShotEntity(snapShot, sqlReader);
                          
                            snapShotCollection.Add(snapShot);


                        }
                        // For example, a second result set whose first row holds TOTALCOUNT 120
                        // sets TotalItems to 120. With no second set, or an empty one, TotalItems
                        // stays 0.
                        if (sqlReader.NextResult() && sqlReader.Read())
                        {
                            snapShotCollection.TotalItems = Convert.ToInt32(sqlReader["TOTALCOUNT"]);
                        }
                        sqlReader.Close();
                    }

                    // The requested page number is copied onto the result.
                    snapShotCollection.PageNo = creteria.PageNo;
                  
                }
            
            return snapShotCollection;
     
        }
        #endregion

    }
}
