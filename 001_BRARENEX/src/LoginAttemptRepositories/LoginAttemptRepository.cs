/*
 * Records login attempts through stored procedures. AddOrUpdate sends the IP address, email,
 * registrant, user and attempt count, with no id, and returns the Int32 output @LastAttemptDate.
 * Delete removes by id. Get and List always return null, so callers must check for null.
 */
#region References

using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using BRARENEX.DAL.Core.Base;
using BRARENEX.DAL.Core.Interfaces;
using BRARENEX.Common.Helpers;
using BRARENEX.DAL.Entities;


#endregion

namespace LoginAttemptRepositories
{
    class LoginAttemptRepository : RepositoryBase, IRepository<LoginAttempt>
    {
        public int AddOrUpdate(LoginAttempt attempt)
        {
            DbCommand dbCmd = DatabaseProvider.GetSPCommand("spLoginAttemptAddUpdate");
             AddInputParameter(ref dbCmd, "@IpAddress", DbType.String, attempt.IpAddress);
             AddInputParameter(ref dbCmd, "@Email", DbType.String, attempt.Email);
            AddInputParameter(ref dbCmd, "@RegistrantId", DbType.Int32, attempt.RegistrantId);
            AddInputParameter(ref dbCmd, "@UserId", DbType.Int32, attempt.UserId);
             AddInputParameter(ref dbCmd, "@Attempts", DbType.Int32, attempt.Attempts);
            // @LastAttemptDate is output-only, so it is created directly on the command with
            // Direction set to Output rather than added as an input. It is typed Int32, and the
            // return cast throws if the procedure leaves it DBNull.
            DbParameter lastAttemptParam = dbCmd.CreateParameter();
            lastAttemptParam.ParameterName = "@LastAttemptDate";
            lastAttemptParam.DbType = DbType.Int32;
            lastAttemptParam.Direction = ParameterDirection.Output;
            dbCmd.Parameters.Add(lastAttemptParam);
             DatabaseProvider.ExecuteNonQuery(dbCmd);
            return ((int)GetParameterValue(dbCmd, "@LastAttemptDate"));
        }

        /// <summary>
        /// Ids of zero or less are ignored and nothing is executed.
        /// </summary>
        public void Delete(int id, int deletedBy)
        {
            DbCommand dbCmd;
            if (id > 0)
            {
                dbCmd = DatabaseProvider.GetSPCommand("spLoginAttemptDelete");
                AddInputParameter(ref dbCmd, "@Id", DbType.Int32, id);
                AddInputParameter(ref dbCmd, "@DeletedBy", DbType.Int32, deletedBy);
                DatabaseProvider.ExecuteNonQuery(dbCmd);
            }
        }

        public LoginAttempt Get(int id)
        {
            return null;
        }

        public EntityCollection<LoginAttempt> List(LoginAttempt creteria)
        {
            return null;
        }
    }
}
