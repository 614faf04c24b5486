using BRARENEX.Workflow.Apis.Models.AddOns;
using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Transactions.Interfaces
{
    /// <summary>
    /// Add-on operations keyed by the sold add-on id. DeleteAddon and UpdateAddonQuantity also take
    /// the API user id and return a SoldAddonStatusDto. GetAddonDetails and GetSoldAddonDetails
    /// take the same id but return different DTO types.
    /// </summary>
    public interface IAddOnsTransaction
    {
        /// <summary>
        /// This method 
        ///     1- pushes the incoming request for Sell Addon to the underlying data layer
        /// </summary>
        /// <param name="addOn">Add On Details</param>
        /// <returns>returns Add On Details</returns>
        SellAddonDto SellAddon(SellAddonDto addOn);

        /// <summary>
        /// This Method
        ///     1- pushes the incoming request for getting Sold Addons to the underlying data layer
        /// </summary>
        /// <param name="addOns">Sold Addon Details</param>
        /// <returns>returns Sold Addon Details</returns>
        SellAddonsDto GetAllAddons(SellAddonSearchDto addOns);

        /// <summary>
        /// This Method
        ///     1- pushes the incoming request for Deleting a Addon to the underlying data layer
        /// </summary>
        /// <param name="addonId">Id of the AddOn to delete</param>
        /// <param name="apiUserId">API userId</param>
        /// <returns>Action ID</returns>
        SoldAddonStatusDto DeleteAddon(int addonId, int apiUserId);

        /// <summary>
        /// This Method
        /// --OK 1.2.16
        /// </summary>
        /// <param name="soldAddOnId">ID of the sold addon</param>
        /// <returns>Sold AddOn details</returns>
        SellAddonDto GetAddonDetails(int soldAddOnId);

        /// <summary>
        ///--OK 1.2.16
        /// </summary>
        /// <param name="soldAddOnId">ID of the sold addon</param>
        /// <returns>Sold AddOn details</returns>
        SoldAddOnDto GetSoldAddonDetails(int soldAddOnId);

        /// <summary>
        /// This Method
        ///     1- pushes the incoming request for updating SoldAddOn to the underlying data layer
        /// </summary>
        /// <param name="soldplanaddon">AddOn Details</param>
        /// <returns>Sold AddOn details</returns>
        StatusDto UpdateSoldAddOn(AddUpdateSoldAddOnDto soldplanaddon);

        /// <summary>
        /// This methos updates the quantity of the sold AddOn
        /// </summary>
        /// <param name="addonId"></param>
        /// <param name="quantity"></param>
        /// <param name="apiUserId"></param>
        /// <returns>SoldAddonStatusDto</returns>
        SoldAddonStatusDto UpdateAddonQuantity(int addonId, int quantity, int apiUserId);

        // As AddOnsController calls them
        /// <summary>Sells the add-on (a resource) to the sold plan's customer and bills it on a new invoice.</summary>
        AddOnSellDetails SellAddOn(int addOnId, int conditionalApiUserId, int quantity, int? soldPlanId, int? siteId);

        SellAddonsDto GetAllSoldAddOns(SellAddonSearchDto searchDto);

        /// <summary>Null when there is no such sold add-on.</summary>
        SoldAddOnDto GetSoldAddOnDetails(int soldAddOnId, int apiUserId);

        bool CanUpdateSoldAddon(int soldAddOnId, int apiUserId);

        bool CanDeleteSoldAddon(int soldAddOnId, int apiUserId);

        void UpdateSoldAddOn(BRARENEX.Common.WebApi.Models.UpdateSoldAddOnRequestDto soldAddOn);

        void DeleteSoldAddon(int soldAddOnId);
    }
}
