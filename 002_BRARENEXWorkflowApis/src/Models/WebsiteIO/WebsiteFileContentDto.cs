using System.ComponentModel.DataAnnotations;

namespace BRARENEX.Workflow.Apis.Models.WebsiteIO
{
    public class WebsiteFileContentDto
    {
        [Required]
        public string FileName { get; set; }
        public string BasePath { get; set; }
        public string TextData { get; set; }

        // The names WebsiteIOController reads: the folder in the website and the text as base64.
        public string Path => BasePath;
        public string FileContents => System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(TextData ?? ""));
        /// <summary>
        /// Defaults to true when the request omits it.
        /// </summary>
        public bool IsFile { get; set; } = true;
    }
}
