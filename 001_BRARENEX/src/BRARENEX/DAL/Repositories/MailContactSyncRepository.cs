/*
 * Writes and reads records that pair local contact fields with remote contact fields, along with
 * URLs and a sync time, by calling stored procedures through RepositoryBase helpers. AddOrUpdate
 * sends every field and returns the key read back from the collection it passed by ref. Delete,
 * Get and List each build their own parameters, so the calls share no state.
 */
using BRARENEX.DAL.Core.Base;
using BRARENEX.DAL.Core.Interfaces;
using BRARENEX.DAL.Entities;
using System;
using System.Collections.Generic;
using System.Data;

namespace BRARENEX.DAL.Repositories
{
    /// <summary>
    /// Mail contact sync Repository - Responsible for performing all CRUD operations in the mail contact sync table
    /// </summary>
    public class MailContactSyncRepository : RepositoryBase, IRepository<MailContactSync>
    {
        /// <summary>
        /// Insert or update a entity
        /// </summary>
        /// <param name="messageUser">messageUser</param>
        /// <returns>Entity Id</returns>
        public int AddOrUpdate(MailContactSync messageUser)
        {
            var sqlCommand = "stp_AddOrUpdateMailContactSync";

            var parameters = new ParameterCollection();

            // The parameter named messageUser is a MailContactSync. Its Id goes in as InputOutput
            // so the procedure can write the key back, and 0 marks a new row.
            parameters.Add(new Parameter { ParameterName = "Id", DBType = DbType.Int32, ParameterValue = messageUser.Id, Direction = ParameterDirection.InputOutput });

            parameters.Add(ParameterType.Int32, "LocalContactOwnerId", messageUser.LocalContactOwnerId);

            parameters.Add(ParameterType.Int32, "LocalContactAddId", messageUser.LocalContactAddId);

            parameters.Add(ParameterType.String, "LocalContactURL", messageUser.LocalContactURL, 1000);

            // RemoteContactID and RemoteContactAddId are sent as strings of size 1000, while the
            // local ids are Int32.
            parameters.Add(ParameterType.String, "RemoteContactID", messageUser.RemoteContactID, 1000);

            parameters.Add(ParameterType.String, "RemoteContactAddId", messageUser.RemoteContactAddId, 1000);

            parameters.Add(ParameterType.String, "RemoteContactURL", messageUser.RemoteContactURL, 1000);

            parameters.Add(ParameterType.DateTime, "DateSynced", messageUser.DateSynced);

            parameters.Add(ParameterType.Boolean, "IsDeleted", messageUser.IsDeleted);
            
            // Id 0 sends CreatedBy, and any other Id sends ModifiedBy; only one of the two is ever
            // in the collection.
            if (messageUser.Id == 0)
                parameters.Add(ParameterType.Int32, "CreatedBy", messageUser.LoggedInUserId);
            else
                parameters.Add(ParameterType.Int32, "ModifiedBy", messageUser.LoggedInUserId);
            
            //// out parameter
            //// output parameter will be received here
            ExecuteNonQueryWithOutput(CommandType.StoredProcedure, sqlCommand, ref parameters);

            // The key is read after the call from the ref collection. A null value returns 0;
            // otherwise the stored key is converted, so a written-back 15 returns 15.
            return parameters["Id"] != null ? Convert.ToInt32(parameters["Id"]) : 0;
        }

        /// <summary>
        /// Delete Entity
        /// </summary>
        /// <param name="id">Entity Id</param>
        public void Delete(int id, int deletedBy)
        {
            var sqlCommand = "stp_DeleteMailContactSync";

            var parameters = new ParameterCollection();

            // Delete sends the key under the name ID, with the acting user as DeletedBy.
            parameters.Add(ParameterType.Int32, "ID", id);
            parameters.Add(ParameterType.Int32, "DeletedBy", deletedBy);

            ExecuteNonQuery(CommandType.StoredProcedure, sqlCommand, parameters);
        }

        /// <summary>
        /// Get the entity details
        /// </summary>
        /// <param name="id">Id</param>
        /// <returns>Details of entity</returns>
        public MailContactSync Get(int id)
        {
            var sqlCommand = "stp_GetMailContactSync";

            var parameters = new ParameterCollection();

            parameters.Add(ParameterType.Int32, "Id", id);

            // BuildEntity turns the read procedure's result into a single MailContactSync.
            return ExecuteDataSet(CommandType.StoredProcedure, sqlCommand, parameters).BuildEntity<MailContactSync>();
        }


        /// <summary>
        /// Get the entity details
        /// </summary>
        /// <param name="criteria">Entity inputs</param>
        /// <returns>Details of entity</returns>
        public EntityCollection<MailContactSync> List(MailContactSync criteria)
        {
            var sqlCommand = "stp_GetMailContactSync";
            var parameters = new ParameterCollection();

            // The read procedure is called with no parameters, and its result set is mapped to a
            // collection.
            return ExecuteDataSet(CommandType.StoredProcedure, sqlCommand, parameters).BuildEntities<MailContactSync>();
        }
    }
}
