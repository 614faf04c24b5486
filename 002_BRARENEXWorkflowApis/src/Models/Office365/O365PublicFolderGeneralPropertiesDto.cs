using System.Web;

namespace BRARENEX.Workflow.Apis.Models.Office365
{
    /// <summary>
    /// Carries the status fields of Shared.StatusDto, so one object serves as both request and
    /// result.
    /// </summary>
    public class O365PublicFolderGeneralPropertiesDto : Shared.StatusDto
    {
        public int PublicFolderId { get; set; }
        public int ProhibitSend { get; set; }
        public int WarnAt { get; set; }
        public int MaxItemSize { get; set; }
        public int RetentionDays { get; set; }
        public int AgeLimitsDays { get; set; }
        public int CResourceId { get; set; }
    }
}
