/*
 * Exposes billing setup as HTTP endpoints: the billing configuration and its billing, tax and
 * gateway statuses, currency settings, tax rules, currencies, recurring durations and per-item
 * recurring durations. Each action first works out who is acting through the user transaction.
 * Usually it gets the caller's own id from GetApiUser and a second, owner-level id from
 * GetConditionalApiUserId or ConditionalApiUser. Write actions then require the caller to hold the
 * "billing-yn" permission and throw UnAuthorizedException when it is missing. Only after that
 * check does the action hand the ids to the matching transaction service and wrap the result in an
 * HttpResponseMessage. The controller keeps no state of its own beyond the injected services, so
 * every request repeats this lookup-then-check order.
 */
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web.Http;
using BRARENEX.Workflow.Apis.Attributes.Filters;
using BRARENEX.Workflow.Apis.Models;
using BRARENEX.Workflow.Apis.Models.BillingConfig;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;
using BRARENEX.Common.Constants;
using BRARENEX.Common.Helpers;
using BRARENEX.Common.Logging;

namespace BRARENEX.Workflow.Apis.Controllers
{
  /// <summary>
  /// ValidateRights applies to every action in this controller. RoutePrefix makes each Route
  /// relative, so Route("tax-rules/{taxRuleId:int:min(1)}") answers billing/tax-rules/5. Routes
  /// with int:min(1) do not match ids of 0 or below, so such requests never reach the action body.
  /// </summary>
  [ValidateRights]
  [RoutePrefix("billing")]
  public class BillingConfigController : BaseController
  {
    #region Fields
    /// <summary>
    /// These are the transaction services the actions delegate to. They are set once in the
    /// constructor and never reassigned afterwards.
    /// </summary>
    private readonly IUserPermissionsTransaction _userPermissionsTransaction;
    private readonly IUserTransaction _userTransaction;
    private readonly ITaxRuleTransaction _taxRuleTransaction;
    private readonly IBillingConfigTransaction _billingConfigTransaction;
    private readonly ICurrencyTransaction _currencyTransaction;
    private readonly IRecurringDurationsTransaction _recurringDurationsTransaction;
    private readonly IItemRecurringDurationsTransaction _itemRecurringDurationsTransaction;
    private readonly IInvoiceTransaction _invoiceTransaction;
    #endregion

    #region Constructor
    /// <summary>
    /// Every service arrives through constructor injection. The parameter order differs from the
    /// field order, so match parameters to fields by type, not position, when adding another.
    /// </summary>
    public BillingConfigController
      (
      IBillingConfigTransaction billingConfigTransaction,
      ITaxRuleTransaction taxRuleTransaction,
      ICurrencyTransaction currencyTransaction,
      IUserTransaction userTransaction,
      IUserPermissionsTransaction userPermissionsTransaction,
      IRecurringDurationsTransaction recurringDurationsTransaction,
      IItemRecurringDurationsTransaction itemRecurringDurationsTransaction,
      IInvoiceTransaction invoiceTransaction
      )
    {
      _billingConfigTransaction = billingConfigTransaction;
      _taxRuleTransaction = taxRuleTransaction;
      _currencyTransaction = currencyTransaction;
      _userTransaction = userTransaction;
      _userPermissionsTransaction = userPermissionsTransaction;
      _recurringDurationsTransaction = recurringDurationsTransaction;
      _itemRecurringDurationsTransaction = itemRecurringDurationsTransaction;
      _invoiceTransaction = invoiceTransaction;
    }
    #endregion

    #region Api's
    /// <summary>
    /// This method add or update billing configuration
    /// </summary>
    /// <param name="input">a <see cref="BillingConfigDto"/></param>
    /// <exception cref="InValidUserIdentityException">Thrown when apiuser is invalid</exception>
    /// <exception cref="UnAuthorizedException">Thrown when permission denied</exception>
    /// <exception cref="PaymentDetailsException">Thrown when billing configuration is invalid</exception>
    /// <response code="200">Billing config has been added or updated successfully.</response>
    /// <response code="401">Caller is unauthorized to add or update billing Api's.</response>
    /// <response code="409">OwnerId has been added in DefaultersList.</response>
    /// <response code="400">Billing configuration is invalid due to incorrect input.</response>
    [HttpPost]
    [Audit("billingConfig", "AddOrUpdateBillingConfig", "", "")]
    [ValidateModel]
    [Route("billing-config")]
    public HttpResponseMessage AddOrUpdateBillingConfig(BillingConfigDto input)
    {
      // The caller may be a sub-user. When ParentUserId is above 0, the parent's id replaces the
      // caller's id for the owner lookup, the permission check and the save below.
      var apiUserDetails = _userTransaction.GetApiUser();
      int apiUserId = apiUserDetails.UserId;
      int patientId;

      if (apiUserDetails.ParentUserId > 0)
        apiUserId = apiUserDetails.ParentUserId;

      // patientId is used only to decide whether to check permission. Traced: caller 10 with
      // parent 5 gives apiUserId 5, and say the owner of 5 is 2. If input.UserId is 2, patientId
      // becomes 5; if input.UserId is 7, patientId becomes 2. In neither case does patientId equal
      // input.UserId.
      int accountOwnerId = _userTransaction.GetAccountOwnerId(apiUserId);
      if (accountOwnerId != input.UserId)
        patientId = accountOwnerId; //OwnerBilling
      else
        patientId = apiUserId; //UserBilling

      // The permission check runs only when apiUserId, the account owner id and input.UserId are
      // all the same value. The first branch always sets patientId to a value that differs from
      // input.UserId. Unlike the other actions, this one tests the parent-resolved apiUserId
      // rather than the caller's own UserId.
      if (patientId == input.UserId)
        if (!_userPermissionsTransaction.HasPermission(apiUserId, "billing-yn"))
          throw new UnAuthorizedException(Resource.NotAuthorized);
      // The save receives the parent-resolved apiUserId, not patientId. The id it returns is sent
      // back as the body of a 200.
      var billingConfigId = _billingConfigTransaction.AddOrUpdateBillingConfig(input, apiUserId);
      return Request.CreateResponse(HttpStatusCode.OK, billingConfigId);
    }

