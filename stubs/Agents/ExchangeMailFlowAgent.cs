// The Exchange agent's stand-in, mail flow (see Program.cs and Agents.cs): the rules of each
// organization that the mail-flow jobs command (blocked-domain rule, disclaimer, journal rule,
// transport rules),
// kept in memory by organization name like the rest of the agent.
using System;
using System.Collections.Generic;
using BRARENEX.Common.Provisioning.Dtos;
using BRARENEX.Common.Provisioning.Dtos.Exchange;

namespace Agents
{
    public partial class ExchangeAgent
    {
        /// <summary>
        /// Each organization keeps at most one blocked-domain rule, one disclaimer and one journal
        /// rule, while transport rules are keyed by organization and rule name. Add fails unless
        /// the organization is in _organizations and has no such rule yet. Change and Remove report
        /// a missing rule as a failed StatusPDto, but GetRule and the transport-rule create and get
        /// throw InvalidOperationException. The DTO passed to Add is the instance that is stored,
        /// and the update calls copy their fields into it.
        /// </summary>
        readonly Dictionary<string, BlockedDomainsRulePDto> _blockedDomainsRules = Names.Map<BlockedDomainsRulePDto>();
        readonly Dictionary<string, ExchangeMailDisclaimerPDto> _disclaimers = Names.Map<ExchangeMailDisclaimerPDto>();

        /// <summary>Adds the organization's rule; fails when the organization is unknown or already has one.</summary>
        StatusPDto AddRule<T>(Dictionary<string, T> rules, string organization, T rule, string kind)
        {
            if (!_organizations.ContainsKey(organization ?? ""))
                return Program.Failed("Organization " + organization + " does not exist");
            if (rules.ContainsKey(organization))
                return Program.Failed("Organization " + organization + " already has a " + kind);
            rules[organization] = rule;
            return Program.Succeeded();
        }

        /// <summary>Changes the organization's rule; fails when it has none.</summary>
        static StatusPDto ChangeRule<T>(Dictionary<string, T> rules, string organization, Action<T> change, string kind)
        {
            if (!rules.TryGetValue(organization ?? "", out var rule))
                return Program.Failed("Organization " + organization + " has no " + kind);
            change(rule);
            return Program.Succeeded();
        }

        static StatusPDto RemoveRule<T>(Dictionary<string, T> rules, string organization, string kind) =>
            rules.Remove(organization ?? "") ? Program.Succeeded() : Program.Failed("Organization " + organization + " has no " + kind);

        static T GetRule<T>(Dictionary<string, T> rules, string organization, string kind) =>
            rules.TryGetValue(organization ?? "", out var rule) ? rule : throw new InvalidOperationException("Organization " + organization + " has no " + kind);

        #region Blocked-domain rule

        public StatusPDto AddOrganizationBlockedDomainsRule(BlockedDomainsRulePDto blockedDomainsRulePDto) =>
            AddRule(_blockedDomainsRules, blockedDomainsRulePDto.OrganizationName, blockedDomainsRulePDto, "blocked-domain rule");

        public StatusPDto UpdateOrganizationBlockedDomainsRule(BlockedDomainsRulePDto blockedDomainsRulePDto) =>
            ChangeRule(_blockedDomainsRules, blockedDomainsRulePDto.OrganizationName, rule =>
            {
                rule.RuleName = blockedDomainsRulePDto.RuleName;
                rule.SentToScope = blockedDomainsRulePDto.SentToScope;
                rule.FromAddressMatchesPatterns = blockedDomainsRulePDto.FromAddressMatchesPatterns;
                rule.RejectMessageReasonText = blockedDomainsRulePDto.RejectMessageReasonText;
            }, "blocked-domain rule");

        public StatusPDto EnableDisableOrganizationBlockedDomainsRule(BlockedDomainsRulePDto blockedDomainsRulePDto) =>
            ChangeRule(_blockedDomainsRules, blockedDomainsRulePDto.OrganizationName, rule => rule.Enabled = blockedDomainsRulePDto.Enabled, "blocked-domain rule");

        public BlockedDomainsRulePDto GetOrganizationBlockedDomainsRule(BlockedDomainsRulePDto blockedDomainsRulePDto) =>
            GetRule(_blockedDomainsRules, blockedDomainsRulePDto.OrganizationName, "blocked-domain rule");

        public StatusPDto RemoveOrganizationBlockedDomainsRule(BlockedDomainsRulePDto blockedDomainsRulePDto) =>
            RemoveRule(_blockedDomainsRules, blockedDomainsRulePDto.OrganizationName, "blocked-domain rule");

        #endregion

        #region Disclaimer

        public StatusPDto AddOrganizationDisclaimer(ExchangeMailDisclaimerPDto mailDisclaimerPDto) =>
            AddRule(_disclaimers, mailDisclaimerPDto.OrganizationName, mailDisclaimerPDto, "disclaimer");

