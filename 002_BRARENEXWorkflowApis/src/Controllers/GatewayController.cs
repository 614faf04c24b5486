/*
 * Exposes payment-gateway settings over HTTP under the "gateways" prefix, and each action hands
 * its work to IGatewayTransaction. List actions wrap the result in a fixed 200 through
 * Request.CreateResponse, while single-item and write actions return through RespondWithCode. Add
 * actions take the owner from CurrentUserId, so ownership comes from the caller's identity and not
 * from the request body. Route constraints such as int:min(1) filter ids before any action runs.
 */
using Autofac;
using AutoMapper;
using BRARENEX.Common.Constants;
using BRARENEX.Common.Enums;
using BRARENEX.Common.Logging;
using BRARENEX.Provisioning.Endpoints.Helpers;
using BRARENEX.Workflow.Amazon;
using BRARENEX.Workflow.Apis.Attributes.Filters;
using BRARENEX.Workflow.Apis.Models.Gateway;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;
using NLog;
using System.Net.Http;
using System.Runtime.CompilerServices;
using System.Web.Http;

namespace BRARENEX.Workflow.Apis.Controllers
{
  [RoutePrefix("gateways")]
  [ValidateRights]
  public class GatewayController : BaseController
  {
    private readonly IGatewayTransaction _gatewayTransaction;
    private readonly IBillingConfigTransaction _billingConfigTransaction;
    private readonly IUserPermissionsTransaction _userPermTransaction;
    private readonly IUserTransaction _userTransaction;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public GatewayController(IGatewayTransaction gatewayTransaction, IUserPermissionsTransaction userPermTransaction, IUserTransaction userTransaction, IBillingConfigTransaction billlConfigTransaction)
    {
      _gatewayTransaction = gatewayTransaction;
      _userPermTransaction = userPermTransaction;
      _userTransaction = userTransaction;
      _billingConfigTransaction = billlConfigTransaction;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    [ValidateModel]
    [Route("")]
    [AllowDefaulter]
    [HttpGet]
    public HttpResponseMessage GetAllGateways([FromUri] GatewaySearchDto searchDto) {
      // The result goes out with a fixed 200 instead of through RespondWithCode, so an empty
      // search still answers OK.
      return Request.CreateResponse(System.Net.HttpStatusCode.OK, _gatewayTransaction.GetAllGateways(searchDto));
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    [ValidateModel]
    [AllowDefaulter]
    [Route("{gatewayId:int:min(1)}")]
    [HttpGet]
    public HttpResponseMessage GetGatewaySettings(int gatewayId) {
      // Because of the min(1) constraint, a request like /gateways/0 or /gateways/-3 never matches
      // this action.
      return RespondWithCode(_gatewayTransaction.GetGatewaySettings(gatewayId));
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    [ValidateModel]
    [Audit("Gateways", "AddGatewaySettings", "", "input.GatewayName")]
    [HttpPost]
    [Route("")]
    public HttpResponseMessage AddGatewaySettings(GatewayDto input) {
      // Any OwnerId sent in the body is overwritten, so a new gateway always belongs to the
      // calling user.
      input.OwnerId = CurrentUserId;
      return RespondWithCode(_gatewayTransaction.AddGatewaySettings(input));
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    [Audit("Gateways", "EditGatewaySettings", "", "input.GatewayName")]
    [Route("{gatewayId:int:min(1)}")]
    [ValidateModel]
    [HttpPut]
    public HttpResponseMessage EditGatewaySettings(GatewayDto input) {
      // The route id takes precedence over the body. PUT /gateways/7 with GatewayId 3 in the body
      // edits gateway 7. The body value survives only when route data is missing or does not
      // parse.
      if (int.TryParse(Request.GetRouteData()?.Values["gatewayId"]?.ToString(), out var gatewayId))
        input.GatewayId = gatewayId;
      return RespondWithCode(_gatewayTransaction.EditGatewaySettings(input));
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    [Route("{gatewayId:int:min(1)}")]
    [Audit("Gateways", "DeleteGateway", "gatewayId", "")]
    [HttpDelete]
    public HttpResponseMessage DeleteGateway(int gatewayId) {
      // The caller's id is passed along with the gateway id, so the transaction receives who is
      // deleting as well as what.
      return RespondWithCode(_gatewayTransaction.DeleteGateway(CurrentUserId, gatewayId));
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    [Route("user-gateways")]
    [AllowDefaulter]
    [HttpGet]
    public HttpResponseMessage GetUserGateways([FromUri] UserGatewaySearchDto searchDto) {
      // The FromUri model can be null when no query values bind, so a default object is created
      // here to let the next line assign OwnerId.
      searchDto = searchDto ?? new UserGatewaySearchDto();
      // An OwnerId of 0 or below falls back to the caller. For example, OwnerId 0 becomes
      // CurrentUserId and OwnerId 15 stays 15.
      searchDto.OwnerId = searchDto.OwnerId > 0 ? searchDto.OwnerId : CurrentUserId;
      return Request.CreateResponse(System.Net.HttpStatusCode.OK, _gatewayTransaction.GetUserGateways(searchDto));
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    [Route("{gatewayID:int:min(1)}/gateway-config-variables")]
    [HttpGet]
    [AllowDefaulter]
    public HttpResponseMessage GetGatewayConfigVariables(int gatewayId) {
      // The lookup is scoped to both the gateway and the caller, so the same gatewayId can yield
      // different variables for different users.
      return Request.CreateResponse(System.Net.HttpStatusCode.OK, _gatewayTransaction.GetGatewayConfigVariables(gatewayId, CurrentUserId));
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    [Route("{gatewayID:int:min(0)}/gateway-config-variables")]
    [Audit("Gateways", "AddGatewayConfigVariables", "", "")]
    [ValidateModel]
    [HttpPost]
    public HttpResponseMessage AddGatewayConfigVariables(GatewayConfigVariablesDto input) {
      // This route allows gateway 0 (min(0)), but the value in the route is never read. Everything
      // except the owner comes from the body, and the owner is forced to the caller.
      input.OwnerId = CurrentUserId;
      return RespondWithCode(_gatewayTransaction.AddGatewayConfigVariables(input));
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    [Route("transactions/{transactionKey}")]
    [HttpGet]
    public HttpResponseMessage GetGatewayTransactionDetails(string transactionKey) {
      // transactionKey is an unconstrained string segment, so its format is checked only by the
      // transaction layer.
      return RespondWithCode(_gatewayTransaction.GetGatewayTransactionDetails(transactionKey));
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    [ValidateModel]
    [Route("user-gateways/{userId:int:min(1)}")]
    [Audit("Gateways", "AddUserGatewayConfig", "", "")]
    [HttpPost]
    public HttpResponseMessage AddUserGatewayConfig(GatewayConfigVariablesDto input, int userId) {
      // Unlike AddGatewayConfigVariables, the target user comes from the route rather than from
      // CurrentUserId.
      return RespondWithCode(_gatewayTransaction.AddUserGatewayConfig(input, userId));
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    [Audit("Gateways", "AddUserGatewayCurrencySetting", "input.GatewayId", "")]
    [ValidateModel]
    [Route("{gatewayId:int:min(1)}/user-gateways/{userId:int:min(1)}")]
    [HttpPost]
    public HttpResponseMessage AddUpdateUserGatewayCurrencySetting(GatewayCurrencySettingDto input, int gatewayId, int userId) {
      // Both ids come from the route, while the audit entry reads GatewayId from the body.
      return RespondWithCode(_gatewayTransaction.AddUpdateUserGatewayCurrencySetting(input, gatewayId, userId));
    }
  }
}
