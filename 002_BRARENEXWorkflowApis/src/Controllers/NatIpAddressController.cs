/*
 * Manages NAT IP addresses under panel-conf/nat-ip-addresses: adding or updating one, deleting one
 * by id, and listing them. Each action builds a ValidationContext and returns the inherited
 * IsValidated response when that check fails. Otherwise it calls the NAT IP transaction with the
 * caller's ApiUserInformation and returns the result as 200 OK. Create and update share one POST
 * on the empty route and differ only in whether input.Id is null.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Web.Http;
using BRARENEX.Common.Helpers;
using BRARENEX.Workflow.Apis.Attributes.Filters;
using BRARENEX.Workflow.Apis.Models.NatIpAddress;
using BRARENEX.Workflow.Apis.Tool;
using BRARENEX.Workflow.Apis.Tool.Apis;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;

namespace BRARENEX.Workflow.Apis.Controllers
{
    /// <summary>
    /// ValidateRights applies to all three actions. The empty routes below resolve to the prefix
    /// itself, so GET and POST on panel-conf/nat-ip-addresses reach the list and add actions.
    /// </summary>
    [ValidateRights]
    [RoutePrefix("panel-conf/nat-ip-addresses")]
    public class NatIpAddressController : BaseController
    {
        private readonly INatIpAddressTransaction _natIpAddressTransaction;

        /// <summary>
        /// Constructor for intializing
        /// </summary>
        public NatIpAddressController(INatIpAddressTransaction natIpAddressTransaction)
        {
            _natIpAddressTransaction = natIpAddressTransaction;
        }

        #region API Methods

        /// <summary>
        /// Add NatIpAddress
        /// </summary>
        /// <param name="input"></param>
        /// <returns></returns>
        [HttpPost]
        [Route("")]
        [ValidateModel]
        [Audit("NatIpAddresss", "AddNatIpAddress", "", "input.ServerName")]
        public HttpResponseMessage AddNatIpAddress(NatIpAddressDto input)
        {
            // A null input.Id gives the rights name AddNatIpAddress and any value gives
            // UpdateNatIpAddress, yet both cases call the transaction's AddNatIpAddress. This
            // context sets no ControlValue, and the Audit attribute names an empty key plus
            // input.ServerName.
            var validationContext = new ValidationContext
            {
                Action = input.Id == null ? "AddNatIpAddress" : "UpdateNatIpAddress",
                ResourceName = "NatIpAddresss",
                ControllerName = "NatIpAddress",
                IsModelStateValid = ModelState.IsValid
            };
            if (!IsValidated(validationContext, ActionContext, out var responseMessage)) return responseMessage;

            // Call the Transaction
            var retVal = _natIpAddressTransaction.AddNatIpAddress(input, ApiUserInformation);
            // Send the Response
            return Request.CreateResponse(HttpStatusCode.OK, retVal);
        }


        /// <summary>
        /// Delete NAT IP Address
        /// </summary>
        /// <param name="natId"></param>
        /// <returns></returns>
        [HttpDelete]
        [Route("{natId:int:min(1)}")]
        [Audit("IpAddresss", "DeleteIpAddress", "natId")]
        public HttpResponseMessage DeleteNatIpAddress(int natId)
        {
            // The resource name here is IpAddresss, as in this action's Audit attribute, not the
            // NatIpAddresss used by the add and list actions, so delete rights are checked against
            // that resource. IsModelStateValid is fixed to true since natId is a route integer
            // already held to 1 or more.
            var validationContext = new ValidationContext
            {
                Action = "DeleteNatIpAddress",
                ControlValue = natId,
                ResourceName = "IpAddresss",
                ControllerName = "NatIpAddress",
                IsModelStateValid = true
            };
            // natId serves both as the ControlValue for validation and as the key passed to the
            // transaction.
            if (!IsValidated(validationContext, ActionContext, out var responseMessage)) return responseMessage;

            // Call the Transaction
            var retVal = _natIpAddressTransaction.DeleteNatIpAddress(natId, ApiUserInformation);
            // Send the Response
            return Request.CreateResponse(HttpStatusCode.OK, retVal);
        }

        /// <summary>
        /// Gets All NatIpAddresses
        /// </summary>
        /// <param name="searchDto"></param>
        /// <returns></returns>
        [HttpGet]
        [Route("")]
        [ValidateModel]
        public HttpResponseMessage GetAllNatIpAddresses([FromUri] NatIpAddressSearchDto searchDto)
        {
            // ValidateModel is applied even though this is a GET. The context has no ControlValue
            // because the listing is not tied to one record.
            var validationContext = new ValidationContext
            {
                Action = "GetAllNatIpAddresses",
                ResourceName = "NatIpAddresss",
                ControllerName = "NatIpAddress",
                IsModelStateValid = ModelState.IsValid
            };
            // Once IsValidated passes, the transaction is called with the caller's
            // ApiUserInformation alone.
            if (!IsValidated(validationContext, ActionContext, out var responseMessage)) return responseMessage;

            // Call the Transaction
            var retVal = _natIpAddressTransaction.GetAllNatIpAddresses(ApiUserInformation);
            // Send the Response
            return Request.CreateResponse(HttpStatusCode.OK, retVal);
        }
        #endregion
    }
}
