using BRARENEX.DAL.Core.Base;
using BRARENEX.DAL.Core.Interfaces;
using BRARENEX.DAL.Entities;
using System;
using System.Collections.Generic;
using System.Data;

namespace BRARENEX.DAL.Repositories
{
    /// <summary>
    /// Mailbox sync Repository - Responsible for performing all CRUD operations in the mailbox sync table
    /// </summary>
    public class MailboxSyncRepository : RepositoryBase, IRepository<MailboxSync>
    {
        /// <summary>
        /// Insert or update a entity
        /// </summary>
        /// <param name="messageUser">messageUser</param>
        /// <returns>Entity Id</returns>
        public int AddOrUpdate(MailboxSync messageUser)
        {
            // Insert or update is decided by the procedure from Id: 0 inserts, any other value
            // updates that row.
            var sqlCommand = "stp_AddOrUpdateMailboxSync";

            var parameters = new ParameterCollection();

            parameters.Add(new Parameter { ParameterName = "Id", DBType = DbType.Int32, ParameterValue = messageUser.Id, Direction = ParameterDirection.InputOutput });

            parameters.Add(ParameterType.Int32, "EntityId", messageUser.EntityId);

            // The sizes given to the string parameters (1000 here, 10000 for SyncToken) set the
            // declared parameter length.
            parameters.Add(ParameterType.String, "OwnerEmail", messageUser.OwnerEmail, 1000);

            parameters.Add(ParameterType.Int32, "LastItemCount", messageUser.LastItemCount);

            // DateLastSynced and LastItemCount are stored together, so a later sync can compare
            // against the state saved here.
            parameters.Add(ParameterType.DateTime, "DateLastSynced", messageUser.DateLastSynced);

            parameters.Add(ParameterType.String, "SyncToken", messageUser.SyncToken, 10000);

            parameters.Add(ParameterType.Boolean, "IsDeleted", messageUser.IsDeleted);

            // A new record records the user as CreatedBy; an existing one records them as
            // ModifiedBy.
            if (messageUser.Id == 0)
                parameters.Add(ParameterType.Int32, "CreatedBy", messageUser.LoggedInUserId);
            else
                parameters.Add(ParameterType.Int32, "ModifiedBy", messageUser.LoggedInUserId);



            //// out parameter
            //// output parameter will be received here
            ExecuteNonQueryWithOutput(CommandType.StoredProcedure, sqlCommand, ref parameters);

            // The id comes back through the InputOutput parameter; if it is null the method
            // returns 0.
            return parameters["Id"] != null ? Convert.ToInt32(parameters["Id"]) : 0;
        }

        /// <summary>
        /// Delete Entity
        /// </summary>
        /// <param name="id">Entity Id</param>
        public void Delete(int id, int deletedBy)
        {
            var sqlCommand = "stp_DeleteMailboxSync";

            var parameters = new ParameterCollection();

            // This parameter is named "ID", while Get uses "Id".
            parameters.Add(ParameterType.Int32, "ID", id);
            parameters.Add(ParameterType.Int32, "DeletedBy", deletedBy);

            ExecuteNonQuery(CommandType.StoredProcedure, sqlCommand, parameters);
        }

        /// <summary>
        /// Get the entity details
        /// </summary>
        /// <param name="id">Id</param>
        /// <returns>Details of entity</returns>
        public MailboxSync Get(int id)
        {
            var sqlCommand = "stp_GetMailboxSync";

            var parameters = new ParameterCollection();

            parameters.Add(ParameterType.Int32, "Id", id);

            return ExecuteDataSet(CommandType.StoredProcedure, sqlCommand, parameters).BuildEntity<MailboxSync>();
        }


        /// <summary>
        /// Get the entity details
        /// </summary>
        /// <param name="criteria">Entity inputs</param>
        /// <returns>Details of entity</returns>
        public EntityCollection<MailboxSync> List(MailboxSync criteria)
        {
            // No parameters are sent, so the criteria argument has no effect on what is listed.
            var sqlCommand = "stp_GetMailboxSync";
            var parameters = new ParameterCollection();

            return ExecuteDataSet(CommandType.StoredProcedure, sqlCommand, parameters).BuildEntities<MailboxSync>();
        }
    }
}