    /// <summary>
    /// This method used to update the billing configuration
    /// </summary>
    /// <param name="billingconfigId"></param>
    /// <param name="input">a <see cref="BillingConfigDto"/></param>
    /// <exception cref="InValidUserIdentityException">Thrown when apiuser is invalid</exception>
    /// <exception cref="UnAuthorizedException">Thrown when permission denied</exception>
    /// <exception cref="PaymentDetailsException">Thrown when user is not in defaultersList</exception>
    /// <response code="200">billing config has been updated successfully</response>
    /// <response code="400">billing configuration is invalid due to incorrect input</response>
    /// <response code="409">OwnerId has been added in DefaultersList.</response>
    /// <response code="401">owner does not have privilege to update billing config</response>
    [ValidateModel]
    [Route("billing-config/{billingconfigId:int:min(1)}")]
    [HttpPut]
    [Audit("billingConfig", "UpdateBillingConfig", "input.BillingConfigId", "")]
    public HttpResponseMessage UpdateBillingConfig(int billingconfigId, BillingConfigDto input)
    {
      // Permission is tested on the caller's own UserId with no parent substitution. The update
      // itself goes to the id from GetConditionalApiUserId. The error text is built from
      // Resource.NotAuthorizedBilling with the caller's user name.
      var apiUserDetails = _userTransaction.GetApiUser();
      var userName = apiUserDetails.UserName;
      int apiUserId = apiUserDetails.UserId;
      var ownerId = _userTransaction.GetConditionalApiUserId(); // owner Billing
      if (!_userPermissionsTransaction.HasPermission(apiUserId, "billing-yn"))
      {
        //owner does not have billing privilege
        var errorMessage = string.Format(Resource.NotAuthorizedBilling, userName);
        throw new UnAuthorizedException(errorMessage);//Not authorized to add or update billing details
      }
      // The route's billingconfigId is passed separately from input, together with the owner-level
      // id.
      var updatedCount = _billingConfigTransaction.UpdateBillingConfig(input, billingconfigId, ownerId);
      // Only an update count of exactly 1 gives 200. A count of 0, or any count above 1, gives 400
      // with no body.
      return Request.CreateResponse(updatedCount == 1 ? HttpStatusCode.OK : HttpStatusCode.BadRequest);
    }

    /// <summary>
    /// This method used get the get the billing configurations
    /// </summary>
    /// <returns><see cref="HttpResponseMessage"/>response of billing configuration or <see cref="BillingConfigDto"/></returns>
    /// <exception cref="InValidUserIdentityException">Thrown when apiuser is invalid</exception>
    /// <exception cref="UnAuthorizedException">Thrown when permission denied</exception>
    /// <exception cref="PaymentDetailsException">Thrown when user is not in defaultersList</exception>
    [AllowDefaulter]
    [Route("billing-config", Name = "GetBillignConfig")]
    [HttpGet]
    public HttpResponseMessage GetBillignConfig(bool ownerBilling = false)
    {
      // ownerBilling comes from the query string and defaults to false. It is passed to
      // ConditionalApiUser, and the id that comes back, together with the account currency,
      // selects the configuration that is read.
      var apiUserId = _userTransaction.ConditionalApiUser(ownerBilling);
      var response = _billingConfigTransaction.GetBillingConfig(apiUserId, GetAccountCurrency());
      var linkList = new List<LinkDto>();
      // A null BillingStatus is treated as 1. Status 1 lists Yes before No, and status 2 lists No
      // before Yes. Any other value adds nothing, so for example status 3 gets Links set to an
      // empty list, never null.
      switch (response.BillingStatus??1)
      {
        case 1:
          linkList.Add((new LinkDto {Rel = "Yes", Href = ""}));
          linkList.Add(new LinkDto {Rel = "No", Href = ""});
          break;
        case 2:
          linkList.Add(new LinkDto { Rel = "No", Href = "" });
          linkList.Add(new LinkDto { Rel = "Yes", Href = "" });
          break;
      }
      // Do not show YES or NO if already YES
      response.Links = linkList;
      return Request.CreateResponse(HttpStatusCode.OK, response);
    }

