/*
 * Groups the directory objects to move with a destination OU path and an organization id, and
 * inherits StatusModel's members.
 */
using BRARENEX.Web.Models.Organizations;
using BRARENEX.Web.Models.Shared;
using System.Collections.Generic;

namespace BRARENEX.Web.Models.ActiveDirectory
{
    public class ADMoveObjectListModel : StatusModel
    {
        public IList<AdObjectModel> Objects { get; set; }
        public string DestinationOUPath { get; set; }
        public int OrganizationId { get; set; }
    }
}
