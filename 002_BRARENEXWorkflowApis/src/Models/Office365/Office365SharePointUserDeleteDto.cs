/*
 * Request model for deleting a SharePoint user, built on StatusDto: only SPUserId is required from
 * the caller, and the [IgnoreDataMember] properties are left out of data-contract serialization,
 * so they are filled in code.
 */
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Models.Office365
{
    public class Office365SharePointUserDeleteDto : StatusDto
    {
        [Required]
        public int SPUserId { get; set; }

        [IgnoreDataMember]
        public int ApiUserId { get; set; }

        [IgnoreDataMember]
        public string SiteUrl { get; set; }
        [IgnoreDataMember]
        public int ServerRoleId { get; set; }
        [IgnoreDataMember]
        public int OrganizationId { get; set; }
        public int OwnerId { get; set; }
        public string UserName { get; set; }
    }
}
