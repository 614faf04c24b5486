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

        /// <summary>DestinationOUPath under the name the move action checks.</summary>
        [Newtonsoft.Json.JsonIgnore]
        public string TargetRelativeDistinguishedName { get => DestinationOUPath; set => DestinationOUPath = value; }

        public int OrganizationId { get; set; }

        /// <summary>The objects and whether a failed move is tried again, as the first commit's transaction names them.</summary>
        [Newtonsoft.Json.JsonIgnore]
        public IList<AdObjectDto> MoveObjectDtolist { get => Objects; set => Objects = value; }

        public bool RepeatDevice { get; set; }
    }
}
