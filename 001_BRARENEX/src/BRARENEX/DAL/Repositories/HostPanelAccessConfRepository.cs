/*
 * Saves and loads per-user host panel access settings through stored procedures: one boolean per
 * panel area, plus the owning registrant and user. AddOrUpdate sends every flag along with
 * ModifiedBy and takes the row key back through the in/out @Id parameter. Get and List map result
 * rows with GetProductFromReader, and Delete runs only for positive ids.
 */
#region References

using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using BRARENEX.Common.Helpers;
using BRARENEX.DAL.Core.Base;
using BRARENEX.DAL.Core.Interfaces;
using BRARENEX.DAL.Entities;

#endregion

namespace BRARENEX.DAL.Repositories
{
    public partial class HostPanelAccessConfRepository : RepositoryBase, IRepository<HostPanelAccessConf>
    {
        public int AddOrUpdate(HostPanelAccessConf accessConf)
        {
            DbCommand dbCmd = DatabaseProvider.GetSPCommand("spRegAccessConfAddUpdate");
            AddInputParameter(ref dbCmd, "@Id", DbType.Int32, accessConf.Id);
            dbCmd.Parameters["@Id"].Direction = ParameterDirection.InputOutput;
            AddInputParameter(ref dbCmd, "@RegistrantId", DbType.Int32, accessConf.RegistrantId);
            AddInputParameter(ref dbCmd, "@UserId", DbType.Int32, accessConf.UserId);
            AddInputParameter(ref dbCmd, "@AccountOverview", DbType.Boolean, accessConf.AccountOverview);
            AddInputParameter(ref dbCmd, "@ProductsServices", DbType.Boolean, accessConf.ProductsServices);
            AddInputParameter(ref dbCmd, "@Billing", DbType.Boolean, accessConf.Billing);
            AddInputParameter(ref dbCmd, "@UpdateDetails", DbType.Boolean, accessConf.UpdateDetails);
            AddInputParameter(ref dbCmd, "@DomainNames", DbType.Boolean, accessConf.DomainNames);
            AddInputParameter(ref dbCmd, "@OrderProducts", DbType.Boolean, accessConf.OrderProducts);
            AddInputParameter(ref dbCmd, "@ProductsUpgrades", DbType.Boolean, accessConf.ProductsUpgrades);
            AddInputParameter(ref dbCmd, "@RenewServices", DbType.Boolean, accessConf.RenewServices);
            AddInputParameter(ref dbCmd, "@PayInvoices", DbType.Boolean, accessConf.PayInvoices);
            AddInputParameter(ref dbCmd, "@SupportTickets", DbType.Boolean, accessConf.SupportTickets);
            AddInputParameter(ref dbCmd, "@ModifiedBy", DbType.Int32, accessConf.ModifiedBy);
            DatabaseProvider.ExecuteNonQuery(dbCmd);
            return ((int)GetParameterValue(dbCmd, "@Id"));
        }

        /// <summary>
        /// Nothing happens for ids of zero or less: no command is created and no error is raised.
        /// </summary>
        public void Delete(int id, int deletedBy)
        {
            DbCommand dbCmd;
            if (id > 0)
            {
                dbCmd = DatabaseProvider.GetSPCommand("spRegAccessConfDelete");
                AddInputParameter(ref dbCmd, "@Id", DbType.Int32, id);
                AddInputParameter(ref dbCmd, "@DeletedBy", DbType.Int32, deletedBy);
                DatabaseProvider.ExecuteNonQuery(dbCmd);
            }
        }

        /// <summary>
        /// Yields a new empty configuration object when no row matches the id. If several rows are
        /// returned, each replaces the previous one, so the last row wins.
        /// </summary>
        public HostPanelAccessConf Get(int id)
        {
            HostPanelAccessConf accessConf = new HostPanelAccessConf();
            DbCommand dbCmd = DatabaseProvider.GetSPCommand("spRegAccessConfGet");
            using (dbCmd)
            {
                AddInputParameter(ref dbCmd, "@Id", DbType.Int32, id);
                using (var productReader = DatabaseProvider.GetDataReader(dbCmd))
                {
                    while (productReader.Read())
                    {
                        accessConf = GetProductFromReader(productReader);
                    }
                }
            }
            return accessConf;
        }



        public EntityCollection<HostPanelAccessConf> List(HostPanelAccessConf creteria)
        {
            EntityCollection<HostPanelAccessConf> optionalFeatures = new EntityCollection<HostPanelAccessConf>();
            DbCommand dbCmd = DatabaseProvider.GetSPCommand("spRegAccessConfList");
            using (dbCmd)
            {
                AddInputParameter(ref dbCmd, "@UserId", DbType.Int32, creteria.UserId);
                AddInputParameter(ref dbCmd, "@StartIndex", DbType.Int32, creteria.StartIndex);
                AddInputParameter(ref dbCmd, "@EndIndex", DbType.Int32, creteria.EndIndex);
                AddInputParameter(ref dbCmd, "@OrderBy", DbType.String, creteria.OrderBy);
                AddInputParameter(ref dbCmd, "@TotalRows", DbType.Int32, creteria.TotalRows);
                using (IDataReader dataReader = DatabaseProvider.GetDataReader(dbCmd))
                {
                    while (dataReader.Read())
                    {
                        optionalFeatures.Add(GetProductFromReader(dataReader));
                    }
                }
            }

            return optionalFeatures;
        }
    }
}
