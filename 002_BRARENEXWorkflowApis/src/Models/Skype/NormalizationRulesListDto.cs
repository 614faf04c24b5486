/*
 * Returns a set of normalization rules together with a status.
 */
using System.Collections.Generic;
using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Models.Skype
{
    public class NormalizationRulesListDto : StatusDto
    {
        public List<NormalizationRulesDto> NormalizationRules;
    }
}
