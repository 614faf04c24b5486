/*
 * Reads and writes the single journal rule of an organization through that organization's Exchange
 * endpoint, reached via OrganizationExchange with the injected Endpoints. Writes build a
 * JournalRulePDto named by the organization's SystemName and pass it through
 * OrganizationExchange.Run. On success the rule is read back, so callers get Exchange's stored
 * state, mapped into an ExchangeJournalRuleDto whose Id is the organization id. Exceptions travel
 * in both directions as TransactionCommandArgsDto entries flagged IsException, and several
 * wrappers turn a failed status into null.
 */
using System;
using System.Linq;
using System.Net;
using BRARENEX.Common.Provisioning.Dtos;
using BRARENEX.Common.Provisioning.Dtos.Exchange;
using BRARENEX.DAL.Entities;
using BRARENEX.Workflow.Apis.Factories;
using BRARENEX.Workflow.Apis.Http;
using BRARENEX.Workflow.Apis.Models.Exchange;
using BRARENEX.Workflow.Apis.Models.Shared;
using BRARENEX.Workflow.Apis.Transactions.Exchange.Args;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;
using static BRARENEX.Workflow.Apis.Transactions.OrganizationDirectory;

namespace BRARENEX.Workflow.Apis.Transactions
{
    /// <summary>
    /// The journal rule of an Exchange organization (one per organization, keyed by its id), kept on
    /// the organization's Exchange server; its exceptions travel with it.
    /// </summary>
    public class ExchangeJournalRuleTransaction : TransactionBase, IExchangeJournalRuleTransaction
    {
        /// <summary>
        /// Has no default value; it is passed as given to every OrganizationExchange call.
        /// </summary>
        public IEndpointsTransaction Endpoints { get; set; }

        public ExchangeJournalRuleTransaction(IErrorLogTransaction logger, string transectionName) : base(logger, transectionName)
        {
        }

        private ExchangeJournalRuleDto Read(Organization organization)
        {
            // Yields null when OrganizationExchange.Read returns no rule, and GetAllJournalRules
            // relies on that to skip organizations that have none.
            var rule = OrganizationExchange.Read(Endpoints, organization, exchange => exchange.GetOrganizationJournalRule(new JournalRulePDto { OrganizationName = organization.SystemName }));
            // IncludeAllInboundMails is true only when the scope equals
            // TransactionCommandBuilder.Global.
            return rule == null ? null : Ok(new ExchangeJournalRuleDto
            {
                Id = organization.Id, OrganizationId = organization.Id, JournalingMailbox = rule.JournalingMailbox, Scope = rule.Scope, IsEnabled = rule.Enabled, IncludeAllInboundMails = rule.Scope == TransactionCommandBuilder.Global,
                Exclusions = (rule.Exceptions ?? new System.Collections.Generic.List<string>()).Select(x => new TransactionCommandArgsDto { Value = x, IsException = true }).ToList()
            });
        }

        public ExchangeJournalRuleDto SetupOrganizationJournalRule(ExchangeJournalRuleDto jRuleDetails)
        {
            // Only exclusions flagged IsException are sent, as their values; a null Scope defaults
            // to "Internal".
            var rule = new JournalRulePDto
            {
                JournalingMailbox = jRuleDetails.JournalingMailbox, Scope = jRuleDetails.Scope ?? "Internal", Enabled = jRuleDetails.IsEnabled,
                Exceptions = (jRuleDetails.Exclusions ?? new System.Collections.Generic.List<TransactionCommandArgsDto>()).Where(x => x.IsException).Select(x => x.Value).ToList()
            };
            var status = OrganizationExchange.Run(Endpoints, jRuleDetails.OrganizationId, new StatusDto(), (exchange, organization) =>
            {
                // The name is filled in inside the callback because the organization is only
                // resolved from OrganizationId there.
                rule.OrganizationName = organization.SystemName;
                var made = exchange.SetupOrganizationJournalRule(rule);
                return new StatusPDto { IsSucceed = made.IsSucceed, Errors = made.Errors };
            });
            // On success the rule is read again from Exchange rather than echoing the input; on
            // failure the input returns through Fail with the status code and message.
            return status.Success ? Read(Find(jRuleDetails.OrganizationId)) : Fail(jRuleDetails, status.HttpStatus, status.Message);
        }

