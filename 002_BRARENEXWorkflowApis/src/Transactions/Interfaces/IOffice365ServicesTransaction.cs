using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Transactions.Interfaces
{
    /// <summary>
    /// Contract for bulk sync, import and renewal notices for the hosted services.
    /// </summary>
    public interface IOffice365ServicesTransaction
    {
        /// <summary>
        /// By default, orgId 0 and all sync flags true.
        /// </summary>
        StatusDto SyncOffice365Resources(int apiUserId, bool logging=false, int orgId=0, bool syncDomains = true, bool syncSubscription = true, bool syncUsers = true);
        StatusDto ImportOffice365Resources(bool logging = false, string hostUrl = "", bool runOnlySKUSync = false);
        StatusDto SendSubscriptionRenewalNotifications(int hostId, int renewDays);

        /// <summary>
        /// A callback that takes a message string and returns a bool. It can be set or replaced by
        /// callers.
        /// </summary>
        System.Func<string, bool> LogCallback { get; set; }

        /// <summary>The partner's offer catalogue (as O365OrganizationsController calls it).</summary>
        System.Collections.Generic.List<BRARENEX.Workflow.Amazon.OffersService.Models.CustomerOfferDto> GetOffice365Offers();

        /// <summary>Synchronises the Office 365 organizations' resources (services/office365-sync-resources).</summary>
        StatusDto Office365SyncOrganizationResources(bool logging, int orgId);

        /// <summary>Imports the tenants' resources, or only the licence SKUs (services/office365-import-resources).</summary>
        StatusDto AzureOfficeTenantsResources(bool logging, bool runOnlySKUSync);

        /// <summary>Sends the renewal notices of subscriptions ending in each of the days given (services/office365-notifications).</summary>
        StatusDto SendSubscriptionNotifications(System.Collections.Generic.List<int> notificationDaysOffSet);
    }
}
