/*
 * Exposes the control-server configured-operation endpoints under the control-server prefix. These
 * endpoints list configured operations and provisioning servers, read one provisioning server, add
 * or update configured and general operations, update all of a server's operations in one request,
 * and delete one. Every action takes the same path. It fills a ValidationContext with an action
 * name, the resource and controller names, the model-state result and, where one control server is
 * targeted, that id as ControlValue. It then calls the inherited IsValidated, and only if that
 * passes does it call the matching method on the configured-operation transaction with the
 * caller's ApiUserInformation, wrapping the result in a 200 OK.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Web.Http;
using BRARENEX.Common.Helpers;
using BRARENEX.Common.Provisioning.Dtos;
using BRARENEX.Workflow.Apis.Attributes.Filters;
using BRARENEX.Workflow.Apis.Models.ControlServers;
using BRARENEX.Workflow.Apis.Tool;
using BRARENEX.Workflow.Apis.Tool.Apis;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;

namespace BRARENEX.Workflow.Apis.Controllers
{
    /// <summary>
    /// The prefix joins each action's route, so the delete action answers for example DELETE
    /// control-server/5/0. ValidateRights applies to every action in the class, alongside the
    /// per-action IsValidated check.
    /// </summary>
    [RoutePrefix("control-server")]
    [ValidateRights]
    public class ControlServersConfiguredOperationsController : BaseController
    {
        /// <summary>
        /// Every action in this controller delegates its data work to this transaction.
        /// </summary>
        private readonly IControlServersConfiguredOperationTransaction
            _controlServerConfiguredOperationsTransaction;

        private readonly IControlServersTransaction _controlServersTransaction;
        private readonly IServersTransaction _serversTransaction;

        /// <summary>
        /// Constructor for intializing
        /// </summary>
        public ControlServersConfiguredOperationsController(
            IControlServersConfiguredOperationTransaction controlserversconfiguredoperationTransaction,
            IControlServersTransaction controlServerTransaction, IServersTransaction serversTransaction)
        {
            _controlServerConfiguredOperationsTransaction = controlserversconfiguredoperationTransaction;
            _controlServersTransaction = controlServerTransaction;
            _serversTransaction = serversTransaction;
        }

        #region API Methods

        /// <summary>
        /// Get All ControlServer Configured Operations
        /// </summary>
        /// <param name="searchDto"></param>
        /// <returns></returns>
        [Route("configred-operation", Name = "GetAllControlServersConfiguredOperations")]
        public HttpResponseMessage GetAllControlServersConfiguredOperations(
            [FromUri] ControlServersConfiguredOperationSearchDto searchDto)
        {
            // No verb attribute is given, so Web API treats this as a GET from the "Get" prefix of
            // the method name. No ControlValue is set because the listing is not tied to one
            // control server. searchDto goes to the transaction unchanged.
            var validationContext = new ValidationContext
            {
                Action = "GetAllControlServersConfiguredOperations",
                ResourceName = "ControlServersConfiguredOperations",
                ControllerName = "ControlServersConfiguredOperations",
                IsModelStateValid = ModelState.IsValid
            };
            // When IsValidated fails, the response message it produced is returned as it is and
            // the transaction is not called; on success responseMessage is ignored.
            if (!IsValidated(validationContext, ActionContext, out var responseMessage)) return responseMessage;

            // Call the Transaction
            var retVal = _controlServerConfiguredOperationsTransaction.GetAllControlServersConfiguredOperations(searchDto,
                ApiUserInformation);
            // Send the Response
            return Request.CreateResponse(HttpStatusCode.OK, retVal);
        }

/// <summary>
        /// Get All ControlServer Provisioning Servers
        /// </summary>
        /// <param name="searchDto"></param>
        /// <returns></returns>
        [Route("provisioning-servers", Name = "GetAllProvisioningServers")]
        public HttpResponseMessage GetAllProvisioningServers(
            [FromUri] ControlServers2ProvisioningServerSearchDto searchDto)
        {
            // This follows the same flow as the configured-operation listing under its own action
            // name, but with the same resource name, so rights for both listings are checked
            // against ControlServersConfiguredOperations.
            var validationContext = new ValidationContext
            {
                Action = "GetAllProvisioningServers",
                ResourceName = "ControlServersConfiguredOperations",
                ControllerName = "ControlServersConfiguredOperations",
                IsModelStateValid = ModelState.IsValid
            };
            if (!IsValidated(validationContext, ActionContext, out var responseMessage)) return responseMessage;

            // Call the Transaction
            var retVal =
                _controlServerConfiguredOperationsTransaction.GetAllProvisioningServers(searchDto, ApiUserInformation);
            // Send the Response
            return Request.CreateResponse(HttpStatusCode.OK, retVal);
        }

        /// <summary>
        /// Get Provisioning Server Details
        /// </summary>
        /// <param name="controlserverId"></param>
        /// <param name="serverid"></param>
        /// <returns></returns>
        [HttpGet]
        [Route("{controlserverId:int:min(1)}/provisioning-servers/{serverid:int:min(0)}",
            Name = "GetProvisioningServerDetails")]
        public HttpResponseMessage GetProvisioningServerDetails(int controlserverId, int serverid)
        {
            // The route constraints reject controlserverId below 1 and serverid below 0 before
            // this runs. So a request with serverid 0 reaches here, while one with controlserverId
            // 0 does not match the route. ControlValue carries the control server id, not the
            // server id.
            var validationContext = new ValidationContext
            {
                Action = "GetProvisioningServerDetails",
                ControlValue = controlserverId,
                ResourceName = "ControlServersConfiguredOperations",
                ControllerName = "ControlServersConfiguredOperations",
                IsModelStateValid = ModelState.IsValid
            };
            // serverid is passed only to the transaction; validation sees just the control server
            // id.
            if (!IsValidated(validationContext, ActionContext, out var responseMessage)) return responseMessage;

            // Call the Transaction
            var retVal = _controlServerConfiguredOperationsTransaction.GetProvisioningServerDetails(controlserverId, serverid, ApiUserInformation);
            // Send the Response
            return Request.CreateResponse(HttpStatusCode.OK, retVal);
        }


        /// <summary>
        /// Add Update Control Server Configred Operation
        /// </summary>
        /// <param name="input"></param>
        /// <returns></returns>
        [HttpPost]
        [Route("configuretask")]
        [ValidateModel]
        [Audit("ControlServersConfiguredOperations", "AddUpdateControlServerConfiguredOperation",
            "input.ControlServerId")]
        public HttpResponseMessage AddUpdateControlServerConfiguredOperation(
            [FromBody] ControlServersConfiguredOperationsDto input)
        {
            // The action name comes from input.Id. A null Id means a new record and gives
            // AddControlServerConfiguredOperation; any value gives
            // UpdateControlServerConfiguredOperation. The rights check therefore differs by case,
            // though both cases call the same transaction method. ControlValue is cast from
            // input.ControlServerId, the same member the Audit attribute names.
            var validationContext = new ValidationContext
            {
                Action = input.Id == null ? "AddControlServerConfiguredOperation" : "UpdateControlServerConfiguredOperation",
                ControlValue = (int)input.ControlServerId,
                ResourceName = "ControlServersConfiguredOperations",
                ControllerName = "ControlServersConfiguredOperations",
                IsModelStateValid = ModelState.IsValid
            };
            // The transaction receives the whole DTO and serves as the one method for both the add
            // and the update case.
            if (!IsValidated(validationContext, ActionContext, out var responseMessage)) return responseMessage;

            // Call the Transaction
            var retVal = _controlServerConfiguredOperationsTransaction.AddUpdateControlServerConfiguredOperation(input,
                ApiUserInformation);
            // Send the Response
            return Request.CreateResponse(HttpStatusCode.OK, retVal);
        }

        /// <summary>
        /// Update Control Server's All Configured Operation 
        /// </summary>
        /// <param name="input"></param>
        /// <returns></returns>
        [HttpPost]
        [Route("{controlserverId:int:min(1)}/updateallconfiguretask")]
        [ValidateModel]
        [Audit("ControlServersConfiguredOperations", "UpdateControlServerAllConfiguredOperation",
            "input.ControlServerId", "input.SystemName")]
        public HttpResponseMessage UpdateControlServerAllConfiguredOperation(ControlServerDto input)
        {
            // ControlValue is taken from the body's Id, not from the controlserverId route
            // segment. That segment has no matching parameter and only constrains which URLs
            // match, so 0 is still rejected there. input binds from the request body because it is
            // a complex type.
            var validationContext = new ValidationContext
            {
                Action = "UpdateControlServerAllConfiguredOperation",
                ControlValue = (int)input.Id,
                ResourceName = "ControlServersConfiguredOperations",
                ControllerName = "ControlServersConfiguredOperations",
                IsModelStateValid = ModelState.IsValid
            };
            // The whole ControlServerDto goes to the transaction in a single call covering all of
            // that server's configured operations.
            if (!IsValidated(validationContext, ActionContext, out var responseMessage)) return responseMessage;

            // Call the Transaction
            var retVal =
                _controlServerConfiguredOperationsTransaction.UpdateControlServerAllConfiguredOperation(input,
                    ApiUserInformation);
            // Send the Response
            return Request.CreateResponse(HttpStatusCode.OK, retVal);
        }


        /// <summary>
        /// Add Update Control Server General Operation
        /// </summary>
        /// <param name="input"></param>
        /// <returns></returns>
        [HttpPost]
        [Route("generaloperation")]
        [ValidateModel]
        [Audit("ControlServersConfiguredOperations", "AddUpdateControlServerGeneralOperation",
            "input.ControlServerId")]
        public HttpResponseMessage AddUpdateControlServerGeneralOperation(
            [FromBody] ControlServersConfiguredOperationsDto input)
        {
            // Unlike the configured-operation endpoint, add and update share one action name;
            // ControlValue carries the target control server id, as in the other actions.
            var validationContext = new ValidationContext
            {
                Action = "AddUpdateControlServerGeneralOperation",
                ControlValue = (int)input.ControlServerId,
                ResourceName = "ControlServersConfiguredOperations",
                ControllerName = "ControlServersConfiguredOperations",
                IsModelStateValid = ModelState.IsValid
            };
            // On failure, IsValidated's response is returned unchanged. Otherwise the same DTO
            // type as in the configured-operation endpoint goes to the general-operation
            // transaction method.
            if (!IsValidated(validationContext, ActionContext, out var responseMessage)) return responseMessage;

            // Call the Transaction
            var retVal = _controlServerConfiguredOperationsTransaction.AddUpdateControlServerGeneralOperation(input,
                ApiUserInformation);
            // Send the Response
            return Request.CreateResponse(HttpStatusCode.OK, retVal);
        }

        /// <summary>
        /// Delete ControlServer Configured Operation
        /// </summary>
        /// <param name="controlserverid"></param>
        /// <param name="serverid"></param>
        /// <returns></returns>
        [HttpDelete]
        [Route("{controlServerId:int:min(1)}/{serverid:int:min(0)}")]
        [Audit("ControlServersConfiguredOperations", "DeleteControlServerConfiguredOperation", "controlserverid")]
        public HttpResponseMessage DeleteControlServerConfiguredOperation(int controlserverid, int serverid)
        {
            // IsModelStateValid is fixed to true rather than read from ModelState. The only inputs
            // are the two route integers, already held to controlServerId ≥ 1 and serverid ≥ 0 by
            // the route constraints, and there is no body to bind.
            var validationContext = new ValidationContext
            {
                Action = "DeleteControlServerConfiguredOperation",
                ControlValue = controlserverid,
                ResourceName = "ControlServersConfiguredOperations",
                ControllerName = "ControlServersConfiguredOperations",
                IsModelStateValid = true
            };
            // Only controlserverid reaches validation and the Audit attribute; serverid is passed
            // only to the transaction.
            if (!IsValidated(validationContext, ActionContext, out var responseMessage)) return responseMessage;

            // Call the Transaction
            var retVal = _controlServerConfiguredOperationsTransaction
                .DeleteControlServerConfiguredOperation(controlserverid, serverid, ApiUserInformation);
            // Send the Response
            return Request.CreateResponse(HttpStatusCode.OK, retVal);
        }
  #endregion
    }
}
