/*
 * Names the public folder to delete by id; ApiUserId is marked IgnoreDataMember, so serializers
 * honouring it skip that field.
 */
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using System.Web;

namespace BRARENEX.Workflow.Apis.Models.Office365
{
    public class O365PublicFolderDeleteDto : Shared.StatusDto
    {
        [Required]
        public int PublicFolderId { get; set; }
        [IgnoreDataMember]
        public int ApiUserId { get; set; }
    }
}
