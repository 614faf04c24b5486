/*
 * Argument carriers for Exchange journal rule requests: fetching an organization, reading,
 * updating and adding its journal rule, and paging its rules. Update and add arguments extend the
 * read arguments, so the fields add up down the chain.
 */
using System.Collections.Generic;

namespace BRARENEX.Workflow.Apis.Transactions.Exchange.Args
{
    /// <summary>One journaling command: a recipient or sender (Value) that the rule treats apart, an exception when IsException.</summary>
    public class TransactionCommandArgsDto
    {
        public string Command { get; set; }

        public string Value { get; set; }

        public bool IsException { get; set; }
    }

    public class GetOrganizationArgsDto
    {
        public int OrganizationId { get; set; }
    }

    public class GetExchangeJournalRuleArgsDto
    {
        public int OrganizationId { get; set; }

        public int ApiUserId { get; set; }
    }

    /// <summary>
    /// Inherits OrganizationId and ApiUserId. AddExchangeJournalRuleArgsDto in turn inherits all
    /// three fields, so an add request also carries the enabled flag.
    /// </summary>
    public class UpdateExchangeJournalRuleArgsDto : GetExchangeJournalRuleArgsDto
    {
        public bool IsEnabled { get; set; }
    }

    public class AddExchangeJournalRuleArgsDto : UpdateExchangeJournalRuleArgsDto
    {
        public string JournalingMailbox { get; set; }

        /// <summary>What the rule journals, as TransactionCommandBuilder builds it.</summary>
        public List<TransactionCommandArgsDto> CommandTypes { get; set; }
    }

    /// <summary>
    /// Page and PageSize select one page of rules for the organization and owner.
    /// </summary>
    public class GetAllExchangeJournalRulePagedArgsDto
    {
        public int OrganizationId { get; set; }

        public int OwnerId { get; set; }

        public int Page { get; set; }

        public int PageSize { get; set; }

        public int ApiUserId { get; set; }
    }
}