    /// <summary>
    /// This method used to get the account owner billing configuration
    /// </summary>
    /// <param name="userId"></param>
    /// <returns><see cref="HttpResponseMessage"/>response of billing configuration or <see cref="BillingConfigDto"/></returns>
    /// <exception cref="InValidUserIdentityException">Thrown when apiuseris invalid</exception>
    /// <exception cref="UnAuthorizedException">Thrown when permission denied</exception>
    /// <exception cref="PaymentDetailsException">Thrown when userid or billing configuration is invalid</exception>
    ///  <response code="400">Bad Request</response>
    [ValidateModel]
    [AllowDefaulter]
    [HttpGet]
    [Route("billing-settings/{userId:int:min(1)}")]
    public HttpResponseMessage GetUserBillingSettings(int userId)
    {
      // The caller's id is replaced by its parent's when ParentUserId is above 0. This is the same
      // resolution AddOrUpdateBillingConfig does inline.
      var apiUserDetails = _userTransaction.GetApiUser();
      var apiUserId = apiUserDetails.UserId;
      var parentUserId = apiUserDetails.ParentUserId;
      var conditionalApiUserId = parentUserId > 0 ? parentUserId : apiUserId;
      var accountOwnerId = _userTransaction.GetAccountOwnerId(conditionalApiUserId);
      // Permission is demanded only when the parent-resolved caller asks for its own settings and
      // is not the account owner. Example: with caller 10, no parent and owner 3, userId 10
      // triggers the check, while userId 3 or any other id skips it. The check uses the caller's
      // own UserId, and only its throw matters, because its return value is ignored.
      if (conditionalApiUserId == userId && userId != accountOwnerId)
        _userPermissionsTransaction.HasPermissionThrowUnAuthorized(apiUserId, "billing-yn");
      // Settings are read for the userId in the route, using the currency from GetAccountCurrency.
      var response = _billingConfigTransaction.GetUserBillingSettings(userId, GetAccountCurrency());
      return Request.CreateResponse(HttpStatusCode.OK, response);
    }

    /// <summary>
    /// This method used to update the billing status
    /// </summary>
    ///<param name="status">a billing status</param>
    /// <exception cref="InValidUserIdentityException">Thrown when apiuser is invalid</exception>
    /// <exception cref="UnAuthorizedException">Thrown when permission denied</exception>
    /// <exception cref="PaymentDetailsException">Thrown when user is not in defaultersList</exception>
    /// <response code="200">billing status has been updated successfully</response>
    /// <response code="400">billing status is invalid</response>
    /// <response code="400">billing status  already invoiced</response>
    [ValidateModel]
    [Audit("billingConfig", "SetBillingStatus", "", "status")]
    [HttpPost]
    [Route("billing-config/billing-status/{status}")]
    public HttpResponseMessage SetBillingStatus(string status)
    {
      // This uses the same guard as UpdateBillingConfig: the caller's own UserId must hold
      // billing-yn before anything changes.
      var apiUserDetails = _userTransaction.GetApiUser();
      var userName = apiUserDetails.UserName;
      int apiUserId = apiUserDetails.UserId;
      // The status is written for the id from GetConditionalApiUserId, not for the caller's own
      // id.
      var patientId = _userTransaction.GetConditionalApiUserId();
      if (!_userPermissionsTransaction.HasPermission(apiUserId, "billing-yn"))
      {
        //owner does not have billing privilege
        var errorMessage = string.Format(Resource.NotAuthorizedBilling, userName);
        throw new UnAuthorizedException(errorMessage);//Not authorized to add or update billing details
      }

      //update billing status
      var response = _billingConfigTransaction.SetBillingStatus(patientId, status);
      // The transaction result goes straight to CreateResponse, so its type picks the overload. An
      // HttpStatusCode becomes the response status, and any other value becomes the body of a 200.
      return Request.CreateResponse(response);
    }

    /// <summary>
    /// This method used to update the tax status
    /// </summary>
    /// <param name="status">a tax status</param>
    /// <exception cref="InValidUserIdentityException">Thrown when apiuser is invalid</exception>
    /// <exception cref="UnAuthorizedException">Thrown when permission denied</exception>
    /// <exception cref="PaymentDetailsException">Thrown when user is not in defaultersList</exception>
    /// <response code="200">Tax status has been updated successfully</response>
    /// <response code="400">Tax status is invalid</response>
    /// <response code="400">Tax  already invoiced</response>
    [Route("billing-config/tax-status/{status}")]
    [ValidateModel]
    [HttpPost]
    [Audit("billingConfig", "SetTaxStatus", "", "status")]
    public HttpResponseMessage SetTaxStatus(string status)
    {
      // The status string from the URL is not checked here; it reaches the transaction exactly as
      // given.
      var apiUserDetails = _userTransaction.GetApiUser();
      var userName = apiUserDetails.UserName;
      int apiUserId = apiUserDetails.UserId;
      // Tax status is stored against this owner-level id, while permission is tested on the
      // caller.
      var ownerId = _userTransaction.GetConditionalApiUserId();//owner Billing
      if (!_userPermissionsTransaction.HasPermission(apiUserId, "billing-yn"))
      {
        //owner does not have billing privilege
        var errorMessage = string.Format(Resource.NotAuthorizedBilling, userName);
        throw new UnAuthorizedException(errorMessage);//Not authorized to add or update tax status
      }

      //update tax status
      var response = _billingConfigTransaction.SetTaxStatus(ownerId, status);
      // As in SetBillingStatus, the result's type decides whether it becomes the response status
      // or the body.
      return Request.CreateResponse(response);
    }

