/*
 * Persists and reads domain registration rows through stored procedures. Each method builds a
 * command from the provider, binds entity fields as named parameters, and then either executes it
 * or reads rows back. AddOrUpdate uses one procedure for both insert and update, and @Id carries
 * the new key back out. Get and List map rows through GetRegDomainFromReader. There are two delete
 * paths: one by id and user that calls the delete procedure, and one taking the entity that calls
 * a separate remove procedure keyed by id and order.
 */
#region References

using System.Data.Common;
using BRARENEX.Common.Helpers;
using BRARENEX.DAL.Core.Base;
using BRARENEX.DAL.Core.Interfaces;
using BRARENEX.DAL.Entities;
using System;
using System.Data;

#endregion

namespace BRARENEX.DAL.Repositories
{
    public partial class DomainContactsRepository : RepositoryBase, IRepositoryNew<RegDomainContacts>, IRepository<RegDomainContacts>
    {
        public int AddOrUpdate(RegDomainContacts domain)
        {
            DbCommand dbCmd = DatabaseProvider.GetSPCommand("spRegDomainAddUpdate");
            AddInputParameter(ref dbCmd, "@Id", DbType.Int32, domain.id);
            // InputOutput lets the same parameter send the current id in and receive the generated
            // key back; it must be set before execution for the read of @Id after an insert to see
            // the procedure's value.
            dbCmd.Parameters["@Id"].Direction = ParameterDirection.InputOutput;
            AddInputParameter(ref dbCmd, "@RegistrantId", DbType.Int32, domain.registrantid);

            AddInputParameter(ref dbCmd, "@RoleHandle", DbType.String,  domain.RoleHandle);
            AddInputParameter(ref dbCmd, "@DomainName", DbType.String, domain.DomainName);

            AddInputParameter(ref dbCmd, "@OrderId", DbType.Int32, domain.OrderId);
            AddInputParameter(ref dbCmd, "@Extension", DbType.String, domain.Extension);
            AddInputParameter(ref dbCmd, "@Period", DbType.Int32, domain.period);
            AddInputParameter(ref dbCmd, "@StatusId", DbType.Int32, domain.statusid);

            AddInputParameter(ref dbCmd, "@Comments", DbType.String, domain.comments);
            AddInputParameter(ref dbCmd, "@AuthCode", DbType.String, domain.authcode);
            AddInputParameter(ref dbCmd, "@IPAddress", DbType.String, domain.ipaddress);
            AddInputParameter(ref dbCmd, "@IsIDProtection", DbType.Boolean, domain.isIDProtection);

            AddInputParameter(ref dbCmd, "@RegistrarStatus", DbType.Int32, domain.RegistrarStatus);
            AddInputParameter(ref dbCmd, "@RegistrarLockStatus", DbType.String, domain.RegistrarLockStatus);
            AddInputParameter(ref dbCmd, "@RenewalMode", DbType.String, domain.RenewalMode);
            AddInputParameter(ref dbCmd, "@PaymentMethod", DbType.String, domain.PaymentMethod);

            AddInputParameter(ref dbCmd, "@CreatedDate", DbType.DateTime, domain.CreatedDate);
            AddInputParameter(ref dbCmd, "@ExpiryDate", DbType.DateTime, domain.ExpiryDate);

                AddInputParameter(ref dbCmd, "@CreatedBy", DbType.Int32, domain.CreatedBy);
            
            AddInputParameter(ref dbCmd, "@ModifiedBy", DbType.Int32, domain.ModifiedBy);

            // driveMapping is the same reference as domain, not a copy, so assigning its id also
            // sets domain.id.
            RegDomainContacts driveMapping = domain;
            // Zero marks a new row. Any other value, including a negative one, takes the update
            // branch and the id is returned unchanged.
            if (domain.id == 0)
            {

                DatabaseProvider.ExecuteNonQuery(dbCmd);
                // The unboxing cast throws if the procedure leaves @Id as DBNull or as a non-Int32
                // value. Example: an insert that creates key 57 sets domain.id to 57 and returns
                // 57.
                driveMapping.id = ((int)GetParameterValue(dbCmd, "@Id"));
            }
            else
            {
                DatabaseProvider.ExecuteNonQuery(dbCmd);
            }

            return driveMapping.id;
        }

