/*
 * Pairs an organization id with a list of user profile settings, adding only these two properties
 * to StatusDto.
 */
namespace BRARENEX.Workflow.Apis.Models.Exchange
{
    using System.ComponentModel.DataAnnotations;
    using System.Collections.Generic;
    using BRARENEX.Workflow.Apis.Models.ClusterConfigurations;
    using BRARENEX.Workflow.Apis.Models.Shared;
    using BRARENEX.Workflow.Apis.Models.UserProfile;
    using Newtonsoft.Json;

    public class OrganizationProfileDefaultsDto : StatusDto
    {
        public int OrganizationId { get; set; }

        /// <summary>
        /// Starts null until set.
        /// </summary>
        public List<UserProfileSettingsDto> PropertiesList { get; set; }
    }
}
