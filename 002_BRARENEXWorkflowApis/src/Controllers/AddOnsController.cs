/*
 * Serves HTTP endpoints under "sold-addons" for selling an add-on against a sold plan, and for
 * listing, reading, updating and deleting sold add-ons. Each action sets the acting or filtering
 * API user id from the caller's role, hands the work to injected transaction services, and returns
 * the result as JSON. A sale also builds a localized response and email payload, adds any tax
 * rules assigned to the add-on, and then sends confirmation emails to the customer and to admins.
 * Read, update and delete check per-record rights and throw ForbiddenRequestException when the
 * caller lacks them.
 */
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web.Http;
using BRARENEX.Common.Validation.Exceptions;
using BRARENEX.Common.WebApi.Models;
using BRARENEX.Workflow.Apis.Attributes.Filters;
using BRARENEX.Workflow.Apis.Extensions;
using BRARENEX.Workflow.Apis.Models.AddOns;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;

namespace BRARENEX.Workflow.Apis.Controllers
{
    [RoutePrefix("sold-addons")]
    [ValidateRights]
    public class AddOnsController: BaseController
    {
        /// <summary>
        /// Services are assigned once in the constructor and held read-only for the controller's
        /// lifetime.
        /// </summary>
        private readonly IAddOnsTransaction _addOnsTransaction;
        private readonly IUserPermissionsTransaction _userPermTransaction;
        private readonly ISoldPlanTransaction _soldPlanTransaction;
        private readonly IUserTransaction _userTransaction;
        private readonly ICResourceTransaction _cResourceTransaction;
        private readonly IInvoiceTransaction _invoiceTransaction;
        private readonly ITaxRuleTransaction _taxRuleTransaction;
        private readonly IBillingReportTransaction _billReportTransaction;
        private readonly IEmailHelperTransaction _emailHelperTransaction;
        private readonly IResourceTransaction _resourceTransaction;

        public AddOnsController(IAddOnsTransaction addonsTransaction, IUserPermissionsTransaction userPermTransaction, ISoldPlanTransaction soldPlanTransaction, IUserTransaction userTransaction, IEmailHelperTransaction emailHelperTransaction, ICResourceTransaction cresourceTransaction, IResourceTransaction resourceTransaction, IInvoiceTransaction invoiceTransaction
            , IBillingReportTransaction biilBillingReportTransaction, ITaxRuleTransaction taxRuleTransaction)
        {
            _addOnsTransaction = addonsTransaction;
            _userPermTransaction = userPermTransaction;
            _soldPlanTransaction = soldPlanTransaction;
            _userTransaction = userTransaction;
            _emailHelperTransaction = emailHelperTransaction;
            _cResourceTransaction = cresourceTransaction;
            _resourceTransaction = resourceTransaction;
            _invoiceTransaction = invoiceTransaction;
            _taxRuleTransaction = taxRuleTransaction;
            _billReportTransaction = biilBillingReportTransaction;

        }
        /// <summary>
        /// Handles POST to the prefix root. The sale happens first, then resource lookups, response
        /// and email building, tax enrichment, and finally the two emails.
        /// </summary>
        [Route("")]
        [ValidateModel]
        [Audit("AddOns","SellAddOn")]
        [HttpPost]
        public HttpResponseMessage SellAddOn(SellAddonDto input)
        {
            // Super admins always act as CurrentApiUserId, and any ConditionalApiUserId sent in
            // the body is overwritten.
            if (_userTransaction.IsSuperAdmin())
                input.ConditionalApiUserId = CurrentApiUserId;

            // SoldPlanId arrives encoded. It is decoded once and reused for the ownership check
            // and the sale.
            var inputSoldPlanId = input.SoldPlanId.DecodeToNullableInt();
            var basicAuthUserId = _userTransaction.GetUserApiUserId();
            // The caller's own value is kept only when the basic-auth user owns the sold plan or
            // the caller is a prospect portal application user. Otherwise the sale runs as
            // CurrentApiUserId.
            if (_soldPlanTransaction.GetAgainstSoldPlanId(inputSoldPlanId).ZAPICustomerUserId != basicAuthUserId
                    && (!CurrentUser.IsProspectPortalApplicationUser))
                input.ConditionalApiUserId = CurrentApiUserId;

            // The returned details feed the customer response, the email payload, and the SiteId
            // used for both emails.
            AddOnSellDetails details =
                _addOnsTransaction.SellAddOn(
                    input.AddOnId.DecodeToInt(),
                    input.ConditionalApiUserId,
                    input.Qty.DecodeToInt(),
                    inputSoldPlanId, input.SiteId);

            // Both resource lookups use input.Language, and both are shared by the response and
            // the email DTO.
            var addonResource = _resourceTransaction.GetByKeyAndCulture(
                            ResourceConstants.Keys.CATEGORY_Addons__RESOURCE_NAME, input.Language
                        );

            var soldPlanResource = _resourceTransaction.GetByKeyAndCulture(
                           ResourceConstants.Keys.CATEGORY_SoldPlan__RESOURCE_NAME, input.Language
                       );

            // The response echoes the still-encoded SoldPlanId from the input rather than the
            // decoded value.
            AddOnSellOrderResponseDto response =
                AddOnSellOrderResponseDto.Instance.GetCustomerResponse(details, input.SoldPlanId, addonResource, soldPlanResource);
            var emailDto = AddOnSellOrderEmailDto.Isntance.GetEmailDto(details, input.Qty.DecodeToInt(), addonResource, soldPlanResource);


            var addOnId = input.AddOnId.DecodeToInt();
            // Looks up the tax assignments for this single add-on under the add-on entity type.
            var allTaxIds = _taxRuleTransaction.GetTaxAssignmentsOperation(new int[] { addOnId },
                BRARENEX.Common.Constants.EntityTypeConstants.APP_ADD_ONS
            );

            // If the result, its TaxRules, or the list is null or empty, TaxesForEmail is left as
            // GetEmailDto set it.
            if (allTaxIds != null && allTaxIds.TaxRules != null && allTaxIds.TaxRules.Any())
            {
                // Distinct makes sure a rule assigned more than once is fetched and listed only
                // once.
                var taxRuleIds = allTaxIds.TaxRules.Select(d => d.TaxRuleId).Distinct().ToList();
                var taxRules = _taxRuleTransaction.GetAllAssignedTaxesResponseByIds(taxRuleIds);
                if (taxRules != null && taxRules.Any())
                {
                    // Fixed rules show their amount through ToAmountString, and all other rules
                    // show a percentage: a Percent of 7.5 becomes "7.50%". Lines are always marked
                    // not removable.
                    emailDto.TaxesForEmail = taxRules.Select(d => new Transactions.Helper.Emails.AddOnTaxDetail()
                    {
                        Description = d.Description,
                        IsRemovable =false,
                        TaxName = d.Title,
                        TaxPercent = d.RuleType==Transactions.TaxRule.TaxRuleType.FIXED ? d.AmountFixed.ToAmountString() :  d.Percent.ToString("0.00") +"%"
                    }).ToList();
                }
                

            }

            // The customer email is sent first, then the admin email with the
            // AddOnSaleNotification flag. Both are sent as CurrentApiUserId for the site the sale
            // returned.
            _emailHelperTransaction.SendOrderConfirmationEmailToCustomerFromAdminUsingGroup(CurrentApiUserId,details.SiteId, emailDto);
            _emailHelperTransaction.SendOrderConfirmationEmailtoAdminUsingGroup(CurrentApiUserId, SystemEmailFlags.AddOnFlags.AddOnSaleNotification, details.SiteId, emailDto);

            // A successful sale answers 202 Accepted rather than 200.
            return new HttpResponseMessage(HttpStatusCode.Accepted)
                       {
                           Content = new ObjectContent(response.GetType(), response, this.GetJsonFormatter())
                       };
        }