        /// <summary>
        /// Ids of zero or less are ignored silently: no command is built and nothing is executed.
        /// </summary>
        public void Delete(int id, int deletedBy)
        {
            DbCommand dbCmd;
            if (id > 0)
            {
                dbCmd = DatabaseProvider.GetSPCommand("spRegDomainDelete");
                AddInputParameter(ref dbCmd, "@Id", DbType.Int32, id);
                AddInputParameter(ref dbCmd, "@DeletedBy", DbType.Int32, deletedBy);
                DatabaseProvider.ExecuteNonQuery(dbCmd);
            }
        }

        /// <summary>
        /// Starts from an empty entity, so a missing id yields a blank object rather than null. If
        /// the procedure returns several rows, each overwrites the previous one, so the final row
        /// wins.
        /// </summary>
        public RegDomainContacts Get(int id)
        {
            RegDomainContacts domain = new RegDomainContacts();
            
            DbCommand dbCmd = DatabaseProvider.GetSPCommand("spRegDomainGet");
            using (dbCmd)
            {
                AddInputParameter(ref dbCmd, "@Id", DbType.Int32, id);
                using (var productReader = DatabaseProvider.GetDataReader(dbCmd))
                {
                    while (productReader.Read())
                    {
                        domain = GetRegDomainFromReader(productReader);
                    }
                }
            }
            return domain;
        }

        public EntityCollection<RegDomainContacts> List(RegDomainContacts creteria)
        {
            EntityCollection<RegDomainContacts> optionalFeatures =
                new EntityCollection<RegDomainContacts>();
            DbCommand dbCmd = DatabaseProvider.GetSPCommand("spRegDomainList");
            using (dbCmd)
            {
                AddInputParameter(ref dbCmd, "@DomainName", DbType.String, creteria.DomainName);
                AddInputParameter(ref dbCmd, "@Extension", DbType.String, creteria.Extension);
                AddInputParameter(ref dbCmd, "@OrderId", DbType.Int32, creteria.OrderId);
                AddInputParameter(ref dbCmd, "@RegistrantId", DbType.Int32, creteria.registrantid);
                AddInputParameter(ref dbCmd, "@StatusId", DbType.Int32, creteria.statusid);
                AddInputParameter(ref dbCmd, "@StartIndex", DbType.Int32, creteria.StartIndex);
                AddInputParameter(ref dbCmd, "@EndIndex", DbType.Int32, creteria.EndIndex);
                AddInputParameter(ref dbCmd, "@OrderBy", DbType.String, creteria.OrderBy);
                AddInputParameter(ref dbCmd, "@TotalRows", DbType.Int32, creteria.TotalRows);
                using (IDataReader dataReader = DatabaseProvider.GetDataReader(dbCmd))
                {
                    while (dataReader.Read())
                    {
                        optionalFeatures.Add(GetRegDomainFromReader(dataReader));
                    }
                }
            }

            return optionalFeatures;
        }

        #region IRepository Members


        /// <summary>
        /// Unlike Delete(int, int), this calls a different procedure and has no id guard. It also
        /// passes OrderId and records the entity's ModifiedBy as the deleting user.
        /// </summary>
        public void Delete(RegDomainContacts input)
        {
            DbCommand dbCmd = DatabaseProvider.GetSPCommand("spRegDomainRemove");
            AddInputParameter(ref dbCmd, "@Id", DbType.Int32, input.id);
            AddInputParameter(ref dbCmd, "@OrderId", DbType.Int32, input.OrderId);
            AddInputParameter(ref dbCmd, "@DeletedBy", DbType.Int32, input.ModifiedBy);
            DatabaseProvider.ExecuteNonQuery(dbCmd);
        }

        #endregion
    }
}
