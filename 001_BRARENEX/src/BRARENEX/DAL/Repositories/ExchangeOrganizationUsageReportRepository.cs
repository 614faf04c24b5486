/*
 * Stores and reads Exchange organization usage counters per order through stored procedures.
 * AddOrUpdate binds every counter to one add/update procedure, and Delete calls the delete
 * procedure for positive ids. Get and List run read procedures and map each row through
 * GetUsersFromReader. The @Id parameter is both input and output, so a single call serves for new
 * and existing rows and reports the key the procedure settles on.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using BRARENEX.Common.Helpers;
using BRARENEX.DAL.Core.Base;
using BRARENEX.DAL.Core.Interfaces;
using BRARENEX.DAL.Entities;

namespace BRARENEX.DAL.Repositories
{
    public partial class ExchangeOrganizationUsageReportRepository : RepositoryBase, IRepository<ExchangeOrganizationUsage>
    {
        public int AddOrUpdate(ExchangeOrganizationUsage messageUser)
        {
            DbCommand dbCmd = DatabaseProvider.GetSPCommand("spExchangeOrganizationUsageReportAddUpdate");

            AddInputParameter(ref dbCmd, "@Id", DbType.Int32, messageUser.Id);
            // Set right after the parameter is added so the procedure can write the key back into
            // it before the read after execution.
            dbCmd.Parameters["@Id"].Direction = ParameterDirection.InputOutput;
            AddInputParameter(ref dbCmd, "@OrderId", DbType.Int32, messageUser.OrderId);
            AddInputParameter(ref dbCmd, "@TrasportStorage", DbType.Int32, messageUser.TrasportStorage);
            AddInputParameter(ref dbCmd, "@IOSLogons", DbType.Int32, messageUser.IOSLogons);
            AddInputParameter(ref dbCmd, "@Outlook", DbType.Int32, messageUser.Outlook);
            AddInputParameter(ref dbCmd, "@MapiLogons", DbType.Int32, messageUser.MapiLogons);

            AddInputParameter(ref dbCmd, "@Pop3ImapLogons", DbType.Int32, messageUser.Pop3ImapLogons);
            AddInputParameter(ref dbCmd, "@OwaLogons", DbType.Int32, messageUser.OwaLogons);
            AddInputParameter(ref dbCmd, "@ActiveSync", DbType.Int32, messageUser.ActiveSync);
            AddInputParameter(ref dbCmd, "@ADS_MapiLogons", DbType.String, messageUser.ADS_MapiLogons);

            AddInputParameter(ref dbCmd, "@ADS_ActiveSync", DbType.Int32, messageUser.ADS_ActiveSync);
            AddInputParameter(ref dbCmd, "@Clutter", DbType.Int32, messageUser.Clutter);
            AddInputParameter(ref dbCmd, "@GroupsMailbox", DbType.Int32, messageUser.GroupsMailbox);
            
            DatabaseProvider.ExecuteNonQuery(dbCmd);

            return ((int)GetParameterValue(dbCmd, "@Id"));
        }

        /// <summary>
        /// Ids of zero or less skip the call entirely and raise no error.
        /// </summary>
        public void Delete(int id, int deletedBy)
        {
            DbCommand dbCmd;
            if (id > 0)
            {
                dbCmd = DatabaseProvider.GetSPCommand("spExchangeOrganizationUsageReportDelete");
                AddInputParameter(ref dbCmd, "@Id", DbType.Int32, id);
                AddInputParameter(ref dbCmd, "@DeletedBy", DbType.Int32, deletedBy);
                DatabaseProvider.ExecuteNonQuery(dbCmd);
            }
        }
        /// <summary>
        /// Returns a new empty entity when no row matches. When several rows come back, the last
        /// one read is kept.
        /// </summary>
        public ExchangeOrganizationUsage Get(int id)
        {
            ExchangeOrganizationUsage domain = new ExchangeOrganizationUsage();
            DbCommand dbCmd = DatabaseProvider.GetSPCommand("spExchangeOrganizationUsageReportGet");
            using (dbCmd)
            {
                AddInputParameter(ref dbCmd, "@Id", DbType.Int32, id);                             
                using (var productReader = DatabaseProvider.GetDataReader(dbCmd))
                {
                    while (productReader.Read())
                    {
                        domain = GetUsersFromReader(productReader);
                    }
                }
            }
            return domain;
        }

        public EntityCollection<ExchangeOrganizationUsage> List(ExchangeOrganizationUsage creteria)
        {
            EntityCollection<ExchangeOrganizationUsage> organizations = new EntityCollection<ExchangeOrganizationUsage>();
            DbCommand dbCmd = DatabaseProvider.GetSPCommand("spExchangeOrganizationUsageReportList");
            using (dbCmd)
            {
                AddInputParameter(ref dbCmd, "@OrderId", DbType.Int32, creteria.OrderId);

                AddInputParameter(ref dbCmd, "@RegistrantId", DbType.Int32, creteria.RegistrantId);
                AddInputParameter(ref dbCmd, "@StartIndex", DbType.Int32, creteria.StartIndex);
                AddInputParameter(ref dbCmd, "@EndIndex", DbType.Int32, creteria.EndIndex);
                AddInputParameter(ref dbCmd, "@OrderBy", DbType.String, creteria.OrderBy);
                AddInputParameter(ref dbCmd, "@TotalRows", DbType.Int32, creteria.TotalRows);

              


                using (IDataReader dataReader = DatabaseProvider.GetDataReader(dbCmd))
                {
                    while (dataReader.Read())
                    {
                        organizations.Add(GetUsersFromReader(dataReader));
                    }
                }
            }

            return organizations;
        }
    }
}