        /// <summary>
        /// Lists sold add-ons and scopes the search filter by who is calling before querying.
        /// </summary>
        [ValidateModel]
        [HttpGet]
        [Route("")]
        public HttpResponseMessage GetAllSoldAddOns([FromUri]SellAddonSearchDto searchDto)
        {

            

            // A positive id from basic auth marks a customer portal call, so results are pinned to
            // that customer.
            var basicAuthUserId = _userTransaction.GetUserApiUserId();
            //CustomerPortal
            if ( basicAuthUserId>0
            )
            {
                searchDto.Adv_CustomerzApiUserId = basicAuthUserId;
            }

            else
            {
                // Prospect portal application users keep whatever filter they sent.
                if ((CurrentUser != null && CurrentUser.IsProspectPortalApplicationUser) || _userTransaction.IsProspectPortalApplicationUser())
                {


                }
                else
                {
                    // Everyone else keeps a positive conditional customer filter. A value of zero
                    // or below defaults to the current user: for example, 0 becomes
                    // CurrentApiUserId.
                    searchDto.Adv_ConditionalCustomerzApiUserId = searchDto.Adv_ConditionalCustomerzApiUserId > 0
                        ? searchDto.Adv_ConditionalCustomerzApiUserId
                        : CurrentApiUserId;
                }
               
            }

            var allSoldAddOns = _addOnsTransaction.GetAllSoldAddOns(searchDto);

            HttpResponseMessage rMsg = new HttpResponseMessage(HttpStatusCode.OK)
            {
                Content = new ObjectContent(allSoldAddOns.GetType(), allSoldAddOns, this.GetJsonFormatter())
            };

            return rMsg;
        }

        /// <summary>
        /// The min(1) route constraint rejects zero or negative ids before the action runs. The
        /// rights check must precede the delete.
        /// </summary>
        [Route("{soldAddOnId:int:min(1)}")]
        [Audit("AddOns","DeleteSoldAddon","soldAddOnId")]

