/*
 * Request to delete one public folder by PublicFolderId. The acting API user stays out of
 * data-contract serialization.
 */
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Models.Exchange
{
    public class ExchangePublicFolderDeleteDto : StatusDto
    {
        [Required]
        public int PublicFolderId { get; set; }

        [IgnoreDataMember]
        public int ApiUserId { get; set; }
    }
}
