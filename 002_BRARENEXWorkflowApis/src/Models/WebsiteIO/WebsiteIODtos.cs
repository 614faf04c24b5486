using System.Collections.Generic;

namespace BRARENEX.Workflow.Apis.Models.WebsiteIO
{
    // The file manager's inputs (WebsiteIOController): paths are the website's own, from its folder.

    public class WebsiteFilesSearchDto
    {
        public string Path { get; set; }
        public bool IsFirstOrDefault { get; set; }
    }

    public class WebsiteIoDto
    {
        public string Path { get; set; }
    }

    public class WebsiteContentInputDto
    {
        public string Path { get; set; }
        /// <summary>A WebsiteFileOperationType: read to view the file, write to change it.</summary>
        public int OperationType { get; set; }
    }

    public enum WebsiteFileOperationType
    {
        Read,
        Write
    }

    public class FilesDto
    {
        public List<string> Files { get; set; }
    }

    public class PermissionsDto
    {
        public string Path { get; set; }
        public string User { get; set; }
        public string Permission { get; set; }
        public bool Recursive { get; set; }
    }
}
