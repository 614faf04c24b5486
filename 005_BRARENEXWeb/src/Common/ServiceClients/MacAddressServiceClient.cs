using BRARENEX.Web.Models.Shared;
using System.Linq;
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
            var task = ExecutePostTaskAsync<MacAddressModel, MacAddressModel>("virtualization/mac-addresses", macAddressDetail);
            return task.Result;
        }

        /// <summary>
        /// Delete mac address detail
        /// </summary>
        public bool DeleteMacAddress(int macAddressId)
        {
            // The id is appended to the path without any check, so zero or a negative id is sent
            // as it stands.
            var task = ExecuteDeleteTaskAsync($"virtualization/mac-addresses/{macAddressId}");
            return task.Result.IsSuccessful;
        }

        /// <summary>
        /// Get mac address detail
        /// </summary>
        public MacAddressModel GetMacAddressDetail(int macAddressId)
        {
            var task = ExecuteGetTaskAsync<MacAddressModel>($"virtualization/mac-addresses/{macAddressId}");
            return task.Result;
        }

        /// <summary>
        /// Get all mac addresses
        /// </summary>
        /// <param name="searchDetail">The search detail</param>
        public MacAddressesModel GetAllMacAddresses(MacAddressSearchModel searchDetail)
        {
            return CallApi<MacAddressesModel>("GET virtualization/mac-addresses", searchDetail);
        }
    
        /// <summary>Saves the address; the API records new addresses only.</summary>
        public MacAddressModel SaveMacAddress(MacAddressModel macAddressDetail)
        {
            return AddMacAddress(macAddressDetail);
        }

        /// <summary>
        /// True when another recorded address is the same: the name given, else the six hex parts
        /// joined with dashes.
        /// </summary>
        public bool IstMacAddressAlreadyExists(string macAddress, int macAddressId, params string[] hexParts)
        {
            var address = string.IsNullOrEmpty(macAddress) ? string.Join("-", hexParts) : macAddress;
            var all = GetAllMacAddresses(new MacAddressSearchModel()).MacAddresses;
            return all != null && all.Any(x => x.MacAddressId != macAddressId && string.Equals(x.MACAddress, address, System.StringComparison.OrdinalIgnoreCase));
        }
    }

    public static class MacAddressSearchModelExtensions
    {
        /// <summary>The page of addresses that the search asks for.</summary>
        public static MacAddressesModel MapAddressKendoProcessPreservingSearch(this MacAddressSearchModel search, MacAddressServiceClient client)
        {
            return client.GetAllMacAddresses(search);
        }
    }
}
