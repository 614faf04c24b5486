/*
 * Persists UserGatewayConfig records through stored procedures named by Procedure constants. Get
 * and List call their procedure with the logged-in user's email and pass non-empty results to the
 * Populate helpers, returning null or an empty collection otherwise. AddOrUpdate builds one large
 * parameter set, converting list properties to DataTables, some as table-valued parameters. It
 * then runs the add/update procedure and stores the resulting @Id back on the entity. Delete sends
 * only entity id and type.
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

namespace Repositories.UserGatewayConfig
{
    class UserGatewayConfigRepository : RepositoryBase, IRepository<UserGatewayConfig>
    {
        #region Public Methods
        public UserGatewayConfig Get(int id)
        {
            #region Get records from database
            // execute stored procedure
            DataTable dtbl = ExecuteSPDataTable(Procedure.GetUserGatewayConfig, CommandType.StoredProcedure, new SQLParamCollection {
                                        {"@entityId", id},
                                        {"@userName", LoginUserEmail} });
            // An empty table returns null instead of calling the mapper.
            if (dtbl.Rows.Count > 0)
            {
                return PopulateUserGatewayConfig(dtbl);
            }
            else
                return null;
            #endregion
        }
        

        public int AddOrUpdate(UserGatewayConfig entity)
        {
            #region Add or Update record to database
            // Each key must match the procedure's parameter names; e.g. the BiilingConfig property
            // is sent as @BillingConfig.
            SQLParamCollection param = new SQLParamCollection {
                {"@Entity", entity},
                {"@EntityId", entity.Id},
                {"@UserName", LoginUserEmail},
                {"@ProductProfileId", entity.ProductProfileId},
                {"@Name", entity.Name},
                {"@SimultaneousloginValue", entity.SimultaneousLoginValue},
                {"@AdditionalIpValue", entity.AdditionalIpValue},
                {"@PoolId", entity.PoolId},
                {"@SysInfo",entity.SysInfo},
                {"@BillingConfig",entity.BiilingConfig},
                {"@WalledGarden",entity.WalledGarden},
                {"@AutoReconnect",entity.AutoReconnect},
                {"@PortCloseAutoReconnect",entity.PortCloseAutoReconnect},
                {"@WebRedirection",entity.WebRedirection},
                {"@UserAgentType",entity.UserAgentType},
                {"@TimeQuotaTimerState",entity.TimeQuotaTimerState},
                {"@DataQuotaTimerState",entity.DataQuotaTimerState},
                {"@EthernetStatus",entity.EthernetStatus},
                {"@PoolsGroup",entity.PoolsGroup},
                {"@FragCtrl",entity.FragCtrl},
                {"@MTU",entity.MTU},
                {"@VPNBypass",entity.VPNBypass},
                {"@VPNBypassIps",entity.VPNBypassIps},
                {"@ManualEnabled",entity.ManualEnabled},
                {"@ProductCategoryType",entity.ProductCategoryType},
                {"@HttpHttps",entity.HttpHttps},
                {"@Fullspeed",entity.Fullspeed},
                {"@UnlimitBandwidth",entity.UnlimitBandwidth},
                {"@Creat_opt_code_account",entity.Creat_opt_code_account},
                {"@Enable_real_ip",entity.Enable_real_ip},
                {"@AvailableSubProductCategory",entity.AvailableSubProductCategory.ToDataTable(Constants.DataTableSchemaSelection,new { EntityId = default(int), SubProductId = default(int) }).AsTableValuedParameter("SubProductProfiles")},
                {"@DiscSubProductTypes",entity.DiscSubProductIds.ToDataTable(Constants.DataTableSchemaSelection, new { EntityId = default(int), DisSubProductId = default(int) , UserName = default(string)}).AsTableValuedParameter("DiscSubProductIds")},
                {"@CommunicationPolicy",entity.CommunicationPolicies.ToDataTable(Constants.DataTableSchemaSelection)},
                {"@FlowControler",entity.FlowControler.ToDataTable(Constants.DataTableSchemaSelection)},
                {"@UDP", entity.UDP}
            };

            // A positive Id updates with an input @Id; otherwise @Id is an Int32 output for the
            // inserted id.
            if (entity.Id > 0)
                param.Add("@Id", entity.Id);
            else
                param.Add("@Id", entity.Id, DbType.Int32, direction: ParameterDirection.Output);

            ExecuteSPScalar(Procedure.UserGatewayConfigAddUpdate, CommandType.StoredProcedure, param);
            // Runs after the procedure so the output is filled; the id is written back to the
            // entity on every save, not only when it was 0.
            entity.Id = Convert.ToInt32(param["@Id"].Value);
            return entity.Id;
           
            #endregion
        }

        /// <summary>
        /// No user name is sent to the delete procedure.
        /// </summary>
        public void Delete(int entityId, int entityTypeId)
        {
            #region Remove record from database

            // execute stored procedure
             ExecuteSP(Procedure.UserGatewayConfigDel, CommandType.StoredProcedure, new SQLParamCollection {
                            {"@EntityId", entityId},
                            {"@EntityTypeId", entityTypeId}});


            #endregion
        }
        public EntityCollection<UserGatewayConfig> List(UserGatewayConfig entity)
        {
            #region List records from database
            // execute stored procedure
            DataTable dtbl = ExecuteSPDataTable(Procedure.UserGatewayConfigList, CommandType.StoredProcedure, new SQLParamCollection {
                            {"@userName", LoginUserEmail} });
            // Map database response
            if (dtbl.Rows.Count > 0)
                return PopulateUserGatewayConfigCollection(dtbl);
            else
                return new EntityCollection<UserGatewayConfig>();
            #endregion
        }
        #endregion
    }
}
