/*
 * Saves UserDevices records through UserDevice_ADD_UPDATE and deletes them through UserDevice_DEL.
 * Both Delete overloads call that procedure with different parameters. The int-based overload
 * sends entity id, type and the logged-in user's email, while the entity-based overload sends only
 * the entity's EntityTypeId and its own UserName. Get and List return null.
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

namespace Repositories.UserDevices
{
    class UserDevicesRepository : RepositoryBase, IRepository<UserDevices>, IRepositoryNew<UserDevices>
    {

        public UserDevices Get(int id)
        {
            return null;
        }

        public int AddOrUpdate(UserDevices entity)
        {
            #region Add or Update record to database
            // Every device field is sent on each call, whether inserting or updating; IpPort goes
            // out as @IPPort.
            SQLParamCollection param = new SQLParamCollection {
                {"@Entity", entity},
                {"@UserName", LoginUserEmail},
                {"@DateTime", entity.DateTime},
                {"@Operator", entity.Operator},
                {"@Longitude", entity.Longitude},
                {"@Latitude", entity.Latitude},
                {"@Speed", entity.Speed},
                {"@Cost",entity.Cost},
                {"@PortName", entity.PortName},
                {"@IPPort", entity.IpPort},
                {"@EngineStatus",entity.EngineStatus},
                 {"@SSID",entity.SSID},
                 {"@SimCard",entity.SimCard },
                 {"@PublicIP",entity.PublicIP }
            };

            // A positive Id is an input for an update; otherwise @Id is an Int32 output for the
            // new row.
            if (entity.Id > 0)
                param.Add("@Id", entity.Id, DbType.Int32);
            else
                param.Add("@Id", 0, DbType.Int32, direction: ParameterDirection.Output);

            ExecuteSPScalar("UserDevice_ADD_UPDATE", CommandType.StoredProcedure, param);
            // Id 0 means insert: the output @Id is parsed from its string form, replaces entity.Id
            // and is returned.
            if(entity.Id == 0)
                entity.Id = int.Parse(param["@Id"].Value.ToString());
            return entity.Id;
            #endregion
        }

        public void Delete(int entityId, int entityTypeId)
        {
            #region Remove record from database

            // execute stored procedure
             ExecuteSP("UserDevice_DEL", CommandType.StoredProcedure, new SQLParamCollection {
                            {"@EntityId", entityId},
                            {"@EntityTypeId", entityTypeId},
                            {"@UserName", LoginUserEmail}});
           

            #endregion
        }

        public void Delete(UserDevices entity)
        {
            #region Remove record from database

            ExecuteSP("UserDevice_DEL", CommandType.StoredProcedure, new SQLParamCollection {
                            {"@EntityTypeId", entity.EntityTypeId},
                            {"@UserName", entity.UserName}});

            #endregion
        }


        /// <summary>
        /// Returns null rather than an empty collection.
        /// </summary>
        public EntityCollection<UserDevices> List(UserDevices entity)
        {
            return null;
        }
    }
}
