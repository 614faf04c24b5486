/*
 * Exposes HTTP endpoints for Exchange transport rules under exchange/transport-rules and hands all
 * rule work to the injected transport rule transaction. Catalogue reads of conditions, actions and
 * condition dependencies, and the rule list, pass straight through. The add, delete, toggle and
 * detail endpoints first check the subscription's IP access and then keep non-admin callers to
 * their own organization. Adding a rule also resolves the target organization and the Active
 * Directory server role before handing off.
 */
using BRARENEX.Common.Constants;

namespace BRARENEX.Workflow.Apis.Controllers
{
  using BRARENEX.Common.Logging;
  using System.Net;
  using System.Net.Http;
  using System.Web.Http;
  using BRARENEX.Provisioning.Endpoints;
  using Attributes.Filters;
  using Transactions.Interfaces;
  using Models.Exchange;

  [RoutePrefix("exchange/transport-rules")]
  public class ExchangeTransportRuleController : BaseController
  {
    private readonly IExchangeTransportRuleTransaction _exchangeTransportRuleTransaction;
    private readonly IOrganizationTransaction _organizationTransaction;
    private readonly IUserPermissionsTransaction _userPermissionsTransaction;
    private readonly IServersTransaction _serversTransaction;

    /// <summary>
    /// Stores the four injected transactions; the organization and servers transactions are read
    /// only when adding a rule.
    /// </summary>
    public ExchangeTransportRuleController(IExchangeTransportRuleTransaction exchangeTransRuleTransaction, IOrganizationTransaction organizationTransaction, IUserPermissionsTransaction userPermTransaction, IServersTransaction serversTransaction)
    {
      _exchangeTransportRuleTransaction = exchangeTransRuleTransaction;
      _organizationTransaction = organizationTransaction;
      _userPermissionsTransaction = userPermTransaction;
      _serversTransaction = serversTransaction;
    }
    [Route("conditions")]
    [HttpGet]
    public HttpResponseMessage GetTransportRuleConditions()
    {
      return CreateHttpResponse(HttpStatusCode.OK, response: _exchangeTransportRuleTransaction.GetTransportRuleConditions());
    }
    [Route("actions")]
    [HttpGet]
    public HttpResponseMessage GetTransportRuleActions()
    {
      return CreateHttpResponse(HttpStatusCode.OK, response: _exchangeTransportRuleTransaction.GetTransportRuleActions());
    }
    [HttpPost]
    [Route("")]
    [ValidateModel]
    [Audit("ExchangeTransportRule", "AddExchangeTransRule", "", "transRuleDetails.TransportRuleName")]
    public HttpResponseMessage AddExchangeTransRule(ExchangeTransportRuleDto transRuleDetails)
    {
      if (!UserSubscription.IsIpAccessAllowed)
        return CreateHttpResponse(HttpStatusCode.Forbidden);

      // A non-admin must name an organization explicitly, and this check runs before the default
      // below, so only admins fall back to the admin organization.
      if (!UserPermissions.IsAdmin && transRuleDetails.OrganizationId == null)
        return CreateHttpResponse(HttpStatusCode.Forbidden);

      // For an admin who omitted OrganizationId, the admin organization's Id is cast to int and
      // filled in, so the Value read below is set on every path that gets there.
      if (transRuleDetails.OrganizationId == null)
        transRuleDetails.OrganizationId = (int)_organizationTransaction.GetAdminOrganization().Id;

      // Non-admins may only add rules to the organization in their own identity; for example,
      // OrganizationId 7 against identity organization 3 is refused.
      if (!UserPermissions.IsAdmin && transRuleDetails.OrganizationId != Identity.OrganizationId)
        return CreateHttpResponse(HttpStatusCode.Forbidden);
      var organization = _organizationTransaction.GetById(transRuleDetails.OrganizationId.Value);
        // An organization with a blank or whitespace OuPath stops non-admins with a NotAcceptable
        // message, while admins continue.
        if (string.IsNullOrWhiteSpace(organization.OuPath) && !UserPermissions.IsAdmin)
          return CreateHttpResponse(HttpStatusCode.NotAcceptable, response: "Sorry, this organization\'s unit is missing. Please contact your system administrator.");
      var activeDirectoryServer = _serversTransaction.GetServerRoleBy((int)RoleType.ActiveDirectory);
      // The lambda lets the transaction turn a message p into a NotAcceptable response, so
      // failures it finds while adding can be returned to the client with their text.
      return CreateHttpResponse(response: _exchangeTransportRuleTransaction.AddExchangeTransRule(
        transRuleDetails, UserPermissions, activeDirectoryServer,
        (p) => CreateHttpResponse(HttpStatusCode.NotAcceptable, response: p)));
      
    }
    /// <summary>
    /// Lists rules matching the query-string search model, with no IP or organization check in this
    /// controller.
    /// </summary>
    [Route("rules-list")]
    [HttpGet]
    public HttpResponseMessage ListExchangeTransportRules(
      [FromUri]ExchangeTransRuleSearchDto searchDetails)
    {
      return CreateHttpResponse(HttpStatusCode.OK,
        response: _exchangeTransportRuleTransaction.ListExchangeTransportRules(searchDetails));
    }

