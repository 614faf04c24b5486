using System.ComponentModel.DataAnnotations;
using System.Web;

namespace BRARENEX.Workflow.Apis.Models.Office365
{
    public class O365PublicFolderAdvancedPropertiesDto : Shared.StatusDto
    {
        /// <summary>
        /// Not marked Required, so a missing value binds as zero.
        /// </summary>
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
