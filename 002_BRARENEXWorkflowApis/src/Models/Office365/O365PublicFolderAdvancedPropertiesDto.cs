/*
 * Carries a public folder's advanced mail settings: size limits, post quota with its action,
 * sender restrictions and address book visibility, plus the status fields of StatusDto.
 * MaxIncomingMsgSize, MaxOutgoingMsgSize and DisplayName are marked Required, but the two int
 * values pass that check even at 0, since a value type is never null.
 */
using System.ComponentModel.DataAnnotations;
using System.Web;

namespace BRARENEX.Workflow.Apis.Models.Office365
{
    public class O365PublicFolderAdvancedPropertiesDto : Shared.StatusDto
    {
        /// <summary>
        /// Kept so the type can still be created without arguments, because declaring the other
        /// constructor removes the implicit one.
        /// </summary>
        public O365PublicFolderAdvancedPropertiesDto()
        {
        }

        /// <summary>
        /// Passes the result to the StatusDto constructor; no property declared here is set from
        /// it.
        /// </summary>
        public O365PublicFolderAdvancedPropertiesDto(ViewModels.Apis.OperationResult result) : base(result)
        {
        }

        public int OrganizationId { get; set; }
        public string PublicFolderName { get; set; }
        public string PublicFolderEmail { get; set; }
        public int MaxItemSize { get; set; }
        public int ProhibitPostQuota { get; set; }
        public string ProhibitPostQuotaAction { get; set; }
        public int MaxReceiveMessageSize { get; set; }
        public string MaxReceiveMessageSizeAction { get; set; }
        public bool IsRequireSenderAuthenticationEnabled { get; set; }
        public bool IsAcceptMessagesOnlyFromSenderOrMembers { get; set; }
        public bool IsRejectMessagesFromSenderOrMembers { get; set; }
        public int PublicFolderId { get; set; }

        /// <summary>Get/Set Incoming Message Size</summary>
        [Required]
        public int MaxIncomingMsgSize { get; set; }

        /// <summary>Get/Set Outgoing Message Size</summary>
        [Required]
        public int MaxOutgoingMsgSize { get; set; }

        /// <summary>Get/Set Display Name</summary>
        [Required]
        public string DisplayName { get; set; }

        /// <summary>Get/Set Hide From Address Book</summary>
        public bool HideFromAddressBook { get; set; }
    }
}
