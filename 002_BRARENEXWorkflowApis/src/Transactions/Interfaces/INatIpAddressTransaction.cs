/*
 * Declares NAT IP address add, delete and list operations. It also declares a lookup of the
 * external IP for a server id and an address, which is returned as a string.
 */
using BRARENEX.Workflow.Apis.Models.NatIpAddress;
using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Transactions.Interfaces
{
    public interface INatIpAddressTransaction
    {
        NatIpAddressDto AddNatIpAddress(NatIpAddressDto ipAddressDetails);

        StatusDto DeleteNatIpAddress(int ipAddressId, int apiUserId);

        NatIpAddressesDto GetAllNatIpAddresses(NatIpAddressSearchDto natIpAddressSearch);

        string GetNatExternalIp(int serverId, string ipAddress);

        // The forms NatIpAddressController calls: the caller's identity instead of an id or a filter.
        NatIpAddressDto AddNatIpAddress(NatIpAddressDto ipAddressDetails, ApiUserContext apiUser);

        StatusDto DeleteNatIpAddress(int ipAddressId, ApiUserContext apiUser);

        NatIpAddressesDto GetAllNatIpAddresses(ApiUserContext apiUser);
    }
}
