using System.ComponentModel.DataAnnotations;

namespace BRARENEX.Workflow.Apis.Models.WebsiteIO
{
    public class WebsiteObjectRenameDto
    {
        [Required]
        public string ObjectName { get; set; }
        [Required]
        public string ObjectNewName { get; set; }
        public string BasePath { get; set; }
        /// <summary>
        /// IsFile defaults to true, so a folder rename must send false explicitly.
        /// </summary>
        public bool IsFile { get; set; } = true;
    }
}
