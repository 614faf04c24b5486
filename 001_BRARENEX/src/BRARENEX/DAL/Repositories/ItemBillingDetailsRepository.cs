/*
 * Stores and reads item billing lines, each holding an item, a price, a quantity and a total,
 * through stored procedures called by RepositoryBase helpers. AddOrUpdate writes the fields and
 * reads the ItemBillingDetailId back from its own parameter collection. Delete, Get and List each
 * build a fresh collection, so no state is shared between calls.
 */
using BRARENEX.DAL.Core.Base;
using BRARENEX.DAL.Entities;
using System;
using System.Collections.Generic;
using System.Data;

namespace BRARENEX.DAL.Repositories
{
    /// <summary>
    /// Item Billing Details repository, responsible for CRUD operations
    /// </summary>
    public class ItemBillingDetailsRepository : RepositoryBase, Core.Interfaces.IRepository<ItemBillingDetails>
    {
        #region Public Members.

        /// <summary>
        /// Add or update Item billing details
        /// </summary>
        /// <param name="itemBillingDetails">Item Billing Details</param>
        /// <returns>Affectefd row Id</returns>
        public int AddOrUpdate(ItemBillingDetails itemBillingDetails)
        {
            var sqlCommand = "stp_AddOrUpdateItemBillingDetails";

            var parameters = new ParameterCollection();

            // The key is InputOutput: 0 goes in for a new line, and the value the procedure leaves
            // in it is what AddOrUpdate returns.
            parameters.Add(new Parameter { ParameterName = "ItemBillingDetailId", DBType = DbType.Int32, ParameterValue = itemBillingDetails.ItemBillingDetailId, Direction = ParameterDirection.InputOutput });

            parameters.Add(ParameterType.Int32, "ItemId", itemBillingDetails.ItemId);

            parameters.Add(ParameterType.Int32, "PriceId", itemBillingDetails.PriceId);

            parameters.Add(ParameterType.Int32, "Quantity", itemBillingDetails.Quantity);

            // TotalPrice is passed exactly as given; it is not derived here from Quantity or
            // PriceId.
            parameters.Add(ParameterType.Decimal, "TotalPrice", itemBillingDetails.TotalPrice);

            parameters.Add(ParameterType.Boolean, "IsDeleted", itemBillingDetails.IsDeleted);

            // An ItemBillingDetailId of 0 sends CreatedBy. Any other value, including a negative
            // one, sends ModifiedBy. Both take LoggedInUserId.
            if (itemBillingDetails.ItemBillingDetailId == 0)
                parameters.Add(ParameterType.Int32, "CreatedBy", itemBillingDetails.LoggedInUserId);
            else
                parameters.Add(ParameterType.Int32, "ModifiedBy", itemBillingDetails.LoggedInUserId);

            ExecuteNonQueryWithOutput(CommandType.StoredProcedure, sqlCommand, ref parameters);

            // The key is read only after the call, from the ref collection. A null value gives 0,
            // so 0 is also what a caller sees when no key came back.
            return parameters["ItemBillingDetailId"] != null ? Convert.ToInt32(parameters["ItemBillingDetailId"]) : 0;
        }


        /// <summary>
        /// Delete Item billing details
        /// </summary>
        /// <param name="itemBillingDetailId">Item billing detail Id</param>
        public void Delete(int itemBillingDetailId, int deletedBy)
        {
            var sqlCommand = "stp_DeleteItemBillingDetails";

            var parameters = new ParameterCollection();
            // The key and the acting user go to the delete procedure together.
            parameters.Add(ParameterType.Int32, "ItemBillingDetailId", itemBillingDetailId);

            parameters.Add(ParameterType.Int32, "DeletedBy", deletedBy);

            ExecuteNonQuery(CommandType.StoredProcedure, sqlCommand, parameters);
        }


        /// <summary>
        /// Get Item billing details
        /// </summary>
        /// <param name="sourceItemId">Source item Id</param>
        /// <returns>Item billing details</returns>
        public ItemBillingDetails Get(int sourceItemId)
        {
            var sqlCommand = "stp_GetItemBillingDetails";
            var parameters = new ParameterCollection();

            // Get's argument is sent under the name SourceItemId, not ItemBillingDetailId, so the
            // procedure decides what it matches.
            parameters.Add(ParameterType.Int32, "SourceItemId", sourceItemId);

            return ExecuteDataSet(CommandType.StoredProcedure, sqlCommand, parameters).BuildEntity<ItemBillingDetails>();
        }


        /// <summary>
        /// Get Item billing details
        /// </summary>
        /// <param name="creteria">Item billing details</param>
        /// <returns>Item List</returns>
        public BRARENEX.DAL.Core.Base.EntityCollection<BRARENEX.DAL.Entities.ItemBillingDetails> List(BRARENEX.DAL.Entities.ItemBillingDetails creteria)
        {
            var sqlCommand = "stp_GetItemBillingDetails";
            var parameters = new ParameterCollection();

            // This uses the Get procedure with an empty collection, so no SourceItemId is sent,
            // and maps the result set to a collection.
            return ExecuteDataSet(CommandType.StoredProcedure, sqlCommand, parameters).BuildEntities<ItemBillingDetails>();
        }

        #endregion
    }
}
