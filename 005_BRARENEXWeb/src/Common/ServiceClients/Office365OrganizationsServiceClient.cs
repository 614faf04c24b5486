using System.Collections.Generic;
using System.IO;
using System.Linq;
using BRARENEX.Common.Constants;
using BRARENEX.Model;
using BRARENEX.Web.Models.Office365;
using BRARENEX.Web.Models.Resource;
using BRARENEX.Web.Models.Shared;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace BRARENEX.Web.Common.ServiceClients
{
    /// <summary>
    /// The calls of the Office 365 pages on the API's office365 organization routes of the same jobs
    /// (O365OrganizationsController): the methods the built pages call.
    /// </summary>
    public class Office365OrganizationsServiceClient : ServiceClientBase
    {
        /// <summary>Reads the API's answers; a null the API gives leaves the model's value as it is.</summary>
        private static readonly JsonSerializer Reader = JsonSerializer.Create(new JsonSerializerSettings { NullValueHandling = NullValueHandling.Ignore });

        /// <summary>The add-ons the subscription's offer can have.</summary>
        public List<Office365SubscriptionModel> GetOrganizationSubscriptionAddOns(int organizationId, int subscriptionId) =>
            Office365SubscriptionsServiceClient.AddOns(CallOperation("GET office365/subscriptions/{0}/addons/all", null, subscriptionId));

        /// <summary>The page of organizations the search finds (its text, its owner: 0 for all the user may see); none when the API refuses.</summary>
        public List<Office365OrganizationModel> GetOffice365Organizations(Office365OrganizationSearchModel search) =>
            FindOrganizations(search)?["Organizations"]?.ToObject<List<Office365OrganizationModel>>(Reader) ?? new List<Office365OrganizationModel>();

        public int GetOffice365OrganizationsCount(Office365OrganizationSearchModel search) => (int?)FindOrganizations(search)?["TotalRecords"] ?? 0;

        private JToken FindOrganizations(Office365OrganizationSearchModel search)
        {
            var grid = search.KendoGridBinderModel;
            var result = CallOperation("GET office365/organizations", new { SearchTerm = search.SearchText, OwnerId = search.UserId, PageNumber = grid?.Page ?? 1, PageSize = grid?.PageSize ?? 50 });
            return result.OperationFailed() ? null : result.Data;
        }

        /// <summary>One organization as the API gives it; null when it does not find it.</summary>
        private Office365OrganizationModel GetOrganization(int organizationId)
        {
            var result = CallOperation("GET office365/organizations/{0}", null, organizationId);
            return result.OperationFailed() ? null : result.Data?.ToObject<Office365OrganizationModel>(Reader);
        }

        /// <summary>Adds the organization (with its tenant) of the form.</summary>
        public StatusModel SaveOrganization(Office365OrganizationModel model) => CallStatus("POST office365/organizations", model);

        /// <summary>
        /// Records the tenants of the import as organizations: those of the CSV file (a line a tenant:
        /// its company name, then its default domain), or, with no file, none.
        /// </summary>
        public StatusModel ImportOfficeOrganization(ActiveOrganizationImportModel model)
        {
            var status = new StatusModel { IsSuccessful = true };
            if (!File.Exists(model.CsvFile))
            {
                return status;
            }
            foreach (var fields in File.ReadAllLines(model.CsvFile).Select(x => x.Split(',')).Where(x => x[0].Trim().Length > 0))
            {
                status = CallStatus("PUT office365/customers", new { CompanyName = fields[0].Trim(), DefaultDomain = fields.ElementAtOrDefault(1)?.Trim() });
            }
            return status;
        }

        /// <summary>Records the chosen customer tenants as organizations (the panel's own host, hcoid 0, holds them).</summary>
        public void O365ImportOrganizationDetails(List<O365CustomerDetailModel> customers, string userName, int hcoid)
        {
            foreach (var customer in customers)
            {
                CallStatus("PUT office365/customers", new { CompanyName = customer.Company, DefaultDomain = customer.GlobalPartnerCustomerDomain, customer.ServerRoleId });
            }
        }

        public List<O365CustomerDetailModel> GetO365CustomersWithDemoUserDetails(int serverRoleId, string userName) =>
            Customers(serverRoleId).Select(x => new O365CustomerDetailModel { Company = (string)x["CompanyName"], GlobalPartnerCustomerDomain = (string)x["DefaultDomain"], ServerRoleId = (int)x["ServerRoleId"] }).ToList();

        public List<O365CustomerCredentialsModel> GetO365Customers() =>
            Customers(0).Select(x => new O365CustomerCredentialsModel { O365Organization = new O365OrganizationNameModel { Name = (string)x["CompanyName"] } }).ToList();

        private IEnumerable<JToken> Customers(int serverRoleId)
        {
            var result = CallOperation("GET office365/customers", new { ServerRoleId = serverRoleId });
            return result.OperationFailed() ? Enumerable.Empty<JToken>() : result.Data["Customers"]?.Where(x => serverRoleId == 0 || (int)x["ServerRoleId"] == serverRoleId) ?? Enumerable.Empty<JToken>();
        }

        public int[] GetOrganizationOwners(int organizationId) => GetOrganization(organizationId)?.OwnerIds?.ToArray() ?? new int[0];

        /// <summary>Adds the offer to the catalogue under the offer area; "OK" when the API took it.</summary>
        public string AddOffer(Office365OffersModel model, string offerArea) =>
            CallOperation("POST office365/offers", Offer(model, offerArea)).OperationFailed() ? "Failed" : "OK";

        /// <summary>Adds or changes the offer; CommonTexts.uogtnaeihz when the API took it, dpgakmwnvk when it refused.</summary>
        public string AddUpdateOfferJson(UserInputModel user, Office365OffersModel model, string offerArea) => Answer(CallOperation("POST office365/offers", Offer(model, offerArea)));

        public string DeleteOfferJson(UserInputModel user, string offerId, string offerArea) => Answer(CallOperation("DELETE office365/offers/{0}", null, offerId));

        /// <summary>The API takes no cycles: it rebuilds each offer's billing cycle from its catalogue.</summary>
        public string UpdateSkuCycles(UserInputModel user, Office365SkuModel[] skus, string offerArea) => Answer(CallOperation("PUT office365/offers/update-billing-cycle"));

        private static object Offer(Office365OffersModel model, string offerArea) => new { model.Category, model.Region, OfferArea = offerArea, Offers = new[] { new { model.Region, Offers = new[] { new { Name = model.OfferName } } } } };

        private static string Answer(Models.Common.APIOperationResult result) => result.OperationFailed() ? CommonTexts.dpgakmwnvk : CommonTexts.uogtnaeihz;

        /// <summary>The Office 365 server role; its configuration and primary domain when the API gives them.</summary>
        public O365ServerRoleModel GetServerRole(int serverRoleId)
        {
            var result = CallOperation("GET servers/{0}/office365role", null, serverRoleId);
            return (result.OperationFailed() ? null : result.Data?.ToObject<O365ServerRoleModel>(Reader)) ?? new O365ServerRoleModel();
        }

        /// <summary>The organization's default domain (null when the API does not find it).</summary>
        public string GetPrimaryDomain(int organizationId) => GetOrganization(organizationId)?.DefaultDomain;

        public bool DeleteOrganization(int organizationId) => CallStatus("DELETE office365/organizations/{0}", null, organizationId).IsSuccessful;

        /// <summary>The API keeps no resource statistics of the organizations: none.</summary>
        public List<OrganizationResourceStatModel> GetOrganizationsStats() => new List<OrganizationResourceStatModel>();

        /// <summary>The servers each of the services' roles is configured on (the API's Server-Roles of that role name).</summary>
        public List<O365ServerModel> GetO365Servers(string[] services) => services.SelectMany(service =>
        {
            var result = CallOperation("GET Server-Roles", new { roleName = service });
            return result.OperationFailed() ? Enumerable.Empty<O365ServerModel>()
                : result.Data["Roles"]?.Select(x => new O365ServerModel { Text = (string)x["Id"], Value = (string)x["ServerName"], Status = "Enabled", IsEnabled = true }) ?? Enumerable.Empty<O365ServerModel>();
        }).ToList();

        /// <summary>Saves the notification settings of the area (one configuration item a setting).</summary>
        public bool SaveNotificationSettings(Dictionary<string, string> itemValues, string area) =>
            CallStatus("PUT office365/o365-noti-settings", new { ConfigurationItems = (itemValues ?? new Dictionary<string, string>()).Select(x => new { SystemName = x.Key, x.Value }) }).IsSuccessful;

        /// <summary>The organization's details; the API keeps no purchased plans of it, so none is marked purchased.</summary>
        public O365OrganizationDetailsModel GetOrgDetails(int organizationId)
        {
            var result = CallOperation("GET office365/organizations/{0}", null, organizationId);
            return (result.OperationFailed() ? null : result.Data?.ToObject<O365OrganizationDetailsModel>(Reader)) ?? new O365OrganizationDetailsModel();
        }

        public List<Office365SubscriptionModel> GetOrganizationSubscription(int organizationId, bool isActive) =>
            new Office365SubscriptionsServiceClient().FindSubscriptions(new Office365SubscriptionSearchModel { OrganizationId = organizationId });

        /// <summary>The API keeps no prerequisites file of the provisioning: none.</summary>
        public string GetPrereqFilePath() => null;

        /// <summary>Stores the tenant's admin sign-in so that the organization can be provisioned.</summary>
        public bool EnableProvisioning(OrganizationCredentials credentials, string primaryDomain) =>
            CallStatus("PUT office365/organizations/{0}/enable-provisioning", new { credentials.OrganizationId, credentials.UserName, credentials.Password, TenantName = primaryDomain }, credentials.OrganizationId).IsSuccessful;

        public Office365SkypeOrganizationSettingsModel GetOrganizationsSkypeMeetingSettings(int organizationId) => SkypeSettings(organizationId);

        public Office365SkypeOrganizationSettingsModel GetOrganizationsSkypePrivacySettings(int organizationId) => SkypeSettings(organizationId);

        public Office365SkypeOrganizationSettingsModel GetOrganizationsSkypePushNotificationSettings(int organizationId) => SkypeSettings(organizationId);

        public Office365SkypeOrganizationSettingsModel GetOrganizationsSkypeDomainFederationSettings(int organizationId)
        {
            var result = CallOperation("GET office365/organizations/{0}/skype-federation", null, organizationId);
            return (result.OperationFailed() ? null : result.Data?.ToObject<Office365SkypeOrganizationSettingsModel>(Reader)) ?? new Office365SkypeOrganizationSettingsModel { OrganizationId = organizationId };
        }

        /// <summary>The organization's Skype Online settings (all their parts).</summary>
        private Office365SkypeOrganizationSettingsModel SkypeSettings(int organizationId)
        {
            var result = CallOperation("GET office365/organizations/{0}/skype", null, organizationId);
            return (result.OperationFailed() ? null : result.Data?.ToObject<Office365SkypeOrganizationSettingsModel>(Reader)) ?? new Office365SkypeOrganizationSettingsModel { OrganizationId = organizationId };
        }

        /// <summary>Each change answers null when the API made it, else the API's message.</summary>
        public string SetOrganizationsSkypeMeetingSettings(Office365SkypeMeetingConfigModel model) =>
            Error(CallStatus("PUT office365/organizations/{0}/skype-meeting", new { model.AdmitAnonymousUsersByDefault, model.AssignedConferenceTypeByDefault }, model.OrganizationId));

        public string SetOrganizationsSkypePrivacySettings(Office365SkypePrivacyConfigModel model) =>
            Error(CallStatus("PUT office365/organizations/{0}/skype-privacy", new { model.EnablePrivacyMode, model.AutoInitiateContacts }, model.OrganizationId));

        public string SetOrganizationsSkypePushNotificationSettings(Office365SkypePushNotificationConfigModel model) =>
            Error(CallStatus("PUT office365/organizations/{0}/skype-push-notification-config", new { model.EnableApplePushNotificationService, model.EnableMicrosoftPushNotificationService }, model.OrganizationId));

        public string SetOrganizationsSkypeDomainFederationSettings(Office365SkypeFederationSettingsModel model) =>
            Error(CallStatus("PUT office365/organizations/{0}/skype-federation", new { model.AllowFederatedUsers, model.AllowPublicUsers }, model.OrganizationId));

        private static string Error(StatusModel status) => status.IsSuccessful ? null : status.Message ?? "Failed";
    }
}