    /// <summary>
    /// This method used to update the gateway status
    /// </summary>
    ///<param name="status">a gateway stsatus</param>
    /// <exception cref="InValidUserIdentityException">Thrown when apiuser is invalid</exception>
    /// <exception cref="UnAuthorizedException">Thrown when permission denied</exception>
    /// <exception cref="PaymentDetailsException">Thrown when user is not in defaultersList</exception>.
    /// <response code="200">gateway status has been updated successfully</response>
    /// <response code="400">gateway status is invalid</response>
    /// <response code="400">gateway status  already invoiced</response>
    [Route("billing-config/gateway-status/{status}")]
    [ValidateModel]
    [Audit("billingConfig", "SetGatewaysStatus", "", "status")]
    [HttpPost]
    public HttpResponseMessage SetGatewaysStatus(string status)
    {
      // This repeats the billing and tax status flow: the caller must hold billing-yn, and the
      // write goes to the owner-level id.
      var apiUserDetails = _userTransaction.GetApiUser();
      var userName = apiUserDetails.UserName;
      int apiUserId = apiUserDetails.UserId;
      var ownerId = _userTransaction.GetConditionalApiUserId();//owner Billing
      if (!_userPermissionsTransaction.HasPermission(apiUserId, "billing-yn"))
      {
        //owner does not have billing privilege
        var errorMessage = string.Format(Resource.NotAuthorizedBilling, userName);
        throw new UnAuthorizedException(errorMessage);//Not authorized to add or update gateway status
      }

      //update gateway status
      var response = _billingConfigTransaction.SetGatewaysStatus(ownerId, status);
      // The same CreateResponse overload choice as SetBillingStatus applies to this result.
      return Request.CreateResponse(response);
    }

    /// <summary>
    /// This method used to get a currency configuration details
    /// </summary>
    /// <returns>response of currnecy configuration status or <see cref="CurrencyConfigDto"/></returns>
    /// <exception cref="InValidUserIdentityException">Thrown when api usser is invalid</exception>
    /// <exception cref="UnAuthorizedException">Thrown when permission denied</exception>
    /// <exception cref="PaymentDetailsException">Thrown when billing configded is not available</exception>
    [ValidateModel]
    [AllowDefaulter]
    [HttpGet]
    [Route("billing-config/currency-config")]
    public HttpResponseMessage GetCurrencyConfig()
    {
      // Unlike the write actions, both the permission check and the read use the id from
      // GetConditionalApiUserId, not the caller's own UserId. HasPermissionThrowUnAuthorized is
      // called only for its throw.
      var apiUserId = _userTransaction.GetConditionalApiUserId();
      _userPermissionsTransaction.HasPermissionThrowUnAuthorized(apiUserId, "billing-yn");
      var response = _billingConfigTransaction.GetCurrencyConfig(apiUserId);
      return Request.CreateResponse(HttpStatusCode.OK, response);
    }

    /// <summary>
    /// This method used to update a currency configuration details
    /// </summary>
    /// <param name="input">a <see cref="CurrencyConfigDto"/></param>
    /// <exception cref="InValidUserIdentityException">Thrown when api usser is invalid</exception>
    /// <exception cref="UnAuthorizedException">Thrown when permission denied</exception>
    /// <exception cref="PaymentDetailsException">Thrown when user is not in defaultersList</exception>
    ///  <response code="200">OK</response>
    /// <response code="400">when billingconfig id  is invalid</response>
    /// <response code="409">OwnerId has been added in DefaultersList.</response>
    [ValidateModel]
    [Audit("billingConfig", "UpdateCurrencyConfig", "", "")]
    [HttpPost]
    [Route("billing-config/currency-config")]
    public HttpResponseMessage UpdateCurrencyConfig(CurrencyConfigDto input)
    {
      // The caller's UserId is used only for the permission check; the update is tied to ownerId.
      var apiUserDetails = _userTransaction.GetApiUser();
      var ownerId = _userTransaction.GetConditionalApiUserId();
      if (!_userPermissionsTransaction.HasPermission(apiUserDetails.UserId, "billing-yn"))
        throw new UnAuthorizedException(Resource.NotAuthorized);
      //update Currency configuration
      var response = _billingConfigTransaction.UpdateCurrencyConfig(input, ownerId);
      // The result becomes either the status or the body, depending on its type, as in
      // SetBillingStatus.
      return Request.CreateResponse(response);
    }

    /// <summary>
    /// This method used to add a tax rule
    /// </summary>
    /// <param name="input">a <see cref="TaxRuleDto"/></param>
    /// <exception cref="InValidUserIdentityException">Thrown when apiuser is invalid</exception>
    /// <exception cref="UnAuthorizedException">Thrown when permission denied</exception>
    /// <exception cref="PaymentDetailsException">Thrown when billing congigration is not available</exception>
    /// <returns><see cref="HttpResponseMessage"/>response of adding a taxrule or <see cref="TaxRuleDto"/></returns>
    /// <response code="200">OK</response>
    /// <response code="201">Tax rule has been addedsuccessfully.</response>
    /// <response code="200">TaxRuleName</response>
    /// <response code="400">if input TaxRuleName is not valid</response>
    /// <response code="409">TaxRule with same name already exists.</response>

