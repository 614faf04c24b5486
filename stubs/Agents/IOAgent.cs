// The file-system agent of the stand-in (see Program.cs): it reads the file system of the machine it
// runs on, as an agent reads its server's, and changes nothing there; the websites' files that the
// API writes are kept in memory (WebsiteFilesAgent.cs).
using System;
using System.IO;
using System.Linq;
using System.Net;
using BRARENEX.Common.Provisioning.Dtos;
using BRARENEX.Common.Provisioning.Dtos.IO;

namespace Agents
{
    public partial class IOAgent
    {
        /// <summary>The folders, then the files, of the folder; an unknown folder throws.</summary>
        public FileFoldersPDto GetAllFilesAndFolders(string path)
        {
            if (IsKeptFolder(path))
                return KeptFilesAndFolders(path);
            var folder = new DirectoryInfo(path);
            if (!folder.Exists)
                throw new DirectoryNotFoundException("Could not find a part of the path '" + path + "'.");
            return new FileFoldersPDto
            {
                Items = folder.GetDirectories().OrderBy(d => d.Name).Select(d => new FileFolderPDto { Name = d.Name, FullPath = d.FullName, IsFolder = true, LastModified = d.LastWriteTime })
                    .Concat(folder.GetFiles().OrderBy(f => f.Name).Select(f => new FileFolderPDto { Name = f.Name, FullPath = f.FullName, Size = f.Length, LastModified = f.LastWriteTime })).ToList()
            };
        }

        public FileFoldersPDto GetAllSystemDrives() => new FileFoldersPDto
        {
            Items = DriveInfo.GetDrives().Where(d => d.IsReady).Select(d => new FileFolderPDto { Name = d.Name, FullPath = d.RootDirectory.FullName, IsFolder = true, Size = d.TotalSize }).ToList()
        };

        public StatusPDto CheckUncConnectivity(string uncPath, string userName, string password) =>
            !string.IsNullOrEmpty(uncPath) && Directory.Exists(uncPath) ? Program.Succeeded() : Program.Failed("The network path " + uncPath + " was not found.");

        /// <summary>Lists the FTP server's root with the account given.</summary>
        public StatusPDto CheckFtpConnectivity(string ftpServer, string userName, string password)
        {
            try
            {
                var request = (FtpWebRequest)WebRequest.Create(ftpServer.Contains("://") ? ftpServer : "ftp://" + ftpServer);
                request.Method = WebRequestMethods.Ftp.ListDirectory;
                request.Credentials = new NetworkCredential(userName, password);
                request.Timeout = 5000;
                using (request.GetResponse())
                    return Program.Succeeded();
            }
            catch (Exception ex) when (ex is WebException || ex is UriFormatException)
            {
                return Program.Failed(ex.Message);
            }
        }
    }
}
