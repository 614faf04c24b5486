/*
 * Declares the transaction layer's IP address operations. It adds, deletes, lists and reads
 * addresses, checks whether one is dedicated, and assigns an address to a user or unassigns it.
 * Most operations come in two overloads that differ in how much of the caller and the platform
 * they are handed.
 */
using BRARENEX.Workflow.Apis.Models.Shared;
using BRARENEX.Workflow.Apis.Models.Virtualization;

namespace BRARENEX.Workflow.Apis.Transactions.Interfaces
{
    public interface IIpAddressTransaction
    {
        /// <summary>
        /// This overload carries an internal-network flag but no acting user. The overload further
        /// down takes the user and the platform service instead.
        /// </summary>
        IpAddressDto AddIpAddress(IpAddressDto ipAddressDetails, bool internalNetwork);

        StatusDto DeleteIpAddress(int ipAddressId, int apiUserId);

        IpAddressesDto GetAllIpAddresses(IpAddressSearchDto searchDetails);

        IpAddressDto GetIpAddressDetails(int ipAddressId);

        bool IsDedicatedIpAddress(int ipAddressId);

        // The forms IpAddressController calls: the acting user and the cloud platform's service and URI.
        IpAddressDto AddIpAddress(IpAddressDto ipAddressDetails, int apiUserId, string serviceUrl, string serviceUri);

        StatusDto DeleteIpAddress(int ipAddressId, int apiUserId, string serviceUrl, string serviceUri);

        IpAddressesDto GetAllIpAddresses(IpAddressSearchDto searchDetails, int apiUserId);

        IpAddressDto GetIpAdressDetail(int ipAddressId);

        StatusDto AssignUserIpAddress(UserIpAddressDto userIpAddressDto, int apiUserId, string serviceUrl, string serviceUri);

        StatusDto UnassignUserIpAddress(int ipAddressId, int apiUserId, string serviceUrl, string serviceUri);

        /// <summary>
        /// This assign form takes neither an acting user nor a platform service, unlike the
        /// overload above it.
        /// </summary>
        StatusDto AssignUserIpAddress(UserIpAddressDto userIpAddressDto);

        StatusDto UnassignIpAddress(int ipAddressId, int apiUserId);
    }
}
