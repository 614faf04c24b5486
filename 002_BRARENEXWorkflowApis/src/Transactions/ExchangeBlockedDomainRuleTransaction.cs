/*
 * Keeps one blocked-domain rule per Exchange organization on that organization's Exchange server,
 * using the organization's id as the rule's id. Requests become BlockedDomainsRulePDto objects
 * naming the organization by its SystemName. Changes go through OrganizationExchange.Run, which
 * resolves the organization and endpoint and returns the caller's DTO. Reads go through
 * OrganizationExchange.Read and are mapped back with the organization's ids. The Endpoints
 * property must be set before any call.
 */
using System.Linq;
using System.Net;
using BRARENEX.Common.Provisioning.Dtos.Exchange;
using BRARENEX.DAL.Entities;
using BRARENEX.Workflow.Apis.Models.Exchange;
using BRARENEX.Workflow.Apis.Models.Shared;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;
using static BRARENEX.Workflow.Apis.Transactions.OrganizationDirectory;

namespace BRARENEX.Workflow.Apis.Transactions
{
    /// <summary>
    /// The blocked-domain rule of an Exchange organization (one per organization, keyed by its id),
    /// kept on the organization's Exchange server.
    /// </summary>
    public class ExchangeBlockedDomainRuleTransaction : TransactionBase, IExchangeBlockedDomainRuleTransaction
    {
        public IEndpointsTransaction Endpoints { get; set; }

        public ExchangeBlockedDomainRuleTransaction(IErrorLogTransaction logger, string transectionName) : base(logger, transectionName)
        {
        }

        /// <summary>
        /// The organization's SystemName, not its display name, identifies it on the server.
        /// </summary>
        private static BlockedDomainsRulePDto ToPDto(ExchangeBlockedDomainRuleDto rule, Organization organization) => new BlockedDomainsRulePDto
        {
            OrganizationName = organization.SystemName, RuleName = rule.RuleName, SentToScope = rule.SentToScope, FromAddressMatchesPatterns = rule.FromAddressMatchesPatterns, RejectMessageReasonText = rule.RejectMessageReasonText, Enabled = rule.Enabled
        };

        private ExchangeBlockedDomainRuleDto Read(Organization organization)
        {
            // A null result means the server returned no rule for this organization.
            var rule = OrganizationExchange.Read(Endpoints, organization, exchange => exchange.GetOrganizationBlockedDomainsRule(new BlockedDomainsRulePDto { OrganizationName = organization.SystemName }));
            return rule == null ? null : new ExchangeBlockedDomainRuleDto
            {
                BlockedDomainId = organization.Id, OrganizationId = organization.Id, OwnerId = organization.OwnerId, RuleName = rule.RuleName, SentToScope = rule.SentToScope, FromAddressMatchesPatterns = rule.FromAddressMatchesPatterns, RejectMessageReasonText = rule.RejectMessageReasonText, Enabled = rule.Enabled
            };
        }

        /// <summary>
        /// A new rule is always created enabled, whatever the request says.
        /// </summary>
        public ExchangeBlockedDomainRuleDto AddBlockedDomainRule(ExchangeBlockedDomainRuleDto jRuleDetails)
        {
            jRuleDetails.Enabled = true;
            // The rule id is forced to the organization id, keeping the one-rule-per-organization
            // key.
            jRuleDetails.BlockedDomainId = jRuleDetails.OrganizationId;
            return OrganizationExchange.Run(Endpoints, jRuleDetails.OrganizationId, jRuleDetails, (exchange, organization) => exchange.AddOrganizationBlockedDomainsRule(ToPDto(jRuleDetails, organization)));
        }

        public ExchangeBlockedDomainRulesDto GetAllBlockedDomainRules(ExchangeBlockedDomainRuleSearchDto searchDto)
        {
            // Each matching organization costs one server read. Organizations without a rule are
            // dropped, so TotalRecords counts only the rules found.
            var rules = OrganizationExchange.Organizations(searchDto.OrganizationId, searchDto.OwnerId).Select(Read).Where(x => x != null).ToList();
            return Ok(new ExchangeBlockedDomainRulesDto { BlockedDomainRules = rules, TotalRecords = rules.Count });
        }

        /// <summary>
        /// The rule is identified by the organization's name alone.
        /// </summary>
        public StatusDto DeleteBlockedDomainRule(int organizationId, int apiUserId) =>
            OrganizationExchange.Run(Endpoints, organizationId, new StatusDto(), (exchange, organization) => exchange.RemoveOrganizationBlockedDomainsRule(new BlockedDomainsRulePDto { OrganizationName = organization.SystemName }));

        public StatusDto EnableDisableBlockedDomainRule(ExchangeBlockedDomainEnableDisableDto input) =>
            OrganizationExchange.Run(Endpoints, input.OrganizationId, new StatusDto(), (exchange, organization) => exchange.EnableDisableOrganizationBlockedDomainsRule(new BlockedDomainsRulePDto { OrganizationName = organization.SystemName, Enabled = input.Enabled }));

        public ExchangeBlockedDomainRuleDto UpdateBlockedDomainRule(ExchangeBlockedDomainRuleDto blockedDomainRuleDetails)
        {
            // As in AddBlockedDomainRule, the id is reset to the organization id; Enabled is
            // passed through as given.
            blockedDomainRuleDetails.BlockedDomainId = blockedDomainRuleDetails.OrganizationId;
            return OrganizationExchange.Run(Endpoints, blockedDomainRuleDetails.OrganizationId, blockedDomainRuleDetails, (exchange, organization) => exchange.UpdateOrganizationBlockedDomainsRule(ToPDto(blockedDomainRuleDetails, organization)));
        }

        public ExchangeBlockedDomainRuleDto GetBlockedDomainRuleDetails(int organizationId)
        {
            var rule = Read(Find(organizationId));
            // A missing rule yields a NotFound DTO instead of null.
            return rule == null ? Fail(new ExchangeBlockedDomainRuleDto(), HttpStatusCode.NotFound, "blocked-domain rule not found") : Ok(rule);
        }
    }
}
