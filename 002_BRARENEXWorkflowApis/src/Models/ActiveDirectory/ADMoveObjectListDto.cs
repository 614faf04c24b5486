using System.Collections.Generic;
using BRARENEX.Workflow.Apis.Models.Organization;
using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Models.ActiveDirectory
{
    /// <summary>
    /// Moves every object in Objects into one destination OU within one organization.
    /// </summary>
    public class ADMoveObjectListDto : StatusDto
    {
        public IList<AdObjectDto> Objects { get; set; }

        public string DestinationOUPath { get; set; }

        public int OrganizationId { get; set; }
    }
}
