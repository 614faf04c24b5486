/*
 * Stores and reads an item's recurring duration and price through stored procedures called by
 * RepositoryBase helpers. AddOrUpdate sends the fields and returns the key read back from its
 * parameter collection. Delete sends the key with the acting user. Get maps one result to an
 * entity, and List maps a result set to a collection. Each call builds its own parameters, so no
 * call depends on another.
 */
using BRARENEX.DAL.Core.Base;
using BRARENEX.DAL.Entities;
using System;
using System.Collections.Generic;
using System.Data;

namespace BRARENEX.DAL.Repositories
{
    /// <summary>
    /// Item recurring duration repository, responsible for CRUD operations
    /// </summary>
    public class ItemRecurringDurationsRepository : RepositoryBase, Core.Interfaces.IRepository<ItemRecurringDurations>
    {
        #region Public Members.

        /// <summary>
        /// Add or update Item recurring duration
        /// </summary>
        /// <param name="itemRecurringDurations">Item recurring duration Entity</param>
        /// <returns>Affectefd row Id</returns>
        public int AddOrUpdate(ItemRecurringDurations itemRecurringDurations)
        {
            var sqlCommand = "stp_AddOrUpdateItemRecurringDurations";

            var parameters = new ParameterCollection();

            // InputOutput lets the same parameter carry the current key in and bring the
            // procedure's key back; 0 marks a new record.
            parameters.Add(new Parameter { ParameterName = "ItemRecurringDurationId", DBType = DbType.Int32, ParameterValue = itemRecurringDurations.ItemRecurringDurationId, Direction = ParameterDirection.InputOutput });

            parameters.Add(ParameterType.Int32, "ItemId", itemRecurringDurations.ItemId);

            parameters.Add(ParameterType.Int32, "ItemDuration", itemRecurringDurations.ItemDuration);

            parameters.Add(ParameterType.Int32, "Price", itemRecurringDurations.Price);

            // IsDeleted is written along with the other fields, so an update can also change this
            // flag.
            parameters.Add(ParameterType.Boolean, "IsDeleted", itemRecurringDurations.IsDeleted);

            // This picks the audit column. Key 0 sends CreatedBy, and any other key sends
            // ModifiedBy; for example, key 12 with LoggedInUserId 3 sends ModifiedBy = 3.
            if (itemRecurringDurations.ItemRecurringDurationId == 0)
                parameters.Add(ParameterType.Int32, "CreatedBy", itemRecurringDurations.LoggedInUserId);
            else
                parameters.Add(ParameterType.Int32, "ModifiedBy", itemRecurringDurations.LoggedInUserId);

            ExecuteNonQueryWithOutput(CommandType.StoredProcedure, sqlCommand, ref parameters);

            // The key is read from the ref collection after the call. Null gives 0; otherwise
            // Convert.ToInt32 turns the stored value into the returned Id.
            return parameters["ItemRecurringDurationId"] != null ? Convert.ToInt32(parameters["ItemRecurringDurationId"]) : 0;
        }


        /// <summary>
        /// Delete Iiem Recurring duration
        /// </summary>
        /// <param name="itemRecurringDurationId">Item recurring duration Id</param>
        public void Delete(int itemRecurringDurationId, int deletedBy)
        {
            var sqlCommand = "stp_DeleteItemRecurringDurations";

            var parameters = new ParameterCollection();
            // Delete sends the key under the same name AddOrUpdate uses, together with DeletedBy.
            parameters.Add(ParameterType.Int32, "ItemRecurringDurationId", itemRecurringDurationId);

            parameters.Add(ParameterType.Int32, "DeletedBy", deletedBy);

            ExecuteNonQuery(CommandType.StoredProcedure, sqlCommand, parameters);
        }


        /// <summary>
        /// Get Item recurring durations
        /// </summary>
        /// <param name="itemRecurringDurationId">Item recurring duration Id</param>
        /// <returns>Item recurring duration</returns>
        public ItemRecurringDurations Get(int itemRecurringDurationId)
        {
            var sqlCommand = "stp_GetItemRecurringDurations";
            var parameters = new ParameterCollection();

            // Get filters by ItemRecurringDurationId, and BuildEntity maps the result to one
            // entity.
            parameters.Add(ParameterType.Int32, "ItemRecurringDurationId", itemRecurringDurationId);

            return ExecuteDataSet(CommandType.StoredProcedure, sqlCommand, parameters).BuildEntity<ItemRecurringDurations>();
        }

        /// <summary>
        /// Get Item recurring durations
        /// </summary>
        /// <param name="creteria">Item recurring duration</param>
        /// <returns>Item List</returns>
        public BRARENEX.DAL.Core.Base.EntityCollection<BRARENEX.DAL.Entities.ItemRecurringDurations> List(BRARENEX.DAL.Entities.ItemRecurringDurations creteria)
        {
            var sqlCommand = "stp_GetItemRecurringDurations";
            var parameters = new ParameterCollection();

            // This calls the same procedure as Get with an empty parameter collection;
            // BuildEntities maps the result set to a collection.
            return ExecuteDataSet(CommandType.StoredProcedure, sqlCommand, parameters).BuildEntities<ItemRecurringDurations>();
        }

        #endregion
    }
}
