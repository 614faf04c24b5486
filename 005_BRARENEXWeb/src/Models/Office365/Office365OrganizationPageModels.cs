using System.Collections.Generic;
using BRARENEX.Web.Common.ServiceClients;
using BRARENEX.Web.Models.Shared;
using BRARENEX.Web.Models.User;

namespace BRARENEX.Web.Models.Office365
{
    /// <summary>
    /// The search of the Office 365 organizations list (its text, the owner whose organizations are
    /// listed, 0 for all) and the organizations it finds, read from the API when first asked for.
    /// </summary>
    public class Office365OrganizationSearchModel
    {
        private List<Office365OrganizationModel> _organizations;

        public Office365OrganizationSearchModel()
        {
        }

        public Office365OrganizationSearchModel(UserDetailsModel user, int userId)
        {
            UserId = userId;
        }

        public int UserId { get; set; }
        public int DemoRole { get; set; }
        public string SearchText { get; set; }
        public string SavedSearch { get; set; }
        public KendoGridBinderModel<Office365OrganizationSearchModel> KendoGridBinderModel { get; set; }

        public List<Office365OrganizationModel> Organizations =>
            _organizations ?? (_organizations = new Office365OrganizationsServiceClient().GetOffice365Organizations(this));
    }

    /// <summary>The customers of the partner centre to import as organizations.</summary>
    public class O365CustomerModel : TemplateModel
    {
        public List<O365CustomerDetailModel> O365Customers { get; set; } = new List<O365CustomerDetailModel>();
    }

    /// <summary>A customer tenant: its company, default domain, admins and the seats left of its subscribed SKU.</summary>
    public class O365CustomerDetailModel
    {
        public string Company { get; set; }
        public string GlobalPartnerCustomerDomain { get; set; }
        public string O365AdminEmail { get; set; }
        public string SPadminEmail { get; set; }
        public int ServerRoleId { get; set; }
        public O365SubscribedSkuModel O365SubscribedSku { get; set; } = new O365SubscribedSkuModel();
    }

    public class O365SubscribedSkuModel
    {
        public int RemainingUnits { get; set; }
        public string ProvisionedPlans { get; set; }
    }

    /// <summary>A customer tenant recorded in the panel with the sign-in its import takes.</summary>
    public class O365CustomerCredentialsModel
    {
        public O365OrganizationNameModel O365Organization { get; set; }
        public string O350OrganizationAdminUser { get; set; }
        public string FullAccessToken { get; set; }
        public string ProvisioningAccessToken { get; set; }
    }

    public class O365OrganizationNameModel
    {
        public string Name { get; set; }
    }

    /// <summary>An organization import: the CSV file (or its source) and the partner's sign-in.</summary>
    public class ActiveOrganizationImportModel
    {
        public string CsvFile { get; set; }
        public string O365AdminUser { get; set; }
        public string FullAccessToken { get; set; }
        public string ProvisioningAccessToken { get; set; }
    }

    /// <summary>An offer of the Office 365 catalogue, as the offers page adds or changes it.</summary>
    public class Office365OffersModel : TemplateModel
    {
        public string OfferId { get; set; }
        public string OfferName { get; set; }
        public string Description { get; set; }
        public bool IsUsageBased { get; set; }
        public string Region { get; set; }
        public string BillingCycle { get; set; }
        public string Category { get; set; }
        public byte[] ImagePath { get; set; }
        public bool IsAddOn { get; set; }
    }

    /// <summary>A SKU of the catalogue and its billing cycle.</summary>
    public class Office365SkuModel
    {
        public string SkuId { get; set; }
        public int BillingCycle { get; set; }
    }

    /// <summary>The SKUs page of the signed-in user.</summary>
    public class O365SkusListModel : TemplateModel
    {
        public O365SkusListModel(UserDetailsModel user)
        {
            User = user;
        }

        public UserDetailsModel User { get; }
    }

    /// <summary>The notification settings of an area (its configuration items).</summary>
    public class ConfigurationInputModel : TemplateModel
    {
        public ConfigurationInputModel(string area)
        {
            Area = area;
        }

        public string Area { get; }
    }

    /// <summary>A server role the organizations can be added on: its configuration ("key=value;...") and primary domain.</summary>
    public class O365ServerRoleModel
    {
        public string Configuration { get; set; }
        public string PrimaryDomain { get; set; }
    }

    /// <summary>An Office 365 server of the choice: its role id (Text), its name (Value) and its state.</summary>
    public class O365ServerModel
    {
        public string Text { get; set; }
        public string Value { get; set; }
        public string Status { get; set; }
        public bool IsEnabled { get; set; }
    }

    /// <summary>The plans an organization bought and which of them are provisioned.</summary>
    public class O365OrganizationDetailsModel
    {
        public List<O365SubscribedSkuModel> O365CSPSubscribedSkus { get; set; } = new List<O365SubscribedSkuModel>();
        public string P1ServicePlanId { get; set; }
        public bool P1Purchased { get; set; }
        public string E5ServicePlanId { get; set; }
        public bool E5Purchased { get; set; }
        public string L4ServicePlanId { get; set; }
        public bool L4Purchased { get; set; }
        public string YammerServicePlanID { get; set; }
        public bool YammerPurchased { get; set; }
        public bool YammerProvisioined { get; set; }
        public bool EOP1Purchased { get; set; }
        public bool EOP2Purchased { get; set; }
        public bool E3Purchased { get; set; }
    }

