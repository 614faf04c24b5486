using System;
using System.Collections.Generic;
using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Models.IO
{
    /// <summary>Which server's files (by server id) and which folder of it (a drive's list when empty).</summary>
    public class FileFolderSearchDto
    {
        public int ServerId { get; set; }
        public string Path { get; set; }
    }

    /// <summary>A file, folder or drive of a server.</summary>
    public class FileFolderDto
    {
        public string Name { get; set; }
        public string FullPath { get; set; }
        public bool IsFolder { get; set; }
        public long Size { get; set; }
        public DateTime LastModified { get; set; }
    }

    public class FileFoldersDto : StatusDto
    {
        public List<FileFolderDto> FileFolders { get; set; }
    }

    /// <summary>A network share and the account it is reached with.</summary>
    public class UncConnectivityDto
    {
        /// <summary>The server the share is reached from (IIOTransaction's forms without a server id).</summary>
        public int ServerId { get; set; }
        public string UncPath { get; set; }
        public string UserName { get; set; }
        public string Password { get; set; }
    }

    /// <summary>An FTP server and the account it is reached with.</summary>
    public class FtpConnectivityDto
    {
        /// <summary>The server the FTP server is reached from (IIOTransaction's forms without a server id).</summary>
        public int ServerId { get; set; }
        public string FtpServer { get; set; }
        public string UserName { get; set; }
        public string Password { get; set; }
    }
}