    [ValidateModel]
    [Audit("TaxRules", "AddTaxRule", "", "input.TaxRuleName")]
    [HttpPost]
    [Route("tax-rules")]
    public HttpResponseMessage AddTaxRule(TaxRuleDto input)
    {
      // Both the caller's id and the owner-level id go to the transaction. The value returned by
      // AddTaxRule is sent as the body of a 200.
      var apiUserDetails = _userTransaction.GetApiUser();
      int apiUserId = apiUserDetails.UserId;
      var ownerId = _userTransaction.GetConditionalApiUserId();
      // Call Billing Permission
      if (!_userPermissionsTransaction.HasPermission(apiUserDetails.UserId, "billing-yn"))
        throw new UnAuthorizedException(Resource.NotAuthorized);
      var taxRuleId = _taxRuleTransaction.AddTaxRule(input, apiUserId, ownerId);
      return Request.CreateResponse(HttpStatusCode.OK, taxRuleId);
    }

    /// <summary>
    /// This method used to update a tax rule
    /// </summary>
    /// <param name="taxRuleId">a <see cref="int"/></param>
    /// <param name="input">a <see cref="TaxRuleDto"/></param>
    /// <exception cref="InValidUserIdentityException">Thrown when apiuser is invalid</exception>
    /// <exception cref="UnAuthorizedException">Thrown when permission denied</exception>
    /// <exception cref="PaymentDetailsException">Thrown when tax rule does not exists to update</exception>
    ///<response code="200">Tax rule has been updated successfully.</response>
    ///<response code="400">TaxRuleId is less than 1.</response>
    ///<response code="400">Bad Request</response>
    ///<response code="409">TaxRule has been invoiced previously. Therefore can not allow to change.</response>
    ///<response code="404">TaxRule with same name already exists.</response>
    [ValidateModel]
    [Audit("TaxRules", "UpdateTaxRule", "TaxRuleId", "input.TaxRuleName")]
    [HttpPut]
    [Route("tax-rules/{taxRuleId:int:min(1)}")]
    public HttpResponseMessage UpdateTaxRule(int taxRuleId, TaxRuleDto input)
    {
      // This follows the same sequence as AddTaxRule: resolve the caller and owner ids, require
      // billing-yn on the caller, then pass the route's taxRuleId and both ids to the transaction.
      var apiUserDetails = _userTransaction.GetApiUser();
      int apiUserId = apiUserDetails.UserId;
      var ownerId = _userTransaction.GetConditionalApiUserId();

      // Call Billing Permission
      if (!_userPermissionsTransaction.HasPermission(apiUserDetails.UserId, "billing-yn"))
        throw new UnAuthorizedException(Resource.NotAuthorized);

      var response = _taxRuleTransaction.UpdateTaxRule(taxRuleId, input, apiUserId, ownerId);
      return Request.CreateResponse(HttpStatusCode.OK, response);
    }

    /// <summary>
    /// This method used to get the tax rule info
    /// </summary>
    /// <param name="taxRuleId">a <see cref="int"/></param>
    /// <exception cref="InValidUserIdentityException">Thrown when apiuser is invalid</exception>
    /// <exception cref="UnAuthorizedException">Thrown when permission denied</exception>
    /// <exception cref="PaymentDetailsException">Thrown when taxrule is invalid</exception>
    /// <returns><see cref="HttpResponseMessage"/>response of tax rule or <see cref="TaxRuleDto"/></returns>
    /// <response code="400">TaxRuleId should be greaterthenzero</response>
    /// <response code="200">OK</response>
    [Route("tax-rules/{taxRuleId:int:min(1)}", Name = "GetTaxRuleDetails")]
    [HttpGet]
    public HttpResponseMessage GetTaxRuleDetails(int taxRuleId)
    {
      // No permission check happens here. The rule is read for the id that ConditionalApiUser
      // returns with its default arguments, along with the account currency.
      var apiUserId = _userTransaction.ConditionalApiUser();
      var response = _taxRuleTransaction.GetTaxRuleDetails(taxRuleId, apiUserId, GetAccountCurrency());
      // A default rule's rate gets a suffix, so TaxRate "5" becomes "5 (Default)". string.Concat
      // treats null as empty, so a null TaxRate becomes " (Default)".
      if (response.IsDefaultCheckbox)
        response.TaxRate = string.Concat(response.TaxRate, " ", "(Default)");
      // The flag is cleared after it is used, so callers always receive IsDefaultCheckbox as
      // false. They can tell a default rule only from the suffix.
      response.IsDefaultCheckbox = false;
      return Request.CreateResponse(HttpStatusCode.OK, response);
    }

    /// <summary>
    /// This method used to get all tax rules list
    /// </summary>
    /// <returns><see cref="HttpResponseMessage"/>response of taxrules or list of <see cref="TaxRuleDto"/></returns>
    /// <exception cref="InValidUserIdentityException">Thrown when apiuser is invalid</exception>
    /// <exception cref="UnAuthorizedException">Thrown when permission denied</exception>
    /// <exception cref="PaymentDetailsException">Thrown when taxrule is not available</exception>
    /// <response code="200">OK</response>
    /// <response code="400">bad request</response>
    [ValidateModel]
    [AllowDefaulter]
    [HttpGet]
    [Route("tax-rules")]
    public HttpResponseMessage GetAllTaxRules(bool ownerTaxRules = false)
    {
      // ownerTaxRules defaults to false and is passed to ConditionalApiUser to pick whose rules
      // are listed. No billing-yn check is made for this read.
      var apiUserId = _userTransaction.ConditionalApiUser(ownerTaxRules);
      var response = _taxRuleTransaction.GetAllTaxRules(apiUserId);
      response.TaxRuleList = response.TaxRuleList.OrderBy(s => s.IsDefaultCheckbox).ThenBy(s => s.TaxRuleName);
      // The filter keeps every non-default rule, but only those default rules whose TaxRuleId is 4
      // or below. Example: default rule 2 stays, default rule 9 is dropped, and non-default rule 9
      // stays. The final OrderBy starts a fresh sort, so the list comes out ordered by
      // TaxRuleName.
      response.TaxRuleList =
        response.TaxRuleList.Where(s => s.TaxRuleId <= 4 || !s.IsDefaultCheckbox).OrderBy(s => s.TaxRuleName);
      return Request.CreateResponse(HttpStatusCode.OK, response);
    }

