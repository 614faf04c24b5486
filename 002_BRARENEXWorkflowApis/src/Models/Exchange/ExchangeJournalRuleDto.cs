using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using BRARENEX.Workflow.Apis.Models.Shared;
using BRARENEX.Workflow.Apis.Transactions.Exchange.Args;

namespace BRARENEX.Workflow.Apis.Models.Exchange
{
    /// <summary>
    /// The journal rule of an Exchange organization (one per organization): the mails it journals
    /// are sent to the journaling mailbox.
    /// </summary>
    public class ExchangeJournalRuleDto : StatusDto
    {
        public int Id { get; set; }

        public int OrganizationId { get; set; }

        [Required]
        public string JournalingMailbox { get; set; }

        /// <summary>Journal every inbound mail, but the exclusions.</summary>
        public bool IncludeAllInboundMails { get; set; }

        public List<TransactionCommandArgsDto> Exclusions { get; set; }

        /// <summary>The journaled scope: Global (every mail) or Internal.</summary>
        public string Scope { get; set; }

        public bool IsEnabled { get; set; }
    }

    public class ExchangeJournalRuleSearchDto : PaginationDto
    {
        public int OrganizationId { get; set; }

        public int OwnerId { get; set; }
    }

    public class ExchangeJournalRulesDto : StatusDto
    {
        public List<ExchangeJournalRuleDto> JournalRules { get; set; }

        public int TotalRecords { get; set; }
    }

    public class ExchangeJournalRuleEnableDisableDto
    {
        public bool IsEnabled { get; set; }

        public int OrganizationId { get; set; }
    }
}
