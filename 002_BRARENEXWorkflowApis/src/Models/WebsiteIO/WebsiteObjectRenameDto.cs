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

        // The names WebsiteIOController reads: the object's path in the website and its new name.
        public string OldName => (BasePath ?? "").TrimEnd('\\', '/') + "/" + ObjectName;
        public string NewName => ObjectNewName;
        /// <summary>
        /// IsFile defaults to true, so a folder rename must send false explicitly.
        /// </summary>
        public bool IsFile { get; set; } = true;
    }
}
