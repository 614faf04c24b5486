using System.ComponentModel.DataAnnotations;

namespace BRARENEX.Workflow.Apis.Models.WebsiteIO
{
    public class WebsiteFileUploadDto
    {
        [Required]
        public string FileName { get; set; }
        public string BasePath { get; set; }
        /// <summary>
        /// Required makes model validation reject a request with no binary data.
        /// </summary>
        [Required]
        public byte[] BinaryData { get; set; }

        // The names WebsiteIOController reads: the file's path in the website and its content.
        public string Path => string.IsNullOrEmpty(BasePath) ? FileName : BasePath.Trim('\\', '/') + "\\" + FileName;
        public byte[] Bytes => BinaryData;
    }
}
