/*
 * Stores and reads SharePointUserSync rows, each holding IrisAccountId, IrisAccountName, SPUserId,
 * IdentityType and an IsIdentitySynced flag, keyed by ID. AddOrUpdate sends every field to one
 * add-or-update procedure and returns its int scalar. Get reads a single row by id from
 * spGetSharePointUserSyncById, and List queries spGetSharePointUserSync with every field as a
 * filter plus paging.
 */
using BRARENEX.DAL.Core.Base;
using BRARENEX.DAL.Core.Interfaces;
using BRARENEX.DAL.Entities;
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web.Script.Serialization;

namespace BRARENEX.DAL.Repositories
{
    public class SharePointUserSyncRepository : RepositoryBase, IRepository<SharePointUserSync>
    {
        public int AddOrUpdate(SharePointUserSync messageUser)
        {
            // ID travels with the other five fields. The scalar the procedure returns must be a
            // boxed int, or the cast throws.
            return (int)ExecProcScalar("spAddOrUpdateSharePointUserSync", new SqlParameter("@ID", messageUser.ID),
                   new SqlParameter("@IrisAccountId", messageUser.IrisAccountId),
                    new SqlParameter("@SPUserId", messageUser.SPUserId),
                     new SqlParameter("@IdentityType", messageUser.IdentityType),
                     new SqlParameter("@IrisAccountName", messageUser.IrisAccountName),
                     new SqlParameter("@IsIdentitySynced", messageUser.IsIdentitySynced));
        }

        public void Delete(int id, int deletedBy)
        {
        }

        public SharePointUserSync Get(int id)
        {
            var ds = ExecProcDS("spGetSharePointUserSyncById",
                 new SqlParameter("@Id", id));

            if (ds != null && ds.Tables.Count > 0)
            {
                var dt = ds.Tables[0];
                if (dt != null && dt.Rows.Count > 0)
                {
                    // Only the first row is read; any further rows are ignored.
                    var update = dt.Rows[0];
                    // Field<int> and Field<bool> throw on DBNull, so ID, IrisAccountId, SPUserId
                    // and IsIdentitySynced must be non-null. The two string columns become null
                    // instead.
                    return new SharePointUserSync()
                    {
                        ID = update.Field<int>("ID"),
                        IrisAccountId = update.Field<int>("IrisAccountId"),
                        SPUserId 
                        = update.Field<int>("SPUserId"),
                        IdentityType = update.Field<string>("IdentityType"),
                        IrisAccountName = update.Field<string>("IrisAccountName"),
                        IsIdentitySynced = update.Field<bool>("IsIdentitySynced"),

                    };
                }
            }
            // Reached when no data set, table or row exists, and returns a default entity rather
            // than null.
            return new SharePointUserSync();
        }

        public EntityCollection<SharePointUserSync> List(SharePointUserSync criteria)
        {
            var sharePointUserSyncResult = new EntityCollection<SharePointUserSync>();
            // Every criteria field is sent, including zero or false values, so the procedure
            // decides whether a default value acts as a filter.
            var results = ExecProcDS("spGetSharePointUserSync",
                new SqlParameter("@ID", criteria.ID),
                new SqlParameter("@IrisAccountId", criteria.IrisAccountId),
                new SqlParameter("@SPUserId", criteria.SPUserId),
                 new SqlParameter("@IdentityType", criteria.IdentityType),
                 new SqlParameter("@IrisAccountName", criteria.IrisAccountName),
                 new SqlParameter("@IsIdentitySynced", criteria.IsIdentitySynced),
                new SqlParameter("@PageNumber", criteria.PageNumber),
                new SqlParameter("@PageSize", criteria.PageSize));
            // TotalPages takes the first row's TotalRecords; an empty result or DBNull gives 0.
            sharePointUserSyncResult.TotalPages = results != null && results.Tables[0].Rows.Count > 0 && results.Tables[0].Rows[0]["TotalRecords"] != System.DBNull.Value ?
             ((int)results.Tables[0].Rows[0]["TotalRecords"]) : 0;
            if (results != null && results.Tables[0].Rows.Count > 0)
            {
                foreach (DataRow dr in results.Tables[0].Rows)
                {
                    sharePointUserSyncResult.Add(new SharePointUserSync()
                    {
                        ID = dr.Field<int>("ID"),
                        IrisAccountId = dr.Field<int>("IrisAccountId"),
                        SPUserId = dr.Field<int>("SPUserId"),
                        IdentityType = dr.Field<string>("IdentityType"),
                        IrisAccountName = dr.Field<string>("IrisAccountName"),
                        IsIdentitySynced = dr.Field<bool>("IsIdentitySynced"),
                    });
                }
            }
            return sharePointUserSyncResult;
        }
    }
}