    [Audit("ExchangeTransportRule", "DeleteExchangeTransportRules", "transportRuleId", "")]
    [HttpDelete]
    [Route("{transportRuleId:int:min(1)}")]
    public HttpResponseMessage DeleteExchangeTransportRules(int transportRuleId)
    {
      if (!UserSubscription.IsIpAccessAllowed)
        return CreateHttpResponse(HttpStatusCode.Forbidden);

      // GetValueOrDefault passes 0 when the caller's identity has no organization.
      var exchangeTransportRule =
        _exchangeTransportRuleTransaction.GetExchangeTransportRuleBy(transportRuleId, Identity.OrganizationId.GetValueOrDefault());
      // The null-conditional read gives null when no rule is found, which fails this check for a
      // non-admin whose identity organization is set; admins pass whether or not the rule exists.
      if (!UserPermissions.IsAdmin && exchangeTransportRule?.OrganizationId != Identity.OrganizationId)
        return CreateHttpResponse(HttpStatusCode.Forbidden);

      return CreateHttpResponse(HttpStatusCode.OK,
        response: _exchangeTransportRuleTransaction.DeleteExchangeTransportRule(transportRuleId, UserPermissions));
    }

    [HttpPut]
    [Route("{transportRuleId:int:min(1)}")]
    [Audit("ExchangeTransportRule", "EnableDisableMailFlowRule", "transportRuleId", "")]
    public HttpResponseMessage EnableDisableMailFlowRule(int transportRuleId,
      ExchangeTransportRuleDto transRuleDetails)
    {
      if (!UserSubscription.IsIpAccessAllowed)
        return CreateHttpResponse(HttpStatusCode.Forbidden);

      var exchangeTransportRule =
        _exchangeTransportRuleTransaction.GetExchangeTransportRuleBy(transportRuleId, Identity.OrganizationId.GetValueOrDefault());

      if (!UserPermissions.IsAdmin && exchangeTransportRule?.OrganizationId != Identity.OrganizationId)
        return CreateHttpResponse(HttpStatusCode.Forbidden);

      // This is reached for a missing rule only by admins or by callers whose identity
      // organization is null, because null equals null in the check above.
      if (exchangeTransportRule == null)
        return CreateHttpResponse(HttpStatusCode.NotFound);

      // Default rules cannot be enabled or disabled. Otherwise only RuleState is taken from the
      // body and passed on with the caller's API user id.
      if (exchangeTransportRule.IsDefault)
        return CreateHttpResponse(HttpStatusCode.NotAcceptable, response: "Sorry, you can't perform this action on default rule.");


      return CreateHttpResponse(response: _exchangeTransportRuleTransaction.EnableDisableMailFlowRule(exchangeTransportRule, transRuleDetails.RuleState, Identity.GetApiUserId(), UserPermissions));
    }
    [Route("{transportRuleId:int:min(1)}/rules-details")]
    [HttpGet]
    public HttpResponseMessage GetExchangeTransportRuleDetails([FromUri]int transportRuleId)
    {
      if (!UserSubscription.IsIpAccessAllowed)
        return CreateHttpResponse(HttpStatusCode.Forbidden);

      var exchangeTransportRule =
        _exchangeTransportRuleTransaction.GetExchangeTransportRuleBy(transportRuleId, Identity.OrganizationId.GetValueOrDefault());
      // Same ownership gate as delete; the details are then loaded by rule id alone, without the
      // organization id used in the lookup.
      if (!UserPermissions.IsAdmin && exchangeTransportRule?.OrganizationId != Identity.OrganizationId)
        return CreateHttpResponse(HttpStatusCode.Forbidden);

      return CreateHttpResponse(HttpStatusCode.OK, response: _exchangeTransportRuleTransaction.GetExchangeTransportRuleDetails(transportRuleId));
    }
    [Route("rules-condition-dependencies")]
    [HttpGet]
    public HttpResponseMessage GetAllConditionDependencies()
    {
      return CreateHttpResponse(HttpStatusCode.OK,
        response: _exchangeTransportRuleTransaction.GetAllConditionDependencies());
    }
  }
}
