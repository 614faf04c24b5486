/*
 * Wraps a list of profile settings templates together with the status fields inherited from
 * StatusDto.
 */
using System.Collections.Generic;
using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Models.UserProfile
{
    public class UserProfileSettingsTemplateListDto : StatusDto
    {
        public List<UserProfileSettingsTemplateDto> Templates { get; set; }
    }
}
