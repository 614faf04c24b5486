using System.Collections.Generic;
using BRARENEX.Workflow.Services.Common.Dto.Common;

namespace BRARENEX.Workflow.Apis.Models.WebsiteIO.Responses
{
    /// <summary>A folder of a website: its files and folders, by the website's own paths.</summary>
    public class FilesAndFolderListDto
    {
        public List<FileInformation> Files { get; set; }
        public List<FileInformation> Folders { get; set; }
        public string Path { get; set; }
    }

    /// <summary>What a user may do with the websites' files.</summary>
    public class UserRightsDto
    {
        public bool IsFirstOrDefault { get; set; }
        public bool IsWebsiteFilesView { get; set; }
        public bool IsWebsiteFilesCreate { get; set; }
        public bool IsWebsiteFilesUpdate { get; set; }
        public bool IsWebsiteFilesDelete { get; set; }
        public bool IsWebsiteFilesRename { get; set; }
        public bool IsWebsiteFilesMove { get; set; }
    }
}
