using System.ComponentModel.DataAnnotations;
using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Models.SharePoint
{
    public class SharePointSiteDto : StatusDto
    {
        public int SiteId { get; set; }
        public int OrganizationId { get; set; }
        [Required]
        public string SystemName { get; set; }
        public string SiteUrl { get; set; }
        public int ServerRoleId { get; set; }
        public int OwnerId { get; set; }
    }
}
