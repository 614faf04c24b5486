/*
 * Reads and writes UserBillingConfig records through stored procedures, sending the logged-in
 * user's email with reads and writes. Get and List fetch a DataTable and pass any rows to the
 * Populate helpers for mapping, returning null or an empty collection when nothing comes back.
 * AddOrUpdate sends all billing fields at once and returns the id taken from the @Id parameter
 * after the procedure runs. Delete passes only the entity id and type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BRARENEX.DAL;
using BRARENEX.DAL.Entities;
using System.Data.SqlClient;
using System.Data;
using BRARENEX.DAL.Core.Base;
using BRARENEX.DAL.Core.Interfaces;
using BRARENEX.Common;

namespace Repositories.UserBillingConfig
{
    class UserBillingConfigRepository : RepositoryBase, IRepository<UserBillingConfig>
    {

        public UserBillingConfig Get(int id)
        {
            #region Get records from database
            DataTable dtbl = ExecuteSPDataTable("GetUserBillingConfig", CommandType.StoredProcedure, new SQLParamCollection {
                                        {"@entityId", id},
                                        {"@userName", LoginUserEmail} });
            // Mapping runs only when at least one row came back; an empty table yields null, which
            // callers must handle.
            if (dtbl.Rows.Count > 0)
            {
                return PopulateUserBillingConfig(dtbl);
            }
            else
                return null;
            #endregion
        }

        public int AddOrUpdate(UserBillingConfig entity)
        {
            #region Add or Update record to database
            // Parameter names follow the procedure rather than the property names, e.g.
            // BillingCycle is sent as @BillingCycleType and Discount as @Discountail, so renaming
            // one side alone would break the call.
            SQLParamCollection param = new SQLParamCollection {
                {"@Entity", entity},
                {"@UserName", LoginUserEmail},
                {"@BillingType",entity.BillingType},
                {"@BillingConfigType",entity.BillingConfigType},
                {"@BillingCycleType",entity.BillingCycle},
                {"@Cost",entity.Cost},
                {"@CostDefined",entity.CostDefined},
                {"@AccountType", entity.AccountType},
                {"@TimeZone",entity.TimeZone},
                {"@lowBalanceNotify",entity.lowBalanceNotify},
                {"@LowBalanceAlertValue",entity.LowBalanceAlertValue},
                {"@Unlimited",entity.Unlimited},
                {"@cloudStatus",entity.CloudStatus},
                {"@simultaneousLogin",entity.SimultaneousLogin},
                {"@simultaneousDevices",entity.SimultaneousDevices},
                {"@additionalIPs",entity.AdditionalIPs},
                {"@Discountail",entity.Discount},
               };

            // An existing row's Id goes in as an input, added without an explicit DbType; for Id 0
            // or less @Id becomes an Int32 output that the procedure fills.
            if (entity.Id > 0)
                param.Add("@Id", entity.Id);
            else
                param.Add("@Id", entity.Id, DbType.Int32, direction: ParameterDirection.Output);

            ExecuteSPScalar("UserBillingConfig_ADD_UPDATE", CommandType.StoredProcedure, param);
           // Read after ExecuteSPScalar so the output is populated. The value is returned but not
           // copied into entity.Id, so for an insert the caller's object keeps its old Id.
           int id =Convert.ToInt32(param["@Id"].Value);
           return id;
            #endregion
        }
        
        /// <summary>
        /// No user name is sent to UserBillingConfig_DELETE, only the entity id and type.
        /// </summary>
        public void Delete(int entityId, int entityTypeId)
        {
            #region Remove record from database

            // execute stored procedure
            ExecuteSP("UserBillingConfig_DELETE", CommandType.StoredProcedure, new SQLParamCollection {
                            {"@EntityId", entityId},
                            {"@EntityTypeId", entityTypeId}});
             #endregion
        }

        public EntityCollection<UserBillingConfig> List(UserBillingConfig entity)
        {
            #region List records from database
            // execute stored procedure
            DataTable dtbl = ExecuteSPDataTable("UserBillingConfig_List", CommandType.StoredProcedure, new SQLParamCollection {
                            {"@userName", LoginUserEmail} });
            // Map database response
            if (dtbl.Rows.Count > 0)
                return PopulateUserBillingConfigCollection(dtbl);
            else
                return new EntityCollection<UserBillingConfig>();
            #endregion
        }
    }
}
