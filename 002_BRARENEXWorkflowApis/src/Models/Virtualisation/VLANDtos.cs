using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Models.Virtualisation
{
    public class VLANDto
    {
        public int VLANId { get; set; }
        [Required]
        public string VLANName { get; set; }
        public string VLANRange { get; set; }
        /// <summary>The user the VLAN is for; 0 means the caller (ApiUserId).</summary>
        public int UserId { get; set; }
        public int ApiUserId { get; set; }
    }

    public class VLANSearchDto : PaginationDto
    {
        public int UserId { get; set; }
        public int ApiUserId { get; set; }
    }

    /// <summary>The VLANs to assign to a user.</summary>
    public class VLANSPublicPrivateDto
    {
        public List<int> VLANIds { get; set; } = new List<int>();
        public int ApiUserId { get; set; }
    }
}
