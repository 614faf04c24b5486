/*
 * A profile settings template with the status fields from StatusDto, its target organizations and
 * its default property values.
 */
using System.Collections.Generic;
using BRARENEX.Workflow.Apis.Attributes.Validation;
using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Models.UserProfile
{
    public class UserProfileSettingsTemplateDto : StatusDto
    {
        public int TemplateId { get; set; }
        /// <summary>
        /// Name is required only when TemplateId is zero or below, so for an existing template with
        /// TemplateId 5 it may be null.
        /// </summary>
        [RequiredIf("TemplateId", Operator.LessThanOrEqualTo, 0, "10000000")]//0 for insert mode
        public string Name { get; set; }
        public bool IsAppliedToAllOrganizations { get; set; }
        public int ApiUserId { get; set; }
        public List<int> OrganizationIds { get; set; }
        public List<UserProfileSettingsDto> ProfileDefaultsPrpertiesList { get; set; }
    }
}
