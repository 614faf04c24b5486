/*
 * Provides REST endpoints under virtualization/ip-addresses to add, delete, list, read, assign and
 * unassign IP addresses. Each action hands its work to IIpAddressTransaction. Most actions also
 * pass the current user's id and a pair of constants that name the remote operation: a ServiceUrls
 * entry and a CloudStackUris entry. Before adding, the action fills in cluster and data center
 * from the user's cloud platform configuration and checks the subnet against the chosen server's
 * address data. Deleting goes ahead only for dedicated addresses. The list result is compressed
 * before it is returned.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Web.Http;
using BRARENEX.Common.Compression;
using BRARENEX.Provisioning.Endpoints.Constants;
using BRARENEX.Workflow.Apis.Attributes.Filters;
using BRARENEX.Workflow.Apis.Handlers.Http;
using BRARENEX.Workflow.Apis.Models.Sys;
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
 
        /// <summary>
        /// Injected transaction services, assigned once in the constructor and read by the actions
        /// through currentUser-scoped calls.
        /// </summary>
        private readonly IIpAddressTransaction _ipAddressTransaction; 
        private readonly IClusterConfigurationsTransaction _clusterConfigurationTransaction;
        private readonly IServersTransaction _serversTransaction;
        private readonly IUserTransaction _userTransaction;
        #endregion

        #region constructors

        public IpAddressController(IIpAddressTransaction ipAddressTransaction, IClusterConfigurationsTransaction clusterConfigurationTransaction, IServersTransaction serversTransaction, IUserTransaction userTransaction)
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
            // The configuration is looked up by the current user's CloudPlatformId and
            // CloudPlatformType. Any ClusterId or DataCenterId sent by the client is overwritten
            // with these values.
            var clusterConfigurations = _clusterConfigurationTransaction.GetClusterConfiguration(currentUser.CloudPlatformId, currentUser.CloudPlatformType);
            input.ClusterId = clusterConfigurations.ClusterId;
            input.DataCenterId = clusterConfigurations.DataCenterId;            
            var isValid = false;
            // The server is found by input.ServerId and currentUser.SmallUser. Its SubnetId and
            // NetworkAddress are the reference the new address is checked against.
            var serverInformation = _serversTransaction.GetServerAddressInformation(input.ServerId, currentUser.SmallUser);
            // The input's network address, server name and CIDR prefix (converted to an int) are
            // compared with the server's subnet.
            isValid = IpAddressHelper.CheckSubnetIsValidForCurrentNetwork(input.NetworkAddress.ToString(),
                input.ServerName, Convert.ToInt32(input.CIDRNotation), serverInformation.SubnetId,
                serverInformation.NetworkAddress);
            // If the check fails, the response is 400 with no body and no address is created.
            if (isValid)
            {
                // The create call receives the CreateIpAddress service URL and the CloudStack
                // create URI. Its result is returned with 201 Created.
                var result = _ipAddressTransaction.AddIpAddress(input, currentUser.Id, ServiceUrls.CreateIpAddress, BRARENEX.Cloud.Connectivity.Constants.CloudStackUris.CreateIpAddressUri);
                return ControllerContext.Request.CreateResponse(HttpStatusCode.Created, result);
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
            // The route constraint min(1) already rejects ids below 1. Addresses that are not
            // dedicated get 400, and the delete is never called for them.
            var isDedicated = _ipAddressTransaction.IsDedicatedIpAddress(ipAddressId);
            if (isDedicated)
            {
                var result = _ipAddressTransaction.DeleteIpAddress(ipAddressId, currentUser.Id, ServiceUrls.DeleteIpAddress, BRARENEX.Cloud.Connectivity.Constants.CloudStackUris.DeleteIpAddressUri);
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
            // The search is scoped by the query-string DTO and the current user's id.
            var response = _ipAddressTransaction.GetAllIpAddresses(searchDto, currentUser.Id);
            // The compressed content, not the raw list, becomes the 200 response body.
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
            // Unlike the other actions, the detail lookup takes only the id and no user id.
            var result = _ipAddressTransaction.GetIpAdressDetail(ipAddressId);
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
            // Assignment is carried out through the EnableIpForStaticNat service URL and
            // CloudStack URI, so it maps to enabling static NAT.
            var result = _ipAddressTransaction.AssignUserIpAddress(userIpAddressDto, currentUser.Id, ServiceUrls.EnableIpForStaticNat, BRARENEX.Cloud.Connectivity.Constants.CloudStackUris.EnableIpForStaticNatUri);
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
            // Unassignment is the matching DisableIpForStaticNat operation. The route puts the
            // address id in the path and the body carries nothing.
            var result = _ipAddressTransaction.UnassignUserIpAddress(ipAddressId, currentUser.Id, ServiceUrls.DisableIpForStaticNat, BRARENEX.Cloud.Connectivity.Constants.CloudStackUris.DisableIpForStaticNatUri);
            return ControllerContext.Request.CreateResponse(HttpStatusCode.OK, result);
        }
        #endregion
        
    }
}
