using System.ComponentModel.DataAnnotations;

namespace BRARENEX.Workflow.Apis.Models.WebsiteIO
{
    public class WebsiteFileContentDto
    {
        [Required]
        public string FileName { get; set; }
        public string BasePath { get; set; }
        public string TextData { get; set; }
        /// <summary>
        /// Defaults to true when the request omits it.
        /// </summary>
        public bool IsFile { get; set; } = true;
    }
}