        [HttpDelete]
        public HttpResponseMessage DeleteSoldAddon(int soldAddOnId)
        {
            HttpResponseMessage rMsg;

            if (!_addOnsTransaction.CanDeleteSoldAddon(soldAddOnId, CurrentApiUserId))
            {
                throw new ForbiddenRequestException(CurrentUser.CurrentUserRoleTypeId,
                    HttpResources.FORBIDDEN_ACCESS_DO_NOT_HAVE_RIGHTS);
            }

            _addOnsTransaction.DeleteSoldAddon(soldAddOnId);

            // An empty CResponseDto signals success on a delete.
            rMsg = new HttpResponseMessage(HttpStatusCode.OK)
            {
                Content = new ObjectContent(typeof(CResponseDto), new CResponseDto(), this.GetJsonFormatter())
            };

            return rMsg;
        }

        /// <summary>
        /// The details are loaded before the rights check. Having either the update right or the
        /// delete right is enough to read them.
        /// </summary>
        [Route("{soldAddOnId:int:min(1)}", Name = "GetSoldAddonDetails")]
        [HttpGet]
        public HttpResponseMessage GetSoldAddonDetails(int soldAddOnId)
        {
            // The lookup already receives CurrentApiUserId, in addition to the explicit check that
            // follows.
            var soldAddOnDetails = _addOnsTransaction.GetSoldAddOnDetails(soldAddOnId, CurrentApiUserId);

            if (!_addOnsTransaction.CanUpdateSoldAddon(soldAddOnId, CurrentApiUserId)
                && !_addOnsTransaction.CanDeleteSoldAddon(soldAddOnId, CurrentApiUserId))
            {
                throw new ForbiddenRequestException(CurrentUser.CurrentUserRoleTypeId,
                    HttpResources.FORBIDDEN_ACCESS_DO_NOT_HAVE_RIGHTS);
            }

            var rMsg = new HttpResponseMessage(HttpStatusCode.OK)
            {
                Content = new ObjectContent(soldAddOnDetails.GetType(), soldAddOnDetails, this.GetJsonFormatter())
            };

            return rMsg;
        }

        [ValidateModel]
        [Route("{soldAddOnId:int:min(1)}")]
        [Audit("AddOns","UpdateSoldAddon","soldAddOnId")]
        [HttpPut]
        public HttpResponseMessage UpdateSoldAddOn(int soldAddOnId, AddUpdateSoldAddOnDto input)
        {
            // An update always runs as the current user, whatever id was sent in the body.
            input.ConditionalApiUserId = CurrentApiUserId;

            // SiteId must be present and positive. A null or zero value throws
            // InvalidModelException keyed to the business site id.
            if (input.SiteId.HasValue && input.SiteId.Value>0)
            {

            }
            else
            {
                throw new InvalidModelException(ResourceConstants.Keys.BUSINESS_SITE_ID, ResourceConstants.ModelState.BUSINESS_SITE_ID__REQUIRED, CurrentUser.CurrentUserRoleTypeId);
            }

            // Rights are checked only after the site id has been validated.
            if (!_addOnsTransaction.CanUpdateSoldAddon(soldAddOnId, CurrentApiUserId))
            {
                throw new ForbiddenRequestException(CurrentUser.CurrentUserRoleTypeId,
                    HttpResources.FORBIDDEN_ACCESS_DO_NOT_HAVE_RIGHTS);
            }

            // Price arrives encoded. If it does not decode to a decimal, the request fails as an
            // invalid model.
            var decimalPrice = input.Price.DecodeToNullableDecimal();
            if (!decimalPrice.HasValue)
            {
                throw new InvalidModelException(ModelState,HttpResources.INVALID_MODEL,CurrentUser.CurrentUserRoleTypeId);
            }

            // The distributor is taken as the parent of the user behind the conditional API user
            // id.
            var actualDistributorId = _userTransaction.GetParentId(_userTransaction.GetUserAgainstApiUserId(input.GetParsedConditionalApiUserId()));
            // NumberOfTickets is decoded from its encoded form, and IsPriceRequired and SiteId are
            // passed through as given.
            _addOnsTransaction.UpdateSoldAddOn(new UpdateSoldAddOnRequestDto()
            {
                Description = input.Description,
                Price = decimalPrice.Value,
                SoldAddOnId = soldAddOnId,
                NumberOfTickets = input.NumberOfTickets.DecodeToInt(),
                Title = input.Title,
                CustomSku = input.CustomSku,
                UpdatingApiUserId = input.GetParsedConditionalApiUserId(),
                IsPriceRequired = input.IsPriceRequired,
                DistributorApiUserId = actualDistributorId,
                SiteId = input.SiteId
            });

            // Unlike delete, the update response explicitly sets Success to true.
            CResponseDto response = new CResponseDto()
            {
                Success = true
            };

            HttpResponseMessage rMsg = new HttpResponseMessage(HttpStatusCode.OK) { Content = new ObjectContent(typeof(CResponseDto), response, this.GetJsonFormatter()) };

            return rMsg;
        }
    }
}
