using System.ComponentModel.DataAnnotations;
using System.Web;
using BRARENEX.Workflow.Apis.Attributes.Validation;

namespace BRARENEX.Workflow.Apis.Models.Office365
{
    public class O365PublicFolderForwardingDto : Shared.StatusDto
    {
        public int PublicFolderId { get; set; }
        public string ForwardingUserOrgName { get; set; }
        public string UserIdentity { get; set; }
        public string ForwardType { get; set; }
        /// <summary>
        /// The only member validated here, so a null forwarding address fails model validation
        /// while the other strings may be null.
        /// </summary>
        [Required]
        public string MailboxForwardAddress { get; set; }
        public bool DeliverToMailboxAndForward { get; set; }
    }
}
