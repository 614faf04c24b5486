/*
 * Writes and reads distribution list records, which carry name parts, addresses, notes, an owner
 * address and a change key, through stored procedures called by RepositoryBase helpers.
 * AddOrUpdate sends each field and returns the key the procedure leaves in the InputOutput Id
 * parameter. Get reads one entity by Id, and List reads a collection scoped by the criteria's
 * UserLoginId. Delete sends the key with the acting user. Every method builds its own parameter
 * collection, so calls share no state and can run in any order.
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
    /// Distribution list Repository - Responsible for performing all CRUD operations in the distribution list table
    /// </summary>
    public class O365DistributionListRepository : RepositoryBase, IRepository<O365DistributionList>
    {
        /// <summary>
        /// Insert or update a entity
        /// </summary>
        /// <param name="obj">Distribution list</param>
        /// <returns>Entity Id</returns>
        public int AddOrUpdate(O365DistributionList obj)
        {
            var sqlCommand = "stp_AddOrUpdateO365DistributionList";

            var parameters = new ParameterCollection();

            // Id is both input and output: 0 marks a new list, and the procedure's key comes back
            // through the same parameter.
            parameters.Add(new Parameter { ParameterName = "Id", DBType = DbType.Int32, ParameterValue = obj.Id, Direction = ParameterDirection.InputOutput });

            // Sizes follow each field: 1024 for Name and DisplayName, 512 for name parts,
            // addresses and company names, and 2048 for Description and Notes.
            parameters.Add(ParameterType.String, "Name", obj.Name, 1024);

            parameters.Add(ParameterType.String, "DisplayName", obj.DisplayName, 1024);

            parameters.Add(ParameterType.String, "FirstName", obj.FirstName, 512);

            parameters.Add(ParameterType.String, "LastName", obj.LastName, 512);

            parameters.Add(ParameterType.String, "FirstNamePhonetic", obj.FirstNamePhonetic, 512);

            parameters.Add(ParameterType.String, "LastNamePhonetic", obj.LastNamePhonetic, 512);

            parameters.Add(ParameterType.String, "NickName", obj.NickName, 512);

            parameters.Add(ParameterType.String, "Suffix", obj.Suffix, 512);

            parameters.Add(ParameterType.String, "Prefix", obj.Prefix, 512);

            parameters.Add(ParameterType.String, "MiddleName", obj.MiddleName, 512);

            parameters.Add(ParameterType.String, "EmailAddress", obj.EmailAddress, 512);

            parameters.Add(ParameterType.String, "Description", obj.Description, 2048);

            parameters.Add(ParameterType.String, "Alias", obj.Alias, 512);

            parameters.Add(ParameterType.String, "Notes", obj.Notes, 2048);

            parameters.Add(ParameterType.String, "OwnerEmailAddress", obj.OwnerEmailAddress, 512);

            parameters.Add(ParameterType.String, "YomiCompanyName", obj.YomiCompanyName, 512);

            parameters.Add(ParameterType.String, "CompanyName", obj.CompanyName, 512);

            // UserLoginId is stored with the list and is also the filter that List sends below.
            parameters.Add(ParameterType.Int32, "UserLoginId", obj.UserLoginId);

            parameters.Add(ParameterType.DateTime, "ModifiedDateTime", obj.ModifiedDateTime);

            // ModifiedDateTime and ChangeKey are passed as given; nothing here compares them with
            // stored values.
            parameters.Add(ParameterType.String, "ChangeKey", obj.ChangeKey,512);

            parameters.Add(ParameterType.Boolean, "IsDeleted", obj.IsDeleted);

            // Key 0 sends CreatedBy, and any other key sends ModifiedBy; both take LoggedInUserId.
            if (obj.Id == 0)
                parameters.Add(ParameterType.Int32, "CreatedBy", obj.LoggedInUserId);
            else
                parameters.Add(ParameterType.Int32, "ModifiedBy", obj.LoggedInUserId);

            //// output parameter will be received here
            ExecuteNonQueryWithOutput(CommandType.StoredProcedure, sqlCommand, ref parameters);

            // The key is read after the ref call. Null yields 0; otherwise the stored key is
            // converted, so 27 comes back as 27.
            return parameters["Id"] != null ? Convert.ToInt32(parameters["Id"]) : 0;
        }

        /// <summary>
        /// Delete a entity
        /// </summary>
        /// <param name="id">Entity Id</param>
        public void Delete(int id, int deletedBy)
        {
            var sqlCommand = "stp_DeleteO365DistributionList";
            var parameters = new ParameterCollection();
            // The delete procedure receives the key and the acting user as DeletedBy.
            parameters.Add(ParameterType.Int32, "Id", id);
            parameters.Add(ParameterType.Int32, "DeletedBy", deletedBy);

            ExecuteNonQuery(CommandType.StoredProcedure, sqlCommand, parameters);
        }

        /// <summary>
        /// Get the details of the entity
        /// </summary>
        /// <param name="id">Entity Id</param>
        /// <returns>Entity object</returns>
        public O365DistributionList Get(int id)
        {
            var sqlCommand = "stp_GetO365DistributionList";
            var parameters = new ParameterCollection();
            parameters.Add(ParameterType.Int32, "Id", id);

            // BuildEntity maps the result of the Id lookup to one entity.
            return ExecuteDataSet(CommandType.StoredProcedure, sqlCommand, parameters).BuildEntity<O365DistributionList>();
        }


        /// <summary>
        /// Get the collection of distribution lists
        /// </summary>
        /// <returns>Collection of distribution lists</returns>
        public EntityCollection<O365DistributionList> List(O365DistributionList creteria)
        {
            var sqlCommand = "stp_GetO365DistributionList";
            var parameters = new ParameterCollection();
            // Unlike the List methods above, this one passes a filter. creteria must not be null,
            // because UserLoginId is read from it before the call.
            parameters.Add(ParameterType.Int32, "UserLoginId", creteria.UserLoginId);
            return ExecuteDataSet(CommandType.StoredProcedure, sqlCommand, parameters).BuildEntities<O365DistributionList>();
        }
    }
}
