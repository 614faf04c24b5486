/*
 * Persists TwoFASetting records through stored procedures, tagging each write with the logged-in
 * user's email. AddOrUpdate sends every setting field in one parameter collection and Delete
 * removes a row by entity id and type. Get and List both return null, so reads do not go through
 * this class.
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

namespace Repositories.TwoFA
{
    class TwoFASettingRepository : RepositoryBase, IRepository<TwoFASetting>
    {

        public TwoFASetting Get(int id)
        {
            return null;
        }

        public int AddOrUpdate(TwoFASetting entity)
        {
            #region Add or Update record to database
            SQLParamCollection param = new SQLParamCollection
            {
                {"@Entity", entity},
                {"@UserName", LoginUserEmail},
                {"@IsActive", entity.IsActive},
                {"@Platform", entity.Platform},
                {"@Username", entity.Username},
                {"@Password", entity.Password},
                {"@Email", entity.Email},
                {"@APIKey", entity.APIKey},
                {"@APISecret", entity.APISecret},
                {"@UseAccountUsernamePassword", entity.UseAccountUsernamePassword}
            };

            // A positive Id is sent as an input so that row is updated; otherwise @Id is declared
            // as an Int32 output so the procedure can hand back the new row's id.
            if (entity.Id > 0)
                param.Add("@Id", entity.Id, DbType.Int32);
            else
                param.Add("@Id", 0, DbType.Int32, direction: ParameterDirection.Output);

            // The output parameter only holds its value after this call, so reading @Id must come
            // after it.
            ExecuteSPScalar("TwoFASetting_ADD_UPDATE", CommandType.StoredProcedure, param);
            // Only a new entity (Id 0) has the output parsed and written into entity.Id, so the
            // caller's object carries the inserted id; e.g. an output of 17 makes both entity.Id
            // and the return value 17.
            if(entity.Id == 0)
                entity.Id = int.Parse(param["@Id"].Value.ToString());
            return entity.Id;
            #endregion
        }

        public void Delete(int entityId, int entityTypeId)
        {
            #region Remove record from database

            // execute stored procedure
             ExecuteSP("TwoFASetting_DEL", CommandType.StoredProcedure, new SQLParamCollection {
                            {"@EntityId", entityId},
                            {"@EntityTypeId", entityTypeId},
                            {"@UserName", LoginUserEmail}});
           

            #endregion
        }
        /// <summary>
        /// This returns null rather than an empty collection, so callers must check for null before
        /// enumerating.
        /// </summary>
        public EntityCollection<TwoFASetting> List(TwoFASetting entity)
        {
            return null;
        }
    }
}
