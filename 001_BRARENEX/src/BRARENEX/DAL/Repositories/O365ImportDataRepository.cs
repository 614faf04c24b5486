/*
 * Tracks O365 import records per order through stored procedures: mailbox counts, storage usage,
 * configuration text and an integer status. AddOrUpdate sends the whole record and returns the key
 * from the in/out @Id parameter. Get and List map rows with GetProductFromReader, and Delete runs
 * only for positive ids.
 */
#region References


using System.Data;
using System.Data.Common;
using BRARENEX.Common.Helpers;
using BRARENEX.DAL.Core.Base;
using BRARENEX.DAL.Core.Interfaces;
using BRARENEX.DAL.Entities;

#endregion

namespace BRARENEX.DAL.Repositories
{
    public partial class O365ImportDataRepository : RepositoryBase, IRepository<O365ImportData>
     {
        public int AddOrUpdate(O365ImportData obj)
        {
            DbCommand dbCmd = DatabaseProvider.GetSPCommand("spO365ImportDataAddUpdate");
            AddInputParameter(ref dbCmd, "@Id", DbType.Int32, obj.Id);
            dbCmd.Parameters["@Id"].Direction = ParameterDirection.InputOutput;
            AddInputParameter(ref dbCmd, "@OrderId", DbType.Int32, obj.OrderId);
            AddInputParameter(ref dbCmd, "@TotalMailBoxesNo", DbType.Int32, obj.TotalMailBoxesNo);
            AddInputParameter(ref dbCmd, "@AssignedMailBoxesNo", DbType.Int32, obj.AssignedMailBoxesNo);
            AddInputParameter(ref dbCmd, "@PendingMailBoxesNo", DbType.Int32, obj.PendingMailBoxesNo);
            AddInputParameter(ref dbCmd, "@TotalUsageStorage", DbType.String, obj.TotalUsageStorage);
            AddInputParameter(ref dbCmd, "@IsActiveDirectory", DbType.Boolean, obj.IsActiveDirectory);
            AddInputParameter(ref dbCmd, "@ContactsConfiguration", DbType.String, obj.ContactsConfiguration);
            AddInputParameter(ref dbCmd, "@UsernameConfiguration", DbType.String, obj.UsernameConfiguration);
            AddInputParameter(ref dbCmd, "@MailboxesToBeProcessed", DbType.String, obj.MailboxesToBeProcessed);
            AddInputParameter(ref dbCmd, "@AssignSharedMailBox", DbType.String, obj.AssignSharedMailBox);
            AddInputParameter(ref dbCmd, "@Status", DbType.Int32, obj.Status);
            AddInputParameter(ref dbCmd, "@CreatedOn", DbType.DateTime, obj.CreatedOn);
            AddInputParameter(ref dbCmd, "@CreatedBy", DbType.Int32, obj.CreatedBy);
            AddInputParameter(ref dbCmd, "@ModifiedOn", DbType.DateTime, obj.ModifiedOn);
            AddInputParameter(ref dbCmd, "@ModifiedBy", DbType.Int32, obj.ModifiedBy);
            DatabaseProvider.ExecuteNonQuery(dbCmd);
            return ((int)GetParameterValue(dbCmd, "@Id"));
        }

        /// <summary>
        /// Ids of zero or less are skipped with no command built and no error.
        /// </summary>
        public void Delete(int id, int deletedBy)
        {
            DbCommand dbCmd;
            if (id > 0)
            {
                dbCmd = DatabaseProvider.GetSPCommand("spO365ImportDataDelete");
                AddInputParameter(ref dbCmd, "@Id", DbType.Int32, id);
                AddInputParameter(ref dbCmd, "@DeletedBy", DbType.Int32, deletedBy);
                DatabaseProvider.ExecuteNonQuery(dbCmd);
            }
        }

        /// <summary>
        /// Returns a new empty object when no row matches; with several rows, each overwrites the
        /// previous one and the last wins.
        /// </summary>
        public O365ImportData Get(int id)
        {
            O365ImportData O365ImportData = new O365ImportData();
            DbCommand dbCmd = DatabaseProvider.GetSPCommand("spO365ImportDataGet");
            using (dbCmd)
            {
                AddInputParameter(ref dbCmd, "@Id", DbType.Int32, id);
                using (var productReader = DatabaseProvider.GetDataReader(dbCmd))
                {
                    while (productReader.Read())
                    {
                        O365ImportData = GetProductFromReader(productReader);
                    }
                }
            }
            return O365ImportData;
        }



        public EntityCollection<O365ImportData> List(O365ImportData creteria)
        {
            EntityCollection<O365ImportData> O365ImportDatas = new EntityCollection<O365ImportData>();
            DbCommand dbCmd = DatabaseProvider.GetSPCommand("spO365ImportDataList");
            using (dbCmd)
            {
                AddInputParameter(ref dbCmd, "@OrderId", DbType.Int32, creteria.OrderId);
                AddInputParameter(ref dbCmd, "@StartIndex", DbType.Int32, creteria.StartIndex);
                AddInputParameter(ref dbCmd, "@EndIndex", DbType.Int32, creteria.EndIndex);
                AddInputParameter(ref dbCmd, "@OrderBy", DbType.String, creteria.OrderBy);
                AddInputParameter(ref dbCmd, "@TotalRows", DbType.Int32, creteria.TotalRows);
                using (IDataReader dataReader = DatabaseProvider.GetDataReader(dbCmd))
                {
                    while (dataReader.Read())
                    {
                        O365ImportDatas.Add(GetProductFromReader(dataReader));
                    }
                }
            }

            return O365ImportDatas;
        }
    }
}
