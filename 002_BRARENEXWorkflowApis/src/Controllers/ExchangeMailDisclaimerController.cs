/*
 * Exposes HTTP endpoints under exchange/organizations/{organizationId}/mail-disclaimers for
 * adding, listing, updating, deleting and enabling or disabling an organization's Exchange mail
 * disclaimer. Every action takes the organization id from the route. The add, list, update and
 * toggle actions write it into their DTO, and the writes also stamp the caller's ApiUserId. Each
 * action then calls the mail disclaimer transaction and wraps the result with
 * CreateResponseMessage. Because the id always comes from the URL, a body or query string cannot
 * point an action at another organization.
 */
using System.Net.Http;
using System.Web.Http;
using BRARENEX.Workflow.Apis.Attributes.Filters;
using BRARENEX.Workflow.Apis.Models.Exchange;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;

namespace BRARENEX.Workflow.Apis.Controllers
{
    /// <summary>
    /// Declared on the class, so the rights check runs for every action here, the GET list
    /// included.
    /// </summary>
    [ValidateRights]
    [RoutePrefix("exchange/organizations")]
    public class ExchangeMailDisclaimerController : BaseController
    {
        #region
        private readonly IUserPermissionsTransaction userPermTransaction;
        private readonly IOrganizationTransaction orgTransaction;
        private readonly IExchangeMialDisclaimerTransaction exchangeMialDisclaimerTransaction;

        public ExchangeMailDisclaimerController(IUserPermissionsTransaction userPermTransaction,IOrganizationTransaction orgTransaction,
            IExchangeMialDisclaimerTransaction exchangeMialDisclaimerTransaction)
        {
            this.userPermTransaction = userPermTransaction;
            this.orgTransaction = orgTransaction;
            this.exchangeMialDisclaimerTransaction = exchangeMialDisclaimerTransaction;
        }
        #endregion

        /// Posts a new Exchange Mail Disclaimer.<param name="input">Exchange Mail Disclaimer values</param>
        #region
        [Route("{organizationId:int:min(1)}/mail-disclaimers")]
        [HttpPost]
        [Audit("ExchangeMailDisclaimer", "AddExchangeMailDisclaimer", "organizationId")]
        [ValidateModel]
        public HttpResponseMessage AddExchangeMailDisclaimer(int organizationId,ExchangeMailDisclaimerDto input)
        {
            // The route id replaces any OrganizationId sent in the body, so the disclaimer is
            // always created for the organization in the URL.
            input.OrganizationId = organizationId;
            // The caller identity comes from BaseController, not from client input.
            input.ApiUserId = ApiUserId;
            return CreateResponseMessage(exchangeMialDisclaimerTransaction.AddMailDisclaimer(input));
        }
        #endregion

        /// Get All Exchange Mail Disclaimer.<param name="organizationId">Organization Id </param><param name="searchDto">Search Criteria </param>
        #region
        [Route("{organizationId:int:min(1)}/mail-disclaimers")]
        [HttpGet]
        [ValidateModel]
        public HttpResponseMessage GetAllExchangeMailDisclaimers(int organizationId, [FromUri] ExchangeMailDisclaimerSearchDto searchDto)
        {
            // A null search DTO, as when no query parameters bind, is replaced first; otherwise
            // writing OrganizationId on the next line would throw a NullReferenceException.
            searchDto = searchDto ?? new ExchangeMailDisclaimerSearchDto();
            // Overwrites any OrganizationId given in the query string, so the search always
            // carries the organization named in the URL.
            searchDto.OrganizationId = organizationId;
            return CreateResponseMessage(exchangeMialDisclaimerTransaction.GetAllMailDisclaimers(searchDto));
        }
        #endregion

        /// Delete a Exchange Mail Disclaimer.<param name="organizationId">Organization Id </param>
        #region
        [Route("{organizationId:int:min(1)}/mail-disclaimers")]
        [HttpDelete]
        [ValidateModel]
        [Audit("ExchangeMailDisclaimer", "DeleteExchangeMailDisclaimer", "organizationId")]
        public HttpResponseMessage DeleteExchangeMailDisclaimer(int organizationId)
        {
            // Removal is keyed by organization id and caller only, with no disclaimer id, so the
            // transaction chooses what is deleted for that organization.
            return CreateResponseMessage(exchangeMialDisclaimerTransaction.DeleteMailDisclaimer(organizationId, ApiUserId));
        }
        #endregion

        /// Enable or Disable the Exchange Mail Disclaimer.<param name="input">Organization or Apiuser</param><param name="organizationId">Organization Id</param>
        #region
        [Route("{organizationId:int:min(1)}/mail-disclaimers/enable-disable")]
        [HttpPut]
        [ValidateModel]
        [Audit("ExchangeMailDisclaimer", "EnableDisableExchangeMailDisclaimer", "organizationId")]
        public HttpResponseMessage EnableDisableExchangeMailDisclaimer(int organizationId,ExchangeMailDisclaimerEnableDisableDto input)
        {
            // The route id and caller id are set after binding, so values sent for them in the
            // body are ignored.
            input.OrganizationId = organizationId;
            input.ApiUserId = ApiUserId;
            return CreateResponseMessage(exchangeMialDisclaimerTransaction.EnableDisableMailDisclaimer(input));
        }
        #endregion

        /// Update the Exchange Mail Disclaimer.<param name="input">Exchange Mail Disclaimer values</param><param name="organizationId">Organization Id</param>
        #region
        [Route("{organizationId:int:min(1)}/mail-disclaimers")]
        [HttpPut]
        [ValidateModel]
        [Audit("ExchangeMailDisclaimer", "UpdateExchangeMailDisclaimer", "organizationId")]
        public HttpResponseMessage UpdateExchangeMailDisclaimer(int organizationId, ExchangeMailDisclaimerDto input)
        {
            // Unlike the blocked domain rule update, this action copies the route id into the DTO,
            // so the URL rather than the body decides which organization's disclaimer changes.
            input.OrganizationId = organizationId;
            input.ApiUserId = ApiUserId;
            return CreateResponseMessage(exchangeMialDisclaimerTransaction.UpdateMailDisclaimer(input));
        }
        #endregion
    }
}
