/*
 * Declares operations that check for, report and apply updates to the Click app, returning a flag
 * or a ThirdPartyAppConfigDto.
 */
using BRARENEX.Workflow.Apis.Models.ThirdPartyAppConfig;

namespace BRARENEX.Workflow.Apis.Transactions.Interfaces
{
    public interface IThirdPartyAppTransaction
    {
        bool CheckClickAppUpdate(int userId, bool isUpdated = false);
        ThirdPartyAppConfigDto IsClickAppUpdateAvailable(int userId);
        ThirdPartyAppConfigDto UpdateClickApp(string installPath, bool isFirstInstallation = false);
    }
}
