using BRARENEX.Web.Models.Shared;
using System.Net.Http;
using BRARENEX.Web.Models.Virtualization;

namespace BRARENEX.Web.Common.ServiceClients
{
    /// <summary>
    /// MAC address client. Unlike the Office 365 clients, its routes are fixed literals with no
    /// prefix, so they resolve against whatever base address ServiceClientBase uses.
    /// </summary>
    public class MacAddressServiceClient : ServiceClientBase
    {
        /// <summary>
        /// Add mac address detail
        /// </summary>
        public MacAddressModel AddMacAddress(MacAddressModel macAddressDetail)
        {
            // The created model is returned, so the caller gets the stored values, such as the
            // assigned id.
            var task = ExecutePostTaskAsync<MacAddressModel, MacAddressModel>("add-mac-address", macAddressDetail);
            return task.Result;
        }

        /// <summary>
        /// Delete mac address detail
        /// </summary>
        public StatusModel DeleteMacAddress(int macAddressId)
        {
            // The id is appended to the path without any check, so zero or a negative id is sent
            // as it stands.
            var task = ExecuteDeleteTaskAsync($"delete-mac-address/{macAddressId}");
            return task.Result;
        }

        /// <summary>
        /// Get mac address detail
        /// </summary>
        public MacAddressModel GetMacAddressDetail(int macAddressId)
        {
            var task = ExecuteGetTaskAsync<MacAddressModel>($"get-mac-address-detail/{macAddressId}");
            return task.Result;
        }

        /// <summary>
        /// Get all mac addresses
        /// </summary>
        /// <param name="searchDetail">The search detail</param>
        public MacAddressesModel GetAllMacAddresses(MacAddressSearchModel searchDetail)
        {
            var task = ExecutePostTaskAsync<MacAddressSearchModel, MacAddressesModel>("get-all-mac-addresses", searchDetail);
            return task.Result;
        }
    }
}
