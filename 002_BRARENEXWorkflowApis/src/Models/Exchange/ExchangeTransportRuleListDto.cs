/*
 * Wraps a list of transport rules with the StatusDto members. The list is null until assigned.
 */
using System.Collections.Generic;
using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Models.Exchange
{
    public class ExchangeTransportRuleListDto : StatusDto
    {
        public List<ExchangeTransportRuleDto> ExchangeTransportRules { get; set; }
    }
}
