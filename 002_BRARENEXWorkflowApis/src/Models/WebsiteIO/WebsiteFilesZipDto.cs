using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace BRARENEX.Workflow.Apis.Models.WebsiteIO
{
    public class WebsiteFilesZipDto
    {
        public string BasePath { get; set; }

        [Required]
        public IList<string> FilesName { get; set; }

        /// <summary>
        /// Required means model validation rejects a request with no archive name.
        /// </summary>
        [Required]
        public string ArchieveName { get; set; }
    }
}
