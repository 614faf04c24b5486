using System.Linq;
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

        // The names WebsiteIOController reads: the paths of the files and of the archive.
        public List<string> SourceVirtualPaths => FilesName?.Select(f => (BasePath ?? "").TrimEnd('\\', '/') + "/" + f).ToList();
        public string DestinationVirtualPath => (BasePath ?? "").TrimEnd('\\', '/') + "/" + ArchieveName;
    }
}
