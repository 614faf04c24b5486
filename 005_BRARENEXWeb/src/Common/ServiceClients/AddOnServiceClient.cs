/*
 * Wraps the API's sold-addons routes so the pages can list, add, update, delete and read sold
 * add-ons. Each method builds the ASCII bytes of a fixed string and the JSON accept value. It then
 * passes a route string that starts with the HTTP verb, plus any model, to GetContent, Add or
 * Delete from ServiceClientBase, and returns that answer unchanged. Nothing is kept between calls,
 * so the methods can be called in any order.
 */
using System.Text;
using BRARENEX.Web.Models.AddOns;
using BRARENEX.Web.Models.Shared;

namespace BRARENEX.Web.Common.ServiceClients
{
    public class AddOnServiceClient : ServiceClientBase
    {
        #region GetAllAddOns
        /// <summary>
        /// Search filters travel in the query string.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public SellAddonsModel GetAllSoldAddOns(SellAddonSearchModel model)
        {
            // The bytes are rebuilt on every call and go in as the last argument of the base
            // helper, after the accept value, the same way in each method of this class.
            byte[] byteArray = Encoding.ASCII.GetBytes("API_USERNAME:API_PASSWORD");
            var accept = "application/json";
            return GetContent<SellAddonSearchModel, SellAddonsModel>("GET sold-addons", model, accept, byteArray);
        }
        #endregion

        #region AddAddons
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public StatusModel AddAddon(SellAddOnModel resourceDetail)
        {
            byte[] byteArray = Encoding.ASCII.GetBytes("API_USERNAME:API_PASSWORD");
            var accept = "application/json";
            // Creation goes through Add rather than GetContent; the whole model is the POST body
            // and the API's StatusModel comes back as is.
            return Add<SellAddOnModel, StatusModel>("POST sold-addons", resourceDetail, accept, byteArray);
        }
        #endregion

        #region Add And UpdateAddons
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public StatusModel UpdateAddon(SellAddOnModel resourceDetail)
        {
            byte[] byteArray = Encoding.ASCII.GetBytes("API_USERNAME:API_PASSWORD");
            var accept = "application/json";
            // The id sits in both the path and the body; with SoldAddOnId = 5 the route is "PUT
            // sold-addons/5".
            return GetContent<SellAddOnModel, StatusModel>("PUT sold-addons/" + resourceDetail.SoldAddOnId, resourceDetail, accept, byteArray);
        }
        #endregion
        #region UpdateSoldAddon
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public StatusModel UpdateSoldAddon(AddUpdateSoldAddOnModel resourceDetail)
        {
            byte[] byteArray = Encoding.ASCII.GetBytes("API_USERNAME:API_PASSWORD");
            var accept = "application/json";
            // Same route as UpdateAddon, but the body is an AddUpdateSoldAddOnModel, so callers
            // can send a different shape to one endpoint.
            return GetContent<AddUpdateSoldAddOnModel, StatusModel>("PUT sold-addons/" + resourceDetail.SoldAddOnId, resourceDetail, accept, byteArray);
        }
        #endregion

        #region DeleteAddon
        /// <summary>
        /// With addOnId = 3 the path is "sold-addons/3".
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public StatusModel DeleteAddon(int addOnId)
        {
            byte[] byteArray = Encoding.ASCII.GetBytes("API_USERNAME:API_PASSWORD");
            var accept = "application/json";
            return Delete("DELETE sold-addons/" + addOnId.ToString(), accept, byteArray);
        }
        #endregion

        #region GetAddonDetail
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public SoldAddOnModel GetSoldAddonDetail(int addOnId)
        {
            byte[] byteArray = Encoding.ASCII.GetBytes("API_USERNAME:API_PASSWORD");
            var accept = "application/json";
            // The path shape matches DeleteAddon's, but with GET and no model; the answer is read
            // as one SoldAddOnModel.
            return GetContent<SoldAddOnModel>("GET sold-addons/" + addOnId, accept, byteArray);
        }
        #endregion
    }
}
