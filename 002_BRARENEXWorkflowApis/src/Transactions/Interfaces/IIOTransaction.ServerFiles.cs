using BRARENEX.Workflow.Apis.Models.IO;
using BRARENEX.Workflow.Apis.Models.User;

namespace BRARENEX.Workflow.Apis.Transactions.Interfaces
{
    // The members IOController calls, in the form it calls them. IIOTransaction's own first-commit
    // file is not built yet; it joins this part once it is made partial.
    public partial interface IIOTransaction
    {
        FileFoldersDto GetAllFilesAndFolders(UserDto apiUser, FileFolderSearchDto fileFolder);

        FileFoldersDto GetAllSystemDrives(UserDto apiUser, FileFolderSearchDto fileFolder);

        bool CheckUncConnectivity(UserDto apiUser, int serverId, UncConnectivityDto input);

        bool CheckFtpConnectivity(UserDto apiUser, int serverId, FtpConnectivityDto input);
    }
}
