/*
 * Records MAC address entries through stored procedures, each tied to a registrant, a parent and a
 * service, with a host network interface and serial number. Writes go through one add/update
 * procedure whose in/out @Id returns the key. Reads map rows with GetProductFromReader, and Delete
 * acts only on positive ids.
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
    public partial class MacAddressRepository : RepositoryBase, IRepository<MacAddress>
     {
        public int AddOrUpdate(MacAddress obj)
        {
            DbCommand dbCmd = DatabaseProvider.GetSPCommand("spRegMacAddressAddUpdate");
            AddInputParameter(ref dbCmd, "@Id", DbType.Int32, obj.Id);
            dbCmd.Parameters["@Id"].Direction = ParameterDirection.InputOutput;
            AddInputParameter(ref dbCmd, "@Name", DbType.String, obj.Name);
            AddInputParameter(ref dbCmd, "@RegistrantId", DbType.Int32, obj.RegistrantId);
            AddInputParameter(ref dbCmd, "@ParentId", DbType.Int32, obj.ParentId);
            AddInputParameter(ref dbCmd, "@ServiceId", DbType.String, obj.ServiceId);
            AddInputParameter(ref dbCmd, "@HostNetworkInterface", DbType.String, obj.HostNetworkInterface);
            AddInputParameter(ref dbCmd, "@MacAddress", DbType.String, obj.MacAddresses);

            AddInputParameter(ref dbCmd, "@SerialNumber", DbType.String, obj.SerialNumber);
            AddInputParameter(ref dbCmd, "@ModifiedOn", DbType.DateTime, obj.ModifiedOn);
            AddInputParameter(ref dbCmd, "@ModifiedBy", DbType.Int32, obj.ModifiedBy);

            DatabaseProvider.ExecuteNonQuery(dbCmd);
            return ((int)GetParameterValue(dbCmd, "@Id"));
        }

        /// <summary>
        /// Ids of zero or less are ignored without error.
        /// </summary>
        public void Delete(int id, int deletedBy)
        {
            DbCommand dbCmd;
            if (id > 0)
            {
                dbCmd = DatabaseProvider.GetSPCommand("spRegMacAddressDelete");
                AddInputParameter(ref dbCmd, "@Id", DbType.Int32, id);
                AddInputParameter(ref dbCmd, "@DeletedBy", DbType.Int32, deletedBy);
                DatabaseProvider.ExecuteNonQuery(dbCmd);
            }
        }

        /// <summary>
        /// A missing row gives a new empty MacAddress; if several rows are returned, the last one
        /// read is the one kept.
        /// </summary>
        public MacAddress Get(int id)
        {
            MacAddress MacAddress = new MacAddress();
            DbCommand dbCmd = DatabaseProvider.GetSPCommand("spRegMacAddressGet");
            using (dbCmd)
            {
                AddInputParameter(ref dbCmd, "@Id", DbType.Int32, id);
                using (var productReader = DatabaseProvider.GetDataReader(dbCmd))
                {
                    while (productReader.Read())
                    {
                        MacAddress = GetProductFromReader(productReader);
                    }
                }
            }
            return MacAddress;
        }



        public EntityCollection<MacAddress> List(MacAddress creteria)
        {
            EntityCollection<MacAddress> MacAddresss = new EntityCollection<MacAddress>();
            DbCommand dbCmd = DatabaseProvider.GetSPCommand("spRegMacAddressList");
            using (dbCmd)
            {
                AddInputParameter(ref dbCmd, "@RegistrantId", DbType.Int32, creteria.RegistrantId);
                AddInputParameter(ref dbCmd, "@ServiceId", DbType.String, creteria.ServiceId);
                AddInputParameter(ref dbCmd, "@StartIndex", DbType.Int32, creteria.StartIndex);
                AddInputParameter(ref dbCmd, "@EndIndex", DbType.Int32, creteria.EndIndex);
                AddInputParameter(ref dbCmd, "@OrderBy", DbType.String, creteria.OrderBy);
                AddInputParameter(ref dbCmd, "@TotalRows", DbType.Int32, creteria.TotalRows);
                using (IDataReader dataReader = DatabaseProvider.GetDataReader(dbCmd))
                {
                    while (dataReader.Read())
                    {
                        MacAddresss.Add(GetProductFromReader(dataReader));
                    }
                }
            }

            return MacAddresss;
        }
    }
}
