/*
 * Carries a public folder's general properties: names, contact address, description, comments and
 * address book visibility, plus numeric limits for prohibit send, warning, item size, retention
 * and age, and the StatusDto status fields. Neither constructor sets a property declared here, so
 * they stay at their defaults until set.
 */
using System.Web;

namespace BRARENEX.Workflow.Apis.Models.Office365
{
    public class O365PublicFolderGeneralPropertiesDto : Shared.StatusDto
    {
        public O365PublicFolderGeneralPropertiesDto()
        {
        }

        /// <summary>
        /// Hands the result to the StatusDto constructor.
        /// </summary>
        public O365PublicFolderGeneralPropertiesDto(ViewModels.Apis.OperationResult result) : base(result)
        {
        }

        public int OrganizationId { get; set; }
        public string PublicFolderName { get; set; }
        public string PublicFolderEmail { get; set; }
        public bool IsAddressBookHidden { get; set; }
        public string FolderDescription { get; set; }
        public string FolderDisplayName { get; set; }
        public string DisplayName { get; set; }
        public string ContactEmail { get; set; }
        public string Comments { get; set; }
        public int PublicFolderId { get; set; }
        public int ProhibitSend { get; set; }
        public int WarnAt { get; set; }
        public int MaxItemSize { get; set; }
        public int RetentionDays { get; set; }
        public int AgeLimitsDays { get; set; }
        public int CResourceId { get; set; }
    }
}