    /// <summary>
    /// This method used to delete a tax rule
    /// </summary>
    /// <param name="taxRuleId">a <see cref="int"/></param>
    ///  <exception cref="InValidUserIdentityException">Thrown when apiuser is invalid</exception>
    /// <exception cref="UnAuthorizedException">Thrown when permission denied</exception>
    /// <exception cref="PaymentDetailsException">Thrown when tax rule is not available</exception>
    /// <response code="200">OK</response>
    /// <response code="400">Bad Request</response>
    /// <response code="409">Taxrule has been asscoiated with item</response>
    [Audit("TaxRules", "DeleteTaxRule", "taxRuleId", "")]
    [Route("tax-rules/{taxRuleId:int:min(1)}")]
    [HttpDelete]
    public HttpResponseMessage DeleteTaxRule(int taxRuleId)
    {
      // Deletion uses the same guard as the other tax-rule writes. The transaction's result is
      // returned as the body of a 200.
      var apiUserDetails = _userTransaction.GetApiUser();
      int apiUserId = apiUserDetails.UserId;
      var ownerId = _userTransaction.GetConditionalApiUserId();
      if (!_userPermissionsTransaction.HasPermission(apiUserDetails.UserId, "billing-yn"))
        throw new UnAuthorizedException(Resource.NotAuthorized);
      var response = _taxRuleTransaction.DeleteTaxRule(taxRuleId, apiUserId, ownerId);
      return Request.CreateResponse(HttpStatusCode.OK, response);
    }

    /// <summary>
    /// This method returns the currency info
    /// </summary>
    /// <param name="currencyId">a <see cref="int"/></param>
    /// <returns><see cref="HttpResponseMessage"/>response of currency info or <see cref="CurrencyDto"/></returns>
    /// <exception cref="InValidUserIdentityException">Thrown when apiuser is invalid</exception>
    [AllowDefaulter]
    [HttpGet]
    [Route("currencies/{currencyId:int:min(1)}", Name = "GetCurrencyDetails")]
    public HttpResponseMessage GetCurrencyDetails(int currencyId)
    {
      // Apart from the class-level ValidateRights, there is no identity lookup or permission check
      // here. Any currency id of 1 or more is looked up directly.
      var currencyDto = _currencyTransaction.GetCurrencyById(currencyId);
      return Request.CreateResponse(HttpStatusCode.OK, currencyDto);
    }

    /// <summary>
    /// This method returns the list of currencies
    /// </summary>
    /// <returns><see cref="HttpResponseMessage"/>response of currnecy or list<see cref="CurrencyDto"/></returns>
    /// <exception cref="InValidUserIdentityException">Thrown when apiuser is invalid</exception>
    /// <response code="401">Not Authorized</response>
    /// <response code="400">Bad Request</response>

    [Route("currencies")]
    [AllowDefaulter]
    [HttpGet]
    public HttpResponseMessage GetCurrencies([FromUri] CurrencySearchDto searchDto)
    {
      var apiUserId = _userTransaction.ConditionalApiUser();
      // The list depends only on the query-string fields bound into searchDto through FromUri.
      var response = _currencyTransaction.GetCurrencyList(searchDto);
      return Request.CreateResponse(HttpStatusCode.OK, response);
    }

    /// <summary>
    /// This method used to update a currency name
    /// </summary>
    /// <param name="currencyId">a <see cref="int"/></param>
    ///<param name="currencyDto">a <see cref="CurrencyDto"/></param>
    ///<exception cref="InValidUserIdentityException">Thrown when apiuser is invalid</exception>
    ///<exception cref="UnAuthorizedException">Thrown when permission denied</exception>
    ///<exception cref="PaymentDetailsException">Thrown when currency does not exists</exception>
    ///<response code="200">Currency has been added or updated.</response>
    ///<response code="400">CurrencyId should be greaterthenzero.</response>
    ///<response code="400">Bad Request</response>
    [Route("currencies/{currencyId:int:min(1)}")]
    [HttpPut]
    public HttpResponseMessage UpdateCurrency(int currencyId, CurrencyDto currencyDto)
    {
      // This action has no billing-yn check. Access is decided instead by HasAcccessToCurrency,
      // given the owner-level id and the route's currencyId.
      var apiUserDetails = _userTransaction.GetApiUser();
      int apiUserId = apiUserDetails.UserId;
      var ownerId = _userTransaction.GetConditionalApiUserId();

      //check the authorization 
      var currencyAuthorization = _currencyTransaction.HasAcccessToCurrency(ownerId, currencyId);
      // A refused check throws, with "  default currency" appended to Resource.NotAuthorized.
      if (!currencyAuthorization.IsAuthorized)
        throw new UnAuthorizedException(Resource.NotAuthorized + "  default currency");

      // currencyId from the route is used only in the access check. The write receives currencyDto
      // and the caller's own id, and the response is a 200 with no body.
      _currencyTransaction.AddOrUpdateCurrency(currencyDto, apiUserId);
      return Request.CreateResponse(HttpStatusCode.OK);
    }

