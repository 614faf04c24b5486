/*
 * Wraps meeting configurations with a status for a response, and defines MeetingConfiguration as
 * the subtype the list constructor converts from.
 */
using System.Collections.Generic;
using System.Linq;
using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Models.Skype
{
    public class MeetingConfigurationListDto : StatusDto
    {
        public List<MeetingConfigurationDto> MeetingConfiguration;

        public MeetingConfigurationListDto()
        {
        }

        public MeetingConfigurationListDto(List<MeetingConfiguration> configurations, string status) : base(status)
        {
            // Each element already derives from MeetingConfigurationDto, so every cast succeeds
            // and the same objects are kept. A null list throws.
            MeetingConfiguration = configurations.Cast<MeetingConfigurationDto>().ToList();
        }
    }

    /// <summary>A meeting configuration as the server lists it.</summary>
    public class MeetingConfiguration : MeetingConfigurationDto
    {
    }
}