    /// <summary>The provisioned service plans of a subscribed SKU (its ProvisionedPlans JSON), by plan.</summary>
    public class O365ProvisionedPlanJsons
    {
        public List<string> EOP1ProvServicePlanIds { get; set; } = new List<string>();
        public List<string> EOP1ProvServicePlanNames { get; set; } = new List<string>();
        public List<string> EOP2ProvServicePlanIds { get; set; } = new List<string>();
        public List<string> EOP2ProvServicePlanNames { get; set; } = new List<string>();
        public List<string> E3ProvServicePlanIds { get; set; } = new List<string>();
        public List<string> E3ProvServicePlanNames { get; set; } = new List<string>();
        public List<string> E5ProvServicePlanIds { get; set; } = new List<string>();
        public List<string> E5ProvServicePlanNames { get; set; } = new List<string>();
    }

    /// <summary>An owner of an organization: its user id and login (user@domain).</summary>
    public class O365OrganizationOwnerModel
    {
        public string UserId { get; set; }
        public string Domain { get; set; }
    }

    /// <summary>The Skype dashboard of an organization: its id and the query of its reports.</summary>
    public class SkypeModel : TemplateModel
    {
        public SkypeModel(int organizationId, string reportQuery)
        {
            OrganizationId = organizationId;
            ReportQuery = reportQuery;
        }

        public int OrganizationId { get; }
        public string ReportQuery { get; }
    }

    /// <summary>The Skype Online settings of an organization as the API keeps them (each part the route gives).</summary>
    public class Office365SkypeOrganizationSettingsModel
    {
        public int OrganizationId { get; set; }
        public Office365SkypePrivacyConfigModel PrivacyConfiguration { get; set; }
        public Office365SkypeMeetingConfigModel MeetingConfiguration { get; set; }
        public Office365SkypePushNotificationConfigModel PushNotificationConfiguration { get; set; }
        public Office365SkypeFederationSettingsModel FederationSettings { get; set; }
    }

    public class Office365SkypeConfigModel : TemplateModel
    {
        public int OrganizationId { get; set; }
        public string OrganizationName { get; set; }
    }

    public class Office365SkypeMeetingConfigModel : Office365SkypeConfigModel
    {
        public Office365SkypeMeetingConfigModel()
        {
        }

        public Office365SkypeMeetingConfigModel(Office365SkypeOrganizationSettingsModel settings)
        {
            OrganizationId = settings.OrganizationId;
            AdmitAnonymousUsersByDefault = settings.MeetingConfiguration?.AdmitAnonymousUsersByDefault ?? false;
            AssignedConferenceTypeByDefault = settings.MeetingConfiguration?.AssignedConferenceTypeByDefault ?? false;
        }

        public bool AdmitAnonymousUsersByDefault { get; set; }
        public bool AssignedConferenceTypeByDefault { get; set; }
    }

    public class Office365SkypePrivacyConfigModel : Office365SkypeConfigModel
    {
        public Office365SkypePrivacyConfigModel()
        {
        }

        public Office365SkypePrivacyConfigModel(Office365SkypeOrganizationSettingsModel settings)
        {
            OrganizationId = settings.OrganizationId;
            EnablePrivacyMode = settings.PrivacyConfiguration?.EnablePrivacyMode ?? false;
            AutoInitiateContacts = settings.PrivacyConfiguration?.AutoInitiateContacts ?? false;
        }

        public bool EnablePrivacyMode { get; set; }
        public bool AutoInitiateContacts { get; set; }
    }

    public class Office365SkypePushNotificationConfigModel : Office365SkypeConfigModel
    {
        public Office365SkypePushNotificationConfigModel()
        {
        }

        public Office365SkypePushNotificationConfigModel(Office365SkypeOrganizationSettingsModel settings)
        {
            OrganizationId = settings.OrganizationId;
            EnableApplePushNotificationService = settings.PushNotificationConfiguration?.EnableApplePushNotificationService ?? false;
            EnableMicrosoftPushNotificationService = settings.PushNotificationConfiguration?.EnableMicrosoftPushNotificationService ?? false;
        }

        public bool EnableApplePushNotificationService { get; set; }
        public bool EnableMicrosoftPushNotificationService { get; set; }
    }

    public class Office365SkypeFederationSettingsModel : Office365SkypeConfigModel
    {
        public Office365SkypeFederationSettingsModel()
        {
        }

        public Office365SkypeFederationSettingsModel(Office365SkypeOrganizationSettingsModel settings)
        {
            OrganizationId = settings.OrganizationId;
            AllowFederatedUsers = settings.FederationSettings?.AllowFederatedUsers ?? false;
            AllowPublicUsers = settings.FederationSettings?.AllowPublicUsers ?? false;
        }

        public bool AllowFederatedUsers { get; set; }
        public bool AllowPublicUsers { get; set; }
    }
}

namespace BRARENEX.Web.Models.Demo
{
    // The demo-partner models of the pages that name this namespace: none is used here.
}
