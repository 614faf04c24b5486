/*
 * Wraps a list of transport rule actions together with the inherited StatusDto status fields.
 */
using System.Collections.Generic;
using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Models.Exchange
{
    public class ExchangeTransRuleActionsListDto:StatusDto
    {
        public List<ExchangeTransRuleActionsDto> TransportRuleActions { get; set; }
    }
}
