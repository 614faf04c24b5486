/*
 * Input for importing an organization from Active Directory. OrganizationName and
 * OrganizationSuffix are required under DataAnnotations validation, and AddedBy and ApiUserId are
 * left out by serializers that honor IgnoreDataMember.
 */
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using System.Web;

namespace BRARENEX.Workflow.Apis.Models.ActiveDirectory
{
    public class ImportADOrganizationDto
    {
        public int OwnerId { get; set; }

        public int ServerRoleId { get; set; }

        public bool AddForMe { get; set; }

        public string OwnerName { get; set; }

        [Required]
        public string OrganizationName { get; set; }

        [Required]
        public string OrganizationSuffix { get; set; }

        [IgnoreDataMember]
        public int AddedBy { get; set; }

        [IgnoreDataMember]
        public int ApiUserId { get; set; }
    }
}
