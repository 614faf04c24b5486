/*
 * Result set of blocked-domain rules returned with StatusDto's fields.
 */
using System.Collections.Generic;
using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Models.Exchange
{
    public class ExchangeBlockedDomainRulesDto : StatusDto
    {
        public List<ExchangeBlockedDomainRuleDto> BlockedDomainRules { get; set; }

        /// <summary>
        /// Stored apart from the list, so it can report more records than the list holds.
        /// </summary>
        public int TotalRecords { get; set; }
    }
}
