using System;
using System.Net;
using System.Net.Http;
using System.Web.Http;
using BRARENEX.Common.Compression;
using BRARENEX.Workflow.Apis.Attributes.Filters;
using BRARENEX.Workflow.Apis.Models.Virtualization;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;
using BRARENEX.Common.Helpers;

namespace BRARENEX.Workflow.Apis.Controllers
{
    [ValidateRights]
    [RoutePrefix("virtualization/ip-addresses")]
    public class IpAddressController : BaseController
    {
        #region properties
 
        private readonly IIpAddressTransaction _ipAddressTransaction; 
        private readonly IClusterConfigurationsTransaction _clusterConfigurationTransaction;
        private readonly IServersTransaction _serversTransaction;
        private readonly IUserTransaction _userTransaction;
        #endregion

        #region constructors

        public IpAddressController(IIpAddressTransaction ipAddressTransaction, IClusterConfigurationsTransaction clusterConfigurationTransaction = null, IServersTransaction serversTransaction = null, IUserTransaction userTransaction = null)
        {
            this._ipAddressTransaction = ipAddressTransaction;
            this._clusterConfigurationTransaction = clusterConfigurationTransaction;
            this._serversTransaction = serversTransaction;
            this._userTransaction = userTransaction;
        }

        #endregion

        #region Actions

        /// <summary>
        /// Add Ip Address
        /// </summary>
        [ValidateModel]
        [Audit("IpAddresss", "AddIpAddress", "", "")]
        [HttpPost]
        [Route("")]
        public HttpResponseMessage AddIpAddress(IpAddressDto input)
        {
            // The address is added only when this flag ends up true. Every other path answers 400
            // without calling the transaction.
            var isValid = false;
            // The subnet check runs only when the request gives no subnet mask.
            if (string.IsNullOrEmpty(input.SubnetMask))
            {
                // The network address and CIDR prefix from the request must make a network that
                // holds the address.
                isValid = IpAddressHelper.CheckSubnetIsValidForCurrentNetwork(input.NetworkAddress.ToString(),
                    Convert.ToInt32(input.CIDRNotation), input.IpAddress);
            }
            if (isValid)
            {
                // A successful add returns 201 with the transaction result.
                var result = _ipAddressTransaction.AddIpAddress(input, false);
                return ControllerContext.Request.CreateResponse(result.Success ? HttpStatusCode.Created : result.HttpStatus, result);
            }
            else
            {
                return ControllerContext.Request.CreateResponse(HttpStatusCode.BadRequest);
            }
        }

        /// <summary>
        ///     Deletes a Ip Address
        /// </summary>
        [Route("{ipAddressId:int:min(1)}")]
        [HttpDelete]
        [Audit("IpAddresss", "DeleteIpAddress", "ipAddressId", "")]
        public HttpResponseMessage DeleteIpAddress(int ipAddressId)
        {
            // Only addresses reported as dedicated may be deleted. Any other id, including one the
            // transaction does not recognise, gets 400 and nothing is removed.
            var isDedicated = _ipAddressTransaction.IsDedicatedIpAddress(ipAddressId);
            if (isDedicated)
            {
                // A successful delete returns 200 with the transaction result.
                var result = _ipAddressTransaction.DeleteIpAddress(ipAddressId, currentUser.Id);
                return ControllerContext.Request.CreateResponse(HttpStatusCode.OK, result);
            }
            else
            {
                return ControllerContext.Request.CreateResponse(HttpStatusCode.BadRequest);
            }
        }

        /// <summary>
        ///     Get All Ip Addresses
        /// </summary>
        [HttpGet]
        [Route("")]
        [ValidateModel]
        public HttpResponseMessage GetAllIpAddresses([FromUri]IpAddressSearchDto searchDto)
        {
            // Results are filtered by the search DTO and scoped to the current user id.
            var response = _ipAddressTransaction.GetAllIpAddresses(searchDto);
            // Compression is decided from the incoming request, so the payload shape can differ
            // between clients.
            var compressedResponse = CompressedContent.Compress(Request, response);
            return ControllerContext.Request.CreateResponse(HttpStatusCode.OK, compressedResponse);
        }


        /// <summary>
        ///     Gets a Ip Address
        /// </summary>
        [Route("{ipAddressId:int:min(1)}")]
        [HttpGet]
        public HttpResponseMessage GetIpAddressDetail(int ipAddressId)
        {
            var result = _ipAddressTransaction.GetIpAddressDetails(ipAddressId);
            if (result == null)
                return ControllerContext.Request.CreateResponse(HttpStatusCode.NotFound);
            return ControllerContext.Request.CreateResponse(HttpStatusCode.OK, result);
        }

        /// <summary>
        /// Assign User Ip Address
        /// </summary>
        [ValidateModel]
        [HttpPut]
        [Route("assign-user-ipaddress")]
        public HttpResponseMessage AssignUserIpAddress(UserIpAddressDto userIpAddressDto)
        {
            var result = _ipAddressTransaction.AssignUserIpAddress(userIpAddressDto);
            return ControllerContext.Request.CreateResponse(HttpStatusCode.OK, result);
        }

        /// <summary>
        /// Unassign User Ip Address
        /// </summary>
        [Route("unassign-user-ipaddress/{ipAddressId:int:min(1)}")]
        [ValidateModel]
        [HttpPut]
        public HttpResponseMessage UnassignUserIp(int ipAddressId)
        {
            var result = _ipAddressTransaction.UnassignIpAddress(ipAddressId, currentUser.Id);
            return ControllerContext.Request.CreateResponse(HttpStatusCode.OK, result);
        }
        #endregion
        
    }
}
