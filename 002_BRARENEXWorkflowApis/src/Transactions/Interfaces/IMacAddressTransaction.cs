using BRARENEX.Workflow.Apis.Models.Shared;
using BRARENEX.Workflow.Apis.Models.Virtualization;

namespace BRARENEX.Workflow.Apis.Transactions.Interfaces
{
    /// <summary>
    /// MAC address contract. Delete takes the acting API user's id.
    /// </summary>
    public interface IMacAddressTransaction
    {
        MacAddressDto AddMacAddress(MacAddressDto macAddressDetails);

        MacAddressDto GetMacAddressDetails(int macAddressId);

        StatusDto DeleteMacAddress(int macAddressId, int apiUserId);

        MacAddressesDto GetAllMacAddresses(MacAddressSearchDto searchDetails);
    }
}