        public ExchangeJournalRuleDto AddJournalRule(AddExchangeJournalRuleArgsDto addParam)
        {
            // Scope is Global when any command type carries the Global command, and == true treats
            // a null list as not global. The same list is sent as exclusions, where only entries
            // flagged IsException are kept.
            var global = addParam.CommandTypes?.Any(x => x.Command == TransactionCommandBuilder.Global) == true;
            var rule = SetupOrganizationJournalRule(new ExchangeJournalRuleDto { OrganizationId = addParam.OrganizationId, JournalingMailbox = addParam.JournalingMailbox, IsEnabled = addParam.IsEnabled, Scope = global ? TransactionCommandBuilder.Global : null, Exclusions = addParam.CommandTypes });
            return rule.Success ? rule : null;
        }

        public ExchangeJournalRulesDto GetAllJournalRules(ExchangeJournalRuleSearchDto searchDto)
        {
            // Each organization returned for the search costs one read from Exchange, and the null
            // results are dropped.
            var rules = OrganizationExchange.Organizations(searchDto.OrganizationId, searchDto.OwnerId).Select(Read).Where(x => x != null).ToList();
            return Ok(new ExchangeJournalRulesDto { JournalRules = rules, TotalRecords = rules.Count });
        }

        public PaginationSet<ExchangeJournalRuleDto> GetAllExchangeJournalRule(GetAllExchangeJournalRulePagedArgsDto searchParams)
        {
            var rules = GetAllJournalRules(new ExchangeJournalRuleSearchDto { OrganizationId = searchParams.OrganizationId, OwnerId = searchParams.OwnerId }).JournalRules;
            // A page size of zero or less means one page holding every rule. With no rules the
            // size is 1, which keeps the division valid and gives 0 pages. For example, 7 rules
            // with size 3 give (7+2)/3 = 3 pages, and page 3 skips 6 and takes 1.
            var size = searchParams.PageSize > 0 ? searchParams.PageSize : Math.Max(rules.Count, 1);
            // A page number below 1 is treated as page 1.
            var page = Math.Max(searchParams.Page, 1);
            return new PaginationSet<ExchangeJournalRuleDto> { Page = page, TotalCount = rules.Count, TotalPages = (rules.Count + size - 1) / size, Items = rules.Skip((page - 1) * size).Take(size).ToList() };
        }

        public StatusDto DeleteJournalRule(int organizationId, int apiUserId) =>
            OrganizationExchange.Run(Endpoints, organizationId, new StatusDto(), (exchange, organization) => exchange.RemoveOrganizationJournalRule(new JournalRulePDto { OrganizationName = organization.SystemName }));

        public StatusDto DeleteExchangeJournalRule(GetExchangeJournalRuleArgsDto delParam)
        {
            var status = DeleteJournalRule(delParam.OrganizationId, delParam.ApiUserId);
            // A failed status becomes null rather than being passed back.
            return status.Success ? status : null;
        }

        /// <summary>
        /// The request carries only the organization name and the Enabled flag.
        /// </summary>
        public StatusDto EnableDisableJournalRule(ExchangeJournalRuleEnableDisableDto input) =>
            OrganizationExchange.Run(Endpoints, input.OrganizationId, new StatusDto(), (exchange, organization) => exchange.UpdateOrganizationJournalRule(new JournalRulePDto { OrganizationName = organization.SystemName, Enabled = input.IsEnabled }));

        /// <summary>
        /// Only the enabled flag changes. On success the rule is read again from Exchange; on
        /// failure the result is null.
        /// </summary>
        public ExchangeJournalRuleDto UpdateJournalRule(UpdateExchangeJournalRuleArgsDto updParams) =>
            EnableDisableJournalRule(new ExchangeJournalRuleEnableDisableDto { OrganizationId = updParams.OrganizationId, IsEnabled = updParams.IsEnabled }).Success ? Read(Find(updParams.OrganizationId)) : null;
    }
}
