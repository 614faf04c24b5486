using System.Collections.Generic;
using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Models.Skype
{
    public class MeetingConfigurationListDto : StatusDto
    {
        /// <summary>
        /// A public field, not a property, so data annotations on items are not declared here.
        /// </summary>
        public List<MeetingConfigurationDto> MeetingConfiguration;
    }
}