    /// <summary>
    /// This method used get the list of recurring durations
    /// </summary>
    /// <param name="recurringType">a <see cref="int"/></param>
    /// <exception cref="InValidUserIdentityException">Thrown when apiuser is invalid</exception>
    /// <returns><see cref="HttpResponseMessage"/>response of recurringdutaion or list of <see cref="RecurringDurationDto"/></returns>
    /// <exception cref="UnAuthorizedException">Thrown when permission denied</exception>
    /// <exception cref="PaymentDetailsException">Thrown when billing configuration not available</exception>
    /// <response code="200">OK</response>
    /// <response code="400">Bad Request</response>
    [HttpGet]
    [Route("recurring-durations/{recurringType}")]
    public HttpResponseMessage GetRecurringDurationList(string recurringType)
    {
      // recurringType comes from the URL and is passed on with the resolved user id. Unlike
      // AddRecurring, it is not checked against "ondemand" or "subscription" here.
      var apiUserId = _userTransaction.ConditionalApiUser();
      var response = _recurringDurationsTransaction.GetRecurringDurationList(apiUserId, recurringType);
      return Request.CreateResponse(HttpStatusCode.OK, response);
    }

    /// <summary>
    /// This method used to add a recurring duration
    /// </summary>
    /// <param name="input">a <see cref="RecurringDurationDto"/></param>
    /// <returns><see cref="HttpResponseMessage"/>response of recurring duration or <see cref="RecurringDurationDto"/></returns>
    /// <exception cref="InValidUserIdentityException">Thrown when apiuser is invalid</exception>
    /// <exception cref="UnAuthorizedException">Thrown when permission denied</exception>
    /// <exception cref="PaymentDetailsException">Thrown when recurring duration is not available</exception>
    /// <response code="200">RecurringDurationId</response>
    /// <response code="200">OK</response>
    /// <response code="400">Bad Request.</response>
    /// <response code="409">Duration already exists.</response>
    [HttpPost]
    [Route("recurring-durations")]
    [Audit("RecurringDurations", "AddRecurring", "", "input.DisplayName")]
    [ValidateModel]
    public HttpResponseMessage AddRecurring(RecurringDurationDto input)
    {
      var apiUserDetails = _userTransaction.GetApiUser();
      int apiUserId = apiUserDetails.UserId;
      int ownerId = _userTransaction.GetConditionalApiUserId();

      // Only the exact lowercase strings "ondemand" and "subscription" pass. The comparison is
      // ordinal and case-sensitive, so "OnDemand" throws RecurringDurationException. This check
      // runs before the permission check, so an invalid type is reported even to a caller without
      // billing-yn.
      if (input.RecurringType != "ondemand" && input.RecurringType != "subscription")
        throw new RecurringDurationException(Resource.NotValidRecuringType);
      // Call Billing Permission

      if (!_userPermissionsTransaction.HasPermission(apiUserDetails.UserId, "billing-yn"))
        throw new UnAuthorizedException(Resource.NotAuthorized);

      // NoOfDays is forced to 0 for on-demand durations whatever the client sent. For example, an
      // ondemand input with NoOfDays 30 is passed on with 0.
      if (input.RecurringType == "ondemand")
        input.NoOfDays = 0;
      // The id returned by AddRecurring is sent as the body of a 200.
      var orderId = _recurringDurationsTransaction.AddRecurring(input, apiUserId, ownerId);
      return Request.CreateResponse(HttpStatusCode.OK, orderId);
    }

    /// <summary>
    /// This method used to update the recurring duration
    /// </summary>
    /// <param name="recurringDurationId">a <see cref="int"/></param>
    /// <param name="input">a <see cref="RecurringDurationDto"/></param>
    /// <returns><see cref="HttpResponseMessage"/>response of updating recurring duration info</returns>
    /// <exception cref="InValidUserIdentityException">Thrown when apiuser is invalid</exception>
    /// <exception cref="UnAuthorizedException">Thrown when permission denied</exception>
    /// <exception cref="PaymentDetailsException">Thrown when recurring duration  difference is less than 0</exception>
    /// <response code="200">Recurring Duration has been updated successfully.</response>
    /// <response code="200">OK</response>
    /// <response code="400">Bad Request</response>
    /// <response code="409">Duration already exists.</response>
    [HttpPut]
    [ValidateModel]
    [Audit("RecurringDurations", "UpdateRecurring", "RecurringDurationId", "input.DisplayName")]
    [Route("recurring-durations/{recurringDurationId:int:min(1)}")]
    public HttpResponseMessage UpdateRecurring(int recurringDurationId, RecurringDurationDto input)
    {
      // Unlike AddRecurring, this action neither checks RecurringType nor resets NoOfDays. After
      // the billing-yn check, input reaches the transaction as received.
      var apiUserDetails = _userTransaction.GetApiUser();
      int apiUserId = apiUserDetails.UserId;
      int ownerId = _userTransaction.GetConditionalApiUserId();

      // Call Billing Permission

      if (!_userPermissionsTransaction.HasPermission(apiUserDetails.UserId, "billing-yn"))
        throw new UnAuthorizedException(Resource.NotAuthorized);

      var response = _recurringDurationsTransaction.UpdateRecurring(recurringDurationId, input, apiUserId, ownerId);
      return Request.CreateResponse(HttpStatusCode.OK, response);
    }

