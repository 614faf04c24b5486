/*
 * Reads a managed server's folders and drives, and checks whether the server reaches a share or
 * FTP server, through the file-system endpoint that EndpointsTransaction gives for a server id.
 * EndpointsTransaction is a settable property and must be set before any call. Read and Reaches
 * open one endpoint per call and dispose it. They turn a communication failure or an unknown
 * server into a 404 listing or false, and other exceptions reach the caller.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using BRARENEX.Common.Provisioning.Dtos.IO;
using BRARENEX.Provisioning.Endpoints.Interfaces;
using BRARENEX.Workflow.Apis.Models.IO;
using BRARENEX.Workflow.Apis.Models.User;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;

namespace BRARENEX.Workflow.Apis.Transactions
{
    /// <summary>
    /// Files and folders of a managed server, read on its agent through IEndpointsTransaction's
    /// file-system endpoint: a folder's content, the drives, and whether the server reaches a share
    /// or an FTP server. An unknown server or folder answers 404 with the reason.
    /// </summary>
    public partial class IOTransaction : TransactionBase, IIOTransaction
    {
        public IEndpointsTransaction EndpointsTransaction { get; set; }

        public IOTransaction(IErrorLogTransaction logger, string transectionName) : base(logger, transectionName)
        {
        }

        /// <summary>The folders, then the files, of the path on the server; its drives when no path is given.</summary>
        public FileFoldersDto GetAllFilesAndFolders(UserDto apiUser, FileFolderSearchDto fileFolder)
        {
            // A null search or an empty path lists the drives instead of a folder.
            return string.IsNullOrEmpty(fileFolder?.Path)
                ? GetAllSystemDrives(apiUser, fileFolder)
                : Read(fileFolder.ServerId, x => x.GetAllFilesAndFolders(fileFolder.Path));
        }

        public FileFoldersDto GetAllSystemDrives(UserDto apiUser, FileFolderSearchDto fileFolder)
        {
            // Without a search DTO, the drives of server id 0 are requested.
            return Read(fileFolder?.ServerId ?? 0, x => x.GetAllSystemDrives());
        }

        public bool CheckUncConnectivity(UserDto apiUser, int serverId, UncConnectivityDto input)
        {
            // A null input passes a null path and null credentials to the agent.
            return Reaches(serverId, x => x.CheckUncConnectivity(input?.UncPath, input?.UserName, input?.Password));
        }

        public bool CheckFtpConnectivity(UserDto apiUser, int serverId, FtpConnectivityDto input)
        {
            return Reaches(serverId, x => x.CheckFtpConnectivity(input?.FtpServer, input?.UserName, input?.Password));
        }

        private FileFoldersDto Read(int serverId, Func<IIOEndpoint, FileFoldersPDto> read)
        {
            try
            {
                using (var endpoint = EndpointsTransaction.GetIOEndpoint(serverId))
                {
                    // A null Items list gives an empty result with code 200, so an empty folder
                    // and an absent list look the same.
                    var items = read(endpoint).Items ?? new List<FileFolderPDto>();
                    return new FileFoldersDto
                    {
                        FileFolders = items.Select(x => new FileFolderDto { Name = x.Name, FullPath = x.FullPath, IsFolder = x.IsFolder, Size = x.Size, LastModified = x.LastModified }).ToList(),
                        Code = ((int)HttpStatusCode.OK).ToString(),
                        Success = true
                    };
                }
            }
            catch (Exception ex) when (ex is System.ServiceModel.CommunicationException || ex.Message == Common.Constants.HCMessages.SERVERS_NO_SERVER_FOUND)
            {
                // The listing is empty, Success stays false, and the message is the exception's,
                // such as the no-server-found message.
                return new FileFoldersDto { FileFolders = new List<FileFolderDto>(), Code = ((int)HttpStatusCode.NotFound).ToString(), Message = ex.Message };
            }
        }

        private bool Reaches(int serverId, Func<IIOEndpoint, Common.Provisioning.Dtos.StatusPDto> check)
        {
            try
            {
                using (var endpoint = EndpointsTransaction.GetIOEndpoint(serverId))
                {
                    // This is true only when the agent reports success. A communication failure or
                    // an unknown server gives the same false as an unreachable target.
                    return check(endpoint).IsSucceed;
                }
            }
            catch (Exception ex) when (ex is System.ServiceModel.CommunicationException || ex.Message == Common.Constants.HCMessages.SERVERS_NO_SERVER_FOUND)
            {
                return false;
            }
        }
    }
}