        public StatusPDto UpdateOrganizationDisclaimer(ExchangeMailDisclaimerPDto mailDisclaimerPDto) =>
            ChangeRule(_disclaimers, mailDisclaimerPDto.OrganizationName, disclaimer =>
            {
                disclaimer.DisclaimerName = mailDisclaimerPDto.DisclaimerName;
                disclaimer.DisclaimerText = mailDisclaimerPDto.DisclaimerText;
                disclaimer.ApplyIfSentTo = mailDisclaimerPDto.ApplyIfSentTo;
            }, "disclaimer");

        public StatusPDto EnableDisableOrganizationDisclaimer(ExchangeMailDisclaimerPDto mailDisclaimerPDto) =>
            ChangeRule(_disclaimers, mailDisclaimerPDto.OrganizationName, disclaimer => disclaimer.Enabled = mailDisclaimerPDto.Enabled, "disclaimer");

        public ExchangeMailDisclaimerListPDto GetOrganizationDisclaimer(OrganizationPDto orgPdto) => new ExchangeMailDisclaimerListPDto
        {
            Disclaimers = _disclaimers.TryGetValue(orgPdto.OrganizationName ?? "", out var disclaimer) ? new List<ExchangeMailDisclaimerPDto> { disclaimer } : new List<ExchangeMailDisclaimerPDto>()
        };

        public StatusPDto RemoveOrganizationDisclaimer(OrganizationPDto orgPdto) =>
            RemoveRule(_disclaimers, orgPdto.OrganizationName, "disclaimer");

        #endregion

        #region Journal rule (its Update changes whether it is enabled)

        readonly Dictionary<string, JournalRulePDto> _journalRules = Names.Map<JournalRulePDto>();

        public MailboxStatusPDto SetupOrganizationJournalRule(JournalRulePDto journalRulePDto)
        {
            var status = string.IsNullOrEmpty(journalRulePDto.JournalingMailbox) ? Program.Failed("No journaling mailbox named")
                : AddRule(_journalRules, journalRulePDto.OrganizationName, journalRulePDto, "journal rule");
            return new MailboxStatusPDto { IsSucceed = status.IsSucceed, Errors = status.Errors, Identity = journalRulePDto.OrganizationName };
        }

        public StatusPDto UpdateOrganizationJournalRule(JournalRulePDto journalRulePDto) =>
            ChangeRule(_journalRules, journalRulePDto.OrganizationName, rule => rule.Enabled = journalRulePDto.Enabled, "journal rule");

        public JournalRulePDto GetOrganizationJournalRule(JournalRulePDto journalRulePDto) =>
            GetRule(_journalRules, journalRulePDto.OrganizationName, "journal rule");

        public StatusPDto RemoveOrganizationJournalRule(JournalRulePDto journalRulePDto) =>
            RemoveRule(_journalRules, journalRulePDto.OrganizationName, "journal rule");

        #endregion

        #region Transport (mail-flow) rules, by organization and rule name

        readonly Dictionary<string, ExchangeMailflowPDto> _mailflowRules = Names.Map<ExchangeMailflowPDto>();

        static string RuleKey(ExchangeMailflowPDto rule) => rule.OrganizationName + "\\" + rule.Name;

        public ExchangeMailflowPDto CreateMailflowRule(ExchangeMailflowPDto mailflowRule)
        {
            if (!_organizations.ContainsKey(mailflowRule.OrganizationName ?? ""))
                throw new InvalidOperationException("Organization " + mailflowRule.OrganizationName + " does not exist");
            if (string.IsNullOrEmpty(mailflowRule.Name) || _mailflowRules.ContainsKey(RuleKey(mailflowRule)))
                throw new InvalidOperationException("Transport rule " + mailflowRule.Name + " already exists or has no name");
            _mailflowRules[RuleKey(mailflowRule)] = mailflowRule;
            return mailflowRule;
        }

        public ExchangeMailflowPDto GetMailflowRule(ExchangeMailflowPDto mailflowRule) =>
            _mailflowRules.TryGetValue(RuleKey(mailflowRule), out var rule) ? rule : throw new InvalidOperationException("Transport rule " + mailflowRule.Name + " does not exist");

        public StatusPDto EnableDisableMailFlowRule(ExchangeMailflowPDto mailflowRule) =>
            ChangeRule(_mailflowRules, RuleKey(mailflowRule), rule => rule.Enabled = mailflowRule.Enabled, "transport rule");

        public StatusPDto DeleteMailflowRule(ExchangeMailflowPDto mailflowRule) =>
            RemoveRule(_mailflowRules, RuleKey(mailflowRule), "transport rule");

        #endregion
    }
}
