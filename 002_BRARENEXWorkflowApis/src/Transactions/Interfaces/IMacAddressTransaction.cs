/*
 * Declares adding, reading, deleting and listing MAC addresses. Add and delete default the acting
 * user id to 0 when the caller passes none, and both lookups take only the address id.
 */
using BRARENEX.Workflow.Apis.Models.Shared;
using BRARENEX.Workflow.Apis.Models.Virtualization;

namespace BRARENEX.Workflow.Apis.Transactions.Interfaces
{
    public interface IMacAddressTransaction
    {
        MacAddressDto AddMacAddress(MacAddressDto macAddressDetails, int apiUserId = 0);

        MacAddressDto GetMacAddressDetails(int macAddressId);

        MacAddressDto GetMacAddressBy(int macAddressId);

        StatusDto DeleteMacAddress(int macAddressId, int apiUserId = 0);

        MacAddressesDto GetAllMacAddresses(MacAddressSearchDto searchDetails);
    }
}
