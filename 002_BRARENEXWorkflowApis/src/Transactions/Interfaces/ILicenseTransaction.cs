/*
 * Declares the licensing operations: setting, activating and deactivating a server's license key,
 * reading and checking license status, upgrading, and blocking or unblocking by server id. It also
 * reports click-and-install app status, looks up per-resource subscriptions with a usage counter,
 * and handles the Office 365 licence SKU sync and SKU mappings per resource type.
 */
using BRARENEX.Workflow.Apis.Models.License;
using BRARENEX.Workflow.Apis.Models.Servers;
using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Transactions.Interfaces
{
    public interface ILicenseTransaction
    {
        LicenseDto SetLicenseKey(LicenseDto licenseDto);

        LicenseDto ActivateLicenseKey(LicenseDto licenseDto);
 
        StatusDto DeActivateLicenseKey(string serverGuid, string serverIP);

        LicenseDto GetLicenseDetail(ServerDto severInfo);

        StatusDto CheckServerLisenceStatus(CheckLicenseDto checkLicenseDto);

        StatusDto UpgradeLicense(string serverIp, string serverGuid);

        ClickAppStatusDto GetClickAndInstallAppsStatus();

        StatusDto UpdateLicenseStatus(int serverId, bool isBlocked);

        /// <summary>The subscription an organization (by its system name) holds the product under, and its use counted up.</summary>
        int GetResourceSubscriptionId(string exchangeOrgKey, string resource);
        /// <summary>
        /// Pairs with GetResourceSubscriptionId, whose result is its first argument. It returns
        /// void, so a caller cannot tell from it whether the count was applied.
        /// </summary>
        void IncrementResourceUtilizationCounter(int subscriptionId, int action, string details, string resource, int count);
        // The Office 365 sync's licence SKUs (Office365ServicesTransaction).
        Models.Organization.O365LicensesSyncDto FetchAndSyncLicensesFromOffice365(System.Collections.Generic.List<BRARENEX.DAL.Entities.Plan> plans);
        /// <summary>
        /// Takes the same DTO type that FetchAndSyncLicensesFromOffice365 returns, so the fetched
        /// result can be passed straight in.
        /// </summary>
        StatusDto UpdateLicensesFromOffice365(Models.Organization.O365LicensesSyncDto licenses);
        System.Collections.Generic.List<Models.Organization.O365SkuDto> GetSkuMappings(int resourceTypeId);
        System.Collections.Generic.List<Models.Organization.O365SkuDto> GetLicenseDetails(int resourceTypeId);
    }
}
