/*
 * Describes one public folder's forwarding setup: the folder and its organization, the target
 * address and type, and the deliver-and-forward flag, plus StatusDto status fields.
 * O365PublicFolderForwardingListDto holds these in PfForwardingList.
 */
using System.ComponentModel.DataAnnotations;
using System.Web;
using BRARENEX.Workflow.Apis.Attributes.Validation;

namespace BRARENEX.Workflow.Apis.Models.Office365
{
    public class O365PublicFolderForwardingDto : Shared.StatusDto
    {
        public O365PublicFolderForwardingDto()
        {
        }

        /// <summary>
        /// Hands the result to the base constructor without setting any property here.
        /// </summary>
        public O365PublicFolderForwardingDto(ViewModels.Apis.OperationResult result) : base(result)
        {
        }

        public int OrganizationId { get; set; }
        public string PublicFolderName { get; set; }
        public string PublicFolderEmail { get; set; }
        public string ForwardToAddress { get; set; }
        public int ForwardingStatus { get; set; }
        public int PublicFolderId { get; set; }
        public string ForwardingUserOrgName { get; set; }
        public string UserIdentity { get; set; }
        public string ForwardType { get; set; }
        /// <summary>
        /// The only Required field here, so validation fails when it is null or empty.
        /// </summary>
        [Required]
        public string MailboxForwardAddress { get; set; }
        public bool DeliverToMailboxAndForward { get; set; }
    }
}
