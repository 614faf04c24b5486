/*
 * Stores UserBits records. AddOrUpdate writes the entity's bit counts, brand, application type,
 * reporting period and checked date through one stored procedure and returns the row id. Delete
 * removes a row by entity id and type. Get returns null and List returns an empty collection
 * without querying.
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


namespace Repositories.UserBits
{
    class UserBitsRepository : RepositoryBase, IRepository<UserBits>
    {

        public UserBits Get(int id)
        {
                return null;
        }
        
        public int AddOrUpdate(UserBits entity)
        {
            #region Add or Update record to database
            // ReportingPeriod is sent under the name @ReporteringPeriod, which must match the
            // procedure parameter as written.
            SQLParamCollection param = new SQLParamCollection {
                {"@Entity", entity},
                {"@UserName", LoginUserEmail},
                {"@ApplicationType", entity.ApplicationType},
                {"@polyBits", entity.PolyBits},
                {"@Brand", entity.Brand},
                {"@AvailableBits", entity.AvailableBits},
                {"@FullBits",entity.FullBits},
                {"@UsedBits",entity.UsedBits},
                {"@ReporteringPeriod",entity.ReportingPeriod},
                {"@CheckedDate", entity.CheckedDate},
            };

            // A positive Id updates that row; anything else declares @Id as an output for the
            // inserted id.
            if (entity.Id > 0)
                param.Add("@Id", entity.Id, DbType.Int32);
            else
                param.Add("@Id", 0, DbType.Int32, direction: ParameterDirection.Output);

            ExecuteSPScalar("UserBits_ADD_UPDATE", CommandType.StoredProcedure, param);
            // The output id is copied back only for a new entity (Id 0), so after the first save
            // the object carries the id the procedure returned.
            if(entity.Id == 0)
                entity.Id = int.Parse(param["@Id"].Value.ToString());
            return entity.Id;
            #endregion
        }
        
        /// <summary>
        /// No user name is passed here, unlike the add/update path.
        /// </summary>
        public void Delete(int entityId, int entityTypeId)
        {
            #region Remove record from database

            // execute stored procedure
             ExecuteSP("UserBits_DEL", CommandType.StoredProcedure, new SQLParamCollection {
                            {"@EntityId", entityId},
                            {"@EntityTypeId", entityTypeId}});
           

            #endregion
        }
        public EntityCollection<UserBits> List(UserBits entity)
        {
                return new EntityCollection<UserBits>();
        }
        }
}
