/*
 * Returns a list of transport rule condition dependency rows with the status fields inherited from
 * StatusDto.
 */
using System.Collections.Generic;
using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Models.Exchange
{
    public class ExchangeTransRuleCondDependencyListDto:StatusDto
    {
        public List<ExchangeTransRuleCondDependencyDto> ConditionDependenciesList { get; set; }
    }
}
