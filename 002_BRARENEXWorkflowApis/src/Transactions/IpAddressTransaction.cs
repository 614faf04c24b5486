#region Using Directives


using AutoMapper;

using BRARENEX.Common.Constants;
using BRARENEX.DAL.Core;
using BRARENEX.DAL.Data;
using BRARENEX.DAL.Repository.Entities;
using BRARENEX.Provisioning.Endpoints.NetworkMgr;
using BRARENEX.Workflow.Apis.Models.Shared;
using BRARENEX.Workflow.Apis.Models.Virtualization;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;
using BRARENEX.Common.Logging;

#endregion

namespace BRARENEX.Workflow.Apis.Transactions
{
    /// <summary>
    /// Every operation here returns null regardless of input, so callers receive no DTO or status
    /// and must handle a null result.
    /// </summary>
    public class IpAddressTransaction:TransactionBase,IIpAddressTransaction
    {
        public IpAddressDto AddIpAddress(IpAddressDto ipAddressDetails,bool internalNetworkEnabled)
        {
          
            // Returns null whatever the input or the internal network flag.
            return null;
        }

        public StatusDto DeleteIpAddress(int ipAddressId, int apiUserId)
        {


            return null;
        }


        /// <summary>
        /// Returns null rather than an empty collection, even when nothing matches.
        /// </summary>
        public IpAddressesDto GetAllIpAddresses(IpAddressSearchDto searchDetails)
        {



            return null;
        }


        public IpAddressDto GetIpAddressDetails(int ipAddressId)
        {

            return null;
        }


        public StatusDto AssignUserIpAddress(UserIpAddressDto userIpAddressDto)
        {
            return null;
        }

        /// <summary>
        /// Returns null for any id, including unknown or already unassigned ones.
        /// </summary>
        public StatusDto UnassignIpAddress(int ipAddressId, int loggedInUserId)
        {

            return null;


        }


    }
}
