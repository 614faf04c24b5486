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
    }
}
