/*
 * Wraps a list of transport-rule conditions with the StatusDto members. Nothing creates the list,
 * so it stays null until assigned.
 */
using System.Collections.Generic;
using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Models.Exchange
{
    public class ExchangeTransRuleConditionsListDto : StatusDto
    {
        public List<ExchangeTransRuleConditionsDto> TransportRuleConditions { get; set; }
    }
}
