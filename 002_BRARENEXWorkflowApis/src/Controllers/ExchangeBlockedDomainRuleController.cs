/*
 * Exposes HTTP endpoints under exchange/organizations for adding, listing, reading, updating,
 * deleting and enabling or disabling Exchange blocked domain rules. Each action fills in what the
 * caller may not choose: the organization id from the route where the action takes one, and the
 * caller's ApiUserId from BaseController. It then hands the request to the blocked domain rule
 * transaction and turns whatever that returns into a response through CreateResponseMessage. The
 * controller keeps no state between requests beyond its injected transactions.
 */
using System.Net.Http;
using System.Web.Http;
using BRARENEX.Workflow.Apis.Attributes.Filters;
using BRARENEX.Workflow.Apis.Models.Exchange;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;

namespace BRARENEX.Workflow.Apis.Controllers
{
    /// <summary>
    /// Placed on the class, so this check applies to every action below, including the read-only
    /// GET actions.
    /// </summary>
    [ValidateRights]
    [RoutePrefix("exchange/organizations")]
    public class ExchangeBlockedDomainRuleController : BaseController
    {
        #region
        private readonly IUserPermissionsTransaction userPermTransaction;
        private readonly IExchangeBlockedDomainRuleTransaction exchangeblockedDomainRuleTransaction;
        private readonly IOrganizationTransaction orgTransaction;
        private readonly IQueuedOperationTransaction queuedOperationTransaction;

        /// <summary>
        /// The container supplies these dependencies, and every action in this class sends its work
        /// through exchangeblockedDomainRuleTransaction.
        /// </summary>
        public ExchangeBlockedDomainRuleController(IExchangeBlockedDomainRuleTransaction exchangeblockedDomainRuleTransaction,
            IUserPermissionsTransaction userPermTransaction,IOrganizationTransaction orgTransaction,
            IQueuedOperationTransaction queuedOperationTransaction)
        {
            this.exchangeblockedDomainRuleTransaction = exchangeblockedDomainRuleTransaction;
            this.userPermTransaction = userPermTransaction;
            this.orgTransaction = orgTransaction;
            this.queuedOperationTransaction = queuedOperationTransaction;
        }
        #endregion

        /// Posts a new Exchange Blocked Domain Rule.<param name="input">Exchange Blocked Domain values</param>
        #region
        [Route("{organizationId:int:min(1)}/blocked-domain-rules")]
        [HttpPost]
        [Audit("ExchangeBlockedDomainRule", "AddExchangeBlockedDomainRule", "input.OrganizationId")]
        [ValidateModel]
        public HttpResponseMessage AddExchangeBlockedDomainRule(int organizationId, ExchangeBlockedDomainRuleDto input)
        {
            // The route value overwrites any OrganizationId in the body, so a POST to
            // organizations/5 acts on organization 5 even if the body says 7. The min(1)
            // constraint keeps ids below 1 from matching this route at all.
            input.OrganizationId = organizationId;
            // ApiUserId is taken from the base controller, not the body, so the rule is always
            // recorded against the authenticated caller.
            input.ApiUserId = ApiUserId;
            return CreateResponseMessage(exchangeblockedDomainRuleTransaction.AddBlockedDomainRule(input));
        }
        #endregion

        /// Gets the Exchange Blocked Domain Rule.<param name="searchDto">Search Criteria </param>
        #region
        [Route("blocked-domain-rules")]
        [HttpGet]
        [ValidateModel]
        public HttpResponseMessage GetExchangeBlockedDomainRules([FromUri] ExchangeBlockedDomainRuleSearchDto searchDto)
        {
            // This route has no organization segment, so any narrowing to one organization comes
            // only from the query-string fields bound into the search DTO. When nothing binds, an
            // empty search object is passed rather than null.
            return CreateResponseMessage(exchangeblockedDomainRuleTransaction.GetAllBlockedDomainRules(searchDto ?? new ExchangeBlockedDomainRuleSearchDto()));
        }
        #endregion

        /// Delete a Exchange Blocked Domain Rule.<param name="organizationId">Organization Id </param>
        #region
        [Route("{organizationId:int:min(1)}/blocked-domain-rules")]
        [HttpDelete]
        [ValidateModel]
        [Audit("ExchangeBlockedDomainRule", "DeleteExchangeBlockedDomainRule", "organizationId")]
        public HttpResponseMessage DeleteExchangeBlockedDomainRule(int organizationId)
        {
            // The only keys are the organization id and the calling user, with no rule id, so the
            // transaction decides which rule or rules are removed.
            return CreateResponseMessage(exchangeblockedDomainRuleTransaction.DeleteBlockedDomainRule(organizationId, ApiUserId));
        }
        #endregion

        /// Enable or Disable the Exchange Blocked Domain Rules.<param name="input">Organization or Apiuser</param><param name="organizationId">Organization Id</param>
        #region
        [Route("{organizationId:int:min(1)}/blocked-domain-rules/enable-disable")]
        [HttpPut]
        [Audit("ExchangeBlockedDomainRule", "EnableDisableExchangeBlockedDomainRule", "organizationId")]
        [ValidateModel]
        public HttpResponseMessage EnableDisableExchangeBlockedDomainRule(int organizationId,ExchangeBlockedDomainEnableDisableDto input)
        {
            // Same order as the add action: the route id and caller id overwrite the body values
            // before the transaction sees them.
            input.OrganizationId = organizationId;
            input.ApiUserId = ApiUserId;
            return CreateResponseMessage(exchangeblockedDomainRuleTransaction.EnableDisableBlockedDomainRule(input));
        }
        #endregion

        /// Update the Exchange Blocked Domain Rule.<param name="input">Exchange Blocked Domain values</param>
        #region
        [Route("{organizationId:int:min(1)}/blocked-domain-rules")]
        [HttpPut]
        [ValidateModel]
        [Audit("ExchangeBlockedDomainRule", "UpdateExchangeBlockedDomainRule", "input.OrganizationId")]
        public HttpResponseMessage UpdateExchangeBlockedDomainRule(ExchangeBlockedDomainRuleDto input)
        {
            // This action declares no organizationId parameter, so the id in the URL is never
            // copied into the DTO. The transaction receives whatever OrganizationId the body
            // carries, and that is also the value the Audit attribute names.
            input.ApiUserId = ApiUserId;
            return CreateResponseMessage(exchangeblockedDomainRuleTransaction.UpdateBlockedDomainRule(input));
        }
        #endregion

        /// Get Exchange Blocked Domain Rules Details for Organization.<param name="organizationId">Organization Id </param>
        #region
        [Route("{organizationId:int:min(1)}/blocked-domain-rules")]
        [HttpGet]
        public HttpResponseMessage GetBlockedDomainRuleDetails(int organizationId)
        {
            // Unlike the list action, this lookup takes no search DTO and no caller id; only the
            // route's organization id is passed on.
            return CreateResponseMessage(exchangeblockedDomainRuleTransaction.GetBlockedDomainRuleDetails(organizationId));
        }
        #endregion
    }
}
