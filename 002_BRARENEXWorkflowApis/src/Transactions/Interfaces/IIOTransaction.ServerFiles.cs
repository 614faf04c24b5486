using BRARENEX.Workflow.Apis.Models.IO;
using BRARENEX.Workflow.Apis.Models.User;

namespace BRARENEX.Workflow.Apis.Transactions.Interfaces
{
    // What the first-commit IIOTransaction.cs lacks: the members IOController and WebsitesController
    // call, in the forms they call them.
    public partial interface IIOTransaction
    {
        FileFoldersDto GetAllFilesAndFolders(UserDto apiUser, FileFolderSearchDto fileFolder);

        FileFoldersDto GetAllSystemDrives(UserDto apiUser, FileFolderSearchDto fileFolder);

        bool CheckUncConnectivity(UserDto apiUser, int serverId, UncConnectivityDto input);

        bool CheckFtpConnectivity(UserDto apiUser, int serverId, FtpConnectivityDto input);

        /// <summary>Sends a web server's agent one of the requests WebsitesController makes of it.</summary>
        Models.Shared.StatusDto InvokeIoOperation(string hostname, BRARENEX.Workflow.Constants.Helpers.WindowsServerHelper socketState, int userId, int serverId, string request,
            BRARENEX.Workflow.Constants.AmazonOperationList operation, bool wait = false);
    }
}
