/*
 * Carries PSTN usage names as plain strings, plus the inherited status fields.
 */
using System.Collections.Generic;
using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Models.Skype
{
    public class PstnUsageListDto : StatusDto
    {
        public List<string> PstnUsage;
    }
}
