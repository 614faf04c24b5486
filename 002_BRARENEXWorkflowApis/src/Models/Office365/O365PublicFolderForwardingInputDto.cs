/*
 * Input for turning forwarding on or off for one public folder.
 */
using System.ComponentModel.DataAnnotations;
using System.Web;
using BRARENEX.Workflow.Apis.Attributes.Validation;

namespace BRARENEX.Workflow.Apis.Models.Office365
{
    public class O365PublicFolderForwardingInputDto
    {
        public int PublicFolderId { get; set; }
        public bool EnableForwarding { get; set; }
        /// <summary>
        /// The arguments tie the requirement to EnableForwarding equal to true, so the address may
        /// be left out when disabling.
        /// </summary>
        [RequiredIf("EnableForwarding", Operator.EqualTo, true, "")]
        public string MailboxForwardAddress { get; set; }
        public bool DeliverToMailboxAndForward { get; set; }
    }
}
