using BRARENEX.Workflow.Apis.Models.Shared;
using System.Collections.Generic;
using System.Web;

namespace BRARENEX.Workflow.Apis.Models.ActiveDirectory
{
    public class ListObjectSettingsDto : StatusDto
    {
        /// <summary>
        /// Single on/off flag for the organisation-objects listing.
        /// </summary>
        public bool IsEnabled { get; set; }
    }

    public class OrganizationObjectsDto : StatusDto
    {
        /// <summary>
        /// Null and empty are distinct outcomes for callers to handle.
        /// </summary>
        public List<OrganizationObjectDto> OrganizationObjects { get; set; }
    }
}