    /// <summary>
    /// This method used to get the recurring duration info
    /// </summary>
    /// <param name="recurringDurationId">a <see cref="int"/></param>
    /// <returns><see cref="HttpResponseMessage"/>response of recurring duration info or list of <see cref="RecurringDurationDto"/></returns>
    /// <exception cref="InValidUserIdentityException">Thrown when apiuser is invalid</exception>
    /// <exception cref="UnAuthorizedException">Thrown when permission denied</exception>
    /// <exception cref="PaymentDetailsException">Thrown when getting recurring duration info is not available</exception>
    /// <response code="400">RecurringDurationId should be greaterthenzero.</response>
    /// <response code="200">OK</response>
    /// <response code="400">Bad Request</response>
    /// <response code="404">Specified Duration does not exits.</response>
    [Route("recurring-durations/{recurringDurationId:int:min(1)}", Name = "GetRecurringDurationDetails")]
    [HttpGet]
    public HttpResponseMessage GetRecurringDurationDetails(int recurringDurationId)
    {
      // Reading a duration needs no billing-yn permission. It is looked up with the id returned by
      // ConditionalApiUser.
      var apiUserId = _userTransaction.ConditionalApiUser();
      var response = _recurringDurationsTransaction.GetRecurringDurationDetails(recurringDurationId, apiUserId);
      return Request.CreateResponse(HttpStatusCode.OK, response);
    }

    /// <summary>
    /// This method used to delete the recurring duration
    /// </summary>
    /// <param name="recurringDurationId">a <see cref="int"/></param>
    /// <returns><see cref="HttpResponseMessage"/>response of delete recurring duration</returns>
    /// <exception cref="InValidUserIdentityException">Thrown when apiuser is invalid</exception>
    /// <exception cref="UnAuthorizedException">Thrown when permission denied</exception>
    /// <exception cref="PaymentDetailsException">Thrown when deleting recurring duration is not available</exception>
    /// <response code="200">Recuring duration deleted succesfully</response>
    /// <response code="200">OK</response>
    /// <response code="400">Bad Request</response>
    /// <response code="409">Duration has been asscoiated with item.</response>
    /// <response code="409">Duration has been asscoiated with order item.</response>
    [HttpDelete]
    [Route("recurring-durations/{recurringDurationId:int:min(1)}")]
    [Audit("RecurringDurations", "DeleteRecurring", "recurringDurationId", "")]
    public HttpResponseMessage DeleteRecurring(int recurringDurationId)
    {
      // Deletion uses the same caller-permission guard as the other recurring-duration writes. The
      // route id goes to the transaction together with the caller and owner ids.
      var apiUserDetails = _userTransaction.GetApiUser();
      int apiUserId = apiUserDetails.UserId;
      int ownerId = _userTransaction.GetConditionalApiUserId();
      // Call Billing Permission

      if (!_userPermissionsTransaction.HasPermission(apiUserDetails.UserId, "billing-yn"))
        throw new UnAuthorizedException(Resource.NotAuthorized);

      var response = _recurringDurationsTransaction.DeleteRecurring(recurringDurationId, apiUserId, ownerId);
      return Request.CreateResponse(HttpStatusCode.OK, response);
    }

    /// <summary>
    /// This method used to get a item recurring duration
    /// </summary>
    /// <param name="sourceItemId">a <see cref="int"/></param>
    /// <param name="sourceItemType">a <see cref="string"/></param>
    /// <returns><see cref="HttpResponseMessage"/>response of list of items or list of <see cref="ItemRecurringDurationDto"/></returns>
    /// <exception cref="InValidUserIdentityException">Thrown when apiuser is invalid</exception>
    /// <exception cref="UnAuthorizedException">Thrown when permission denied</exception>
    /// <exception cref="PaymentDetailsException">Thrown when deleting recurring duration is not available</exception>
    /// <response code="200">OK</response>
    /// <response code="400">Bad Request</response>
    [Route("item-recurring-durations/{sourceItemId:int:min(1)}/type-name/{sourceItemType}")]
    [AllowDefaulter]
    [HttpGet]
    public HttpResponseMessage GetItemRecurringDurations(int sourceItemId, string sourceItemType)
    {
      // ConditionalApiUser is given false plus an anonymous object carrying the item type and id.
      var apiUserId = _userTransaction.ConditionalApiUser(false, new { sourceItemType, sourceItemId });
      // The resolved id is turned into its UserAccountId. The item durations are then looked up by
      // account rather than by user id.
      var apiUserDetails = _userTransaction.GetUserDetails(apiUserId);
      int userAccountId = apiUserDetails.UserAccountId;
      var response = _itemRecurringDurationsTransaction.GetItemRecurringDurations(sourceItemId, sourceItemType, userAccountId);
      return Request.CreateResponse(HttpStatusCode.OK, response);
    }
    #endregion
  }
}
