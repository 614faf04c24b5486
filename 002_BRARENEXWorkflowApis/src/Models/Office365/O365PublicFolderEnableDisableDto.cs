/*
 * Sets one public folder's mail state to IsMailEnabled; ModifiedBy is marked IgnoreDataMember, so
 * serializers honouring it skip that field.
 */
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using System.Web;

namespace BRARENEX.Workflow.Apis.Models.Office365
{
    public class O365PublicFolderEnableDisableDto : Shared.StatusDto
    {
        public int PublicFolderId { get; set; }
        public bool IsMailEnabled { get; set; }
        [IgnoreDataMember]
        public int ModifiedBy { get; set; }
    }
}
