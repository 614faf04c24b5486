/*
 * Calls the API's panel-conf, enterprise-conf and reports routes for settings, authentication,
 * host panel access, notifications, profile templates and usage reports. Methods that return a
 * model or StatusModel directly build the ASCII bytes of a fixed string and the JSON accept value,
 * and pass them with a route string to GetContent, Add or Delete from ServiceClientBase. Methods
 * that return ServiceResponse send through CallOperation or a hand-built DELETE with a JSON body,
 * then pass the outcome through Respond. The static SectionRoutes map is the shared state:
 * SaveConfigSection takes its save route from it, and GetConfigSection derives read routes from
 * the same entries.
 */
using System.Collections.Generic;
using System.Linq;
using BRARENEX.Web.Common.Enums;
using BRARENEX.Web.Models.Common;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;
using System.Text;
using BRARENEX.Web.Models.Configurations;
using BRARENEX.Web.Models.Shared;
using BRARENEX.Web.Models.User;
using BRARENEX.Web.Models.Auth;
using BRARENEX.Web.Models.ModuleNotification;

namespace BRARENEX.Web.Common.ServiceClients
{
    public class ConfigurationServiceClient : ServiceClientBase
    {
        #region Disk Space
        /// <summary>
        /// Reads the disk usage settings. The bytes and the accept value go to GetContent as its
        /// last two arguments, a pattern the other bare-model methods below repeat.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public ConfigurationItemsModel GetDiskUsageSettings()
        {
            byte[] byteArray = Encoding.ASCII.GetBytes("API_USERNAME:API_PASSWORD");
            var accept = "application/json";            
            return GetContent<ConfigurationItemsModel>("GET panel-conf/disk-usage-settings", accept, byteArray);
        }
        #endregion
        #region Bandwidth
        /// <summary>
        /// Mirrors GetDiskUsageSettings and differs only in the route segment.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public ConfigurationItemsModel GetBandwidthUsageSettings()
        {
            byte[] byteArray = Encoding.ASCII.GetBytes("API_USERNAME:API_PASSWORD");
            var accept = "application/json";            
            return GetContent<ConfigurationItemsModel>("GET panel-conf/bandwidth-usage-settings", accept, byteArray);
        }
        #endregion
        #region Disk Space
        /// <summary>
        /// Saves through Add, so the whole input model is the POST body;
        /// GetConfigSection("DiskUsageSettings") reads this section back from the GET form of the
        /// same path.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public StatusModel SaveDiskUsageSettings(ConfigurationItemsInputModel settings)
        {
            byte[] byteArray = Encoding.ASCII.GetBytes("API_USERNAME:API_PASSWORD");
            var accept = "application/json";
            return Add<ConfigurationItemsInputModel, StatusModel>("POST panel-conf/disk-usage-settings", settings, accept, byteArray);
        }
        #endregion
        #region Bandwidth
        /// <summary>
        /// Bandwidth counterpart of SaveDiskUsageSettings, with the same body type and the same
        /// route shape.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public StatusModel SaveBandwidthUsageSettings(ConfigurationItemsInputModel settings)
        {
            byte[] byteArray = Encoding.ASCII.GetBytes("API_USERNAME:API_PASSWORD");
            var accept = "application/json";
            return Add<ConfigurationItemsInputModel, StatusModel>("POST panel-conf/bandwidth-usage-settings", settings, accept, byteArray);
        }
        #endregion
        #region DiskUsageGraph (Analaysis)
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public StatusModel ShowGraph()
        {
            byte[] bytearray = Encoding.ASCII.GetBytes("API_USERNAME:API_PASSWORD");
            var accept = "application/json";
            // A fresh, empty StatusModel serves as the body, so nothing from the caller reaches
            // the request.
            return Add<StatusModel, StatusModel>("api/configuration/ShowGraph", new StatusModel(), accept, bytearray);
        } 
        #endregion
        #region Disk Usage Report
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public DiskUsageReportModel DiskSpaceGraph(UsageSearchModel graphSearchModel)
        {
            byte[] byteArray = Encoding.ASCII.GetBytes("API_USERNAME:API_PASSWORD");
            var accept = "application/json";
            // Day and UserProfileGuid are concatenated as text. With Day = 7 and a guid g the
            // query is "?day=7&UserGuid=g"; a null value leaves its parameter empty.
            string urlParameters = "?day=" + graphSearchModel.Day + "&UserGuid=" + graphSearchModel.UserProfileGuid;
            // The report segment is fixed at TOTAL here, whereas DiskUsageDuration below lets Flag
            // or FileTypeCode choose it.
            return GetContent<DiskUsageReportModel>("GET reports/disk-usage-report/TOTAL" + urlParameters, accept, byteArray);
        } 
        #endregion
        #region Report
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public UsersUsageReportModel DiskUsageUsersList(UsageSearchModel graphSearchModel)
        {
            byte[] byteArray = Encoding.ASCII.GetBytes("API_USERNAME:API_PASSWORD");
            var accept = "application/json";
            // With Day = 7 the request is "reports/disk-usage-users-report?day=7".
            string urlParameters = "?day=" + graphSearchModel.Day;
            return GetContent<UsersUsageReportModel>("GET reports/disk-usage-users-report" + urlParameters, accept, byteArray);
        } 
        #endregion
        #region Bandwidth Usage Report
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public BandwidthUsageReportModel BandwidthGraph(UsageSearchModel graphSearchModel)
        {
            byte[] bytearray = Encoding.ASCII.GetBytes("API_USERNAME:API_PASSWORD");
            var accept = "application/json";
            // Same query shape as DiskSpaceGraph, sent to the bandwidth report route with TOTAL
            // fixed.
            string urlParameters = "?day=" + graphSearchModel.Day + "&UserGuid=" + graphSearchModel.UserProfileGuid;
            return GetContent<BandwidthUsageReportModel>("GET reports/bandwidth-usage-report/TOTAL" + urlParameters, accept, bytearray);
        } 
        #endregion
        #region Report
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public UsersUsageReportModel BandwidthUsageUsersList(UsageSearchModel graphSearchModel)
        {
            byte[] byteArray = Encoding.ASCII.GetBytes("API_USERNAME:API_PASSWORD");
            var accept = "application/json";
            // Only the day is sent; unlike BandwidthGraph, no user guid narrows the list.
            string urlParameters = "?day=" + graphSearchModel.Day;
            return GetContent<UsersUsageReportModel>("GET reports/bandwidth-usage-users-report" + urlParameters, accept, byteArray);
        } 
        #endregion
        #region PasswordComplexity
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public ConfigurationItemsModel GetPasswordComplexity()
        {
            byte[] byteArray = Encoding.ASCII.GetBytes("API_USERNAME:API_PASSWORD");
            var accept = "application/json";
            // The matching write is UpdatePasswordComplexity, which uses PUT on this same path.
            return GetContent<ConfigurationItemsModel>("GET panel-conf/password-complexity", accept, byteArray);
        }
        #endregion
        #region AuthSettings
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public AuthSettingsModel GetAuthSettingTypes()
        {
            byte[] byteArray = Encoding.ASCII.GetBytes("API_USERNAME:API_PASSWORD");
            var accept = "application/json";
            // Lists the authentication method types as a typed model. GetAuthSettings() further
            // down reads this route through CallOperation and flattens its sections instead.
            return GetContent<AuthSettingsModel>("GET panel-conf/auth-setting-types", accept, byteArray);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public ActiveAuthSettingTypeModel GetActiveAuthSettingType()
        {
            byte[] byteArray = Encoding.ASCII.GetBytes("API_USERNAME:API_PASSWORD");
            var accept = "application/json";
            // Returns only the active type, from the active sub-path of the same resource.
            return GetContent<ActiveAuthSettingTypeModel>("GET panel-conf/auth-setting-types/active", accept, byteArray);
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public ConfigurationItemsModel GetAuthSettings(string sectionName)
        {
            byte[] byteArray = Encoding.ASCII.GetBytes("API_USERNAME:API_PASSWORD");
            var accept = "application/json";
            // sectionName is appended unencoded, and a null value becomes an empty string, giving
            // "?sectionName=".
            ConfigurationItemsModel itemsModel = GetContent<ConfigurationItemsModel>("GET panel-conf/auth-settings?sectionName=" + sectionName, accept, byteArray);
            return itemsModel;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public StatusModel SaveAuthSettings(ConfigurationItemsInputModel settings, string authType)
        {
            byte[] byteArray = Encoding.ASCII.GetBytes("API_USERNAME:API_PASSWORD");

            var accept = "application/json";
            // The settings form the POST body and authType rides in the query; the call goes
            // through GetContent, not Add.
            return GetContent<ConfigurationItemsInputModel, StatusModel>("POST panel-conf/auth-settings?authType=" + authType, settings, accept, byteArray);
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public StatusModel UpdatePasswordComplexity(ConfigurationItemsInputModel settings)
        {
            byte[] byteArray = Encoding.ASCII.GetBytes("API_USERNAME:API_PASSWORD");
            var accept = "application/json";
            // PUT through GetContent; SaveConfigSection("PasswordComplexity") reaches the same PUT
            // route through CallOperation.
            return GetContent<ConfigurationItemsInputModel, StatusModel>("PUT panel-conf/password-complexity", settings, accept, byteArray);
        }
        #endregion
        #region SettingsOthers
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public ConfigurationItemsModel GetGeneralSettings()
        {
            byte[] byteArray = Encoding.ASCII.GetBytes("API_USERNAME:API_PASSWORD");
            var accept = "application/json";
            // GetConfigSection("General") reaches this same path by turning the POST route in
            // SectionRoutes into a GET.
            return GetContent<ConfigurationItemsModel>("GET panel-conf/general-settings", accept, byteArray);
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public StatusModel SaveGeneralSettings(ConfigurationItemsInputModel settings)
        {
            byte[] byteArray = Encoding.ASCII.GetBytes("API_USERNAME:API_PASSWORD");
            var accept = "application/json";
            // The save goes through GetContent with a body; SaveConfigSection("General") posts to
            // the same route through CallOperation.
            return GetContent<ConfigurationItemsInputModel, StatusModel>("POST panel-conf/general-settings", settings, accept, byteArray);
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public ConfigurationItemsModel GetAddionalServicesSettings()
        {
            byte[] byteArray = Encoding.ASCII.GetBytes("API_USERNAME:API_PASSWORD");
            var accept = "application/json";
            // Read side of the ProductServices entry in SectionRoutes.
            return GetContent<ConfigurationItemsModel>("GET panel-conf/additional-services", accept, byteArray);
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public StatusModel SaveAddionalServicesSettings(ConfigurationItemsInputModel settings)
        {
            byte[] byteArray = Encoding.ASCII.GetBytes("API_USERNAME:API_PASSWORD");
            var accept = "application/json";
            // SaveConfigSection("ProductServices") posts to this same route, taking values from a
            // page section instead of a ready input model.
            return GetContent<ConfigurationItemsInputModel, StatusModel>("POST panel-conf/additional-services", settings, accept, byteArray);
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public StatusModel PermitHostPanelAccess(HostPanelAccessListModel model)
        {
            byte[] byteArray = Encoding.ASCII.GetBytes("API_USERNAME:API_PASSWORD");
            var accept = "application/json";
            // Posts the caller's whole list model through Add. The string overload further down
            // builds the same AccessType and HostPanelAccesses shape from one address.
            return Add<HostPanelAccessListModel, StatusModel>("POST panel-conf/host-panel-access", model, accept, byteArray);
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public HostPanelAccessListModel HostPanelAccess(string accessType = "")
        {
            byte[] byteArray = Encoding.ASCII.GetBytes("API_USERNAME:API_PASSWORD");
            var accept = "application/json";
            // With the default empty accessType the request ends in "?accessType=".
            // DeleteHostPanelAccess(string, string) calls this method to find an entry's id.
            return GetContent<HostPanelAccessListModel>("GET panel-conf/host-panel-access?accessType=" + accessType, accept, byteArray);
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public StatusModel DeleteHostPanelAccess(HostPanelAccessDeleteModel input)
        {
            byte[] byteArray = Encoding.ASCII.GetBytes("API_USERNAME:API_PASSWORD");
            var accept = "application/json";
            // A DELETE with a JSON body, sent through GetContent; the later overloads build that
            // body by hand in DeleteHostPanelAccessEntries.
            return GetContent<HostPanelAccessDeleteModel, StatusModel>("DELETE panel-conf/host-panel-access", input, accept, byteArray);
        }
        #endregion
        #region 
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public StatusModel CheckAuthConnectivity(VerifyAuthSettingsModel verifyAuthSettingsModel)
        {
            byte[] byteArray = Encoding.ASCII.GetBytes("API_USERNAME:API_PASSWORD");
            var accept = "application/json";
            // CheckAdConnectivity posts to this same route, but it takes a ConfigurationModel and
            // answers a ServiceResponse.
            return GetContent<VerifyAuthSettingsModel, StatusModel>("POST panel-conf/verify-auth-settings", verifyAuthSettingsModel, accept, byteArray);
        }
        #endregion
        #region HostPanelAccessConf

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public HostPanelAccessConfModel GetHostPanelAccessConf()
        {
            byte[] byteArray = Encoding.ASCII.GetBytes("API_USERNAME:API_PASSWORD");
            var accept = "application/json";
            // Read side of the host panel access configuration; the add below posts to this same
            // path.
            return GetContent<HostPanelAccessConfModel>("GET panel-conf/host-panel-access-conf", accept, byteArray);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public HostPanelAccessConfModel AddHostPanelAccessConf(HostPanelAccessConfModel confModel)
        {
            byte[] byteArray = Encoding.ASCII.GetBytes("API_USERNAME:API_PASSWORD");
            var accept = "application/json";
            // Add answers the configuration model itself rather than a StatusModel.
            // SaveHostPanelAccessConf posts to the same route and wraps a status instead.
            return Add<HostPanelAccessConfModel, HostPanelAccessConfModel>("POST panel-conf/host-panel-access-conf", confModel, accept, byteArray);
        }

        #endregion
        #region Device Notification
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public ConfigurationItemsModel GetDeviceNotificationSettings()
        {
            byte[] byteArray = Encoding.ASCII.GetBytes("API_USERNAME:API_PASSWORD");
            var accept = "application/json";
            // The HostPanelConf key in SectionRoutes points at this path as well, so section reads
            // and saves under that name land here.
            return GetContent<ConfigurationItemsModel>("GET panel-conf/device-notifications", accept, byteArray);
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public StatusModel SaveDeviceNotificationSettings(ConfigurationItemsInputModel settings)
        {
            byte[] byteArray = Encoding.ASCII.GetBytes("API_USERNAME:API_PASSWORD");
            var accept = "application/json";
            // Posts through GetContent with the input as body; SaveConfigSection("HostPanelConf")
            // reaches this same route.
            return GetContent<ConfigurationItemsInputModel, StatusModel>("POST panel-conf/device-notifications", settings, accept, byteArray);
        }
        #endregion
        #region TwoFactorAuthentication
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public AuthSettingsModel Get2FactorAuthTypes(bool isActive = false)
        {
            byte[] byteArray = Encoding.ASCII.GetBytes("API_USERNAME:API_PASSWORD");
            var accept = "application/json";
            // The bool is concatenated as text, so the default sends "?isActive=False" and true
            // sends "?isActive=True".
            return GetContent<AuthSettingsModel>("GET panel-conf/2fa/types?isActive=" + isActive, accept, byteArray);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public ConfigurationItemsModel Get2FactorAuthSettings()
        {
            byte[] byteArray = Encoding.ASCII.GetBytes("API_USERNAME:API_PASSWORD");
            var accept = "application/json";
            // GetTwoFactorAuthConfigurationSetting reads this route again through CallOperation
            // and returns a TwoFactorAuthConfigurationModel instead of items.
            return GetContent<ConfigurationItemsModel>("GET panel-conf/2fa/settings", accept, byteArray);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public StatusModel Save2FactorAuthSettings(TwoFactorAuthConfigurationModel settings)
        {
            byte[] byteArray = Encoding.ASCII.GetBytes("API_USERNAME:API_PASSWORD");
            var accept = "application/json";
            // Saves through GetContent with the model as body;
            // SaveTwoFactorAuthConfigurationSetting posts the same model type to the same route.
            return GetContent<TwoFactorAuthConfigurationModel, StatusModel>("POST panel-conf/2fa/settings", settings, accept, byteArray);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public TwoFASettingModel GetUser2FactorAuthSettings()
        {
            byte[] byteArray = Encoding.ASCII.GetBytes("API_USERNAME:API_PASSWORD");
            var accept = "application/json";
            // Reads the per-user 2FA settings, as opposed to the panel-wide ones at
            // panel-conf/2fa/settings.
            return GetContent<TwoFASettingModel>("GET panel-conf/2fa/user-settings", accept, byteArray);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public StatusModel SaveUser2FactorAuthSetting(TwoFASettingModel settings)
        {
            byte[] byteArray = Encoding.ASCII.GetBytes("API_USERNAME:API_PASSWORD");
            var accept = "application/json";
            // Write side of the per-user settings, posting the same TwoFASettingModel that the
            // read returns.
            return GetContent<TwoFASettingModel, StatusModel>("POST panel-conf/2fa/user-settings", settings, accept, byteArray);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public TwoFASettingModel GetAuthAppSettings()
        {
            byte[] byteArray = Encoding.ASCII.GetBytes("API_USERNAME:API_PASSWORD");
            var accept = "application/json";
            // Reads the authenticator app settings into the same TwoFASettingModel that the user
            // settings use.
            return GetContent<TwoFASettingModel>("GET panel-conf/2fa/auth-app-settings", accept, byteArray);
        }


        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public TokenModel VerifyOTP(TwoFASettingModel model)
        {
            byte[] byteArray = Encoding.ASCII.GetBytes("API_USERNAME:API_PASSWORD");
            var accept = "application/json";
            // The OTP check answers a TokenModel rather than a status, so callers get the API's
            // token straight back.
            return GetContent<TwoFASettingModel, TokenModel>("POST panel-conf/2fa/settings/auth-app/otp", model, accept, byteArray);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public TwoFASettingModel GetSelectedAuthType(string token)
        {
            byte[] byteArray = Encoding.ASCII.GetBytes("API_USERNAME:API_PASSWORD");
            var accept = "application/json";
            // token goes into the query unencoded; null gives an empty authToken value.
            return GetContent<TwoFASettingModel>("GET panel-conf/2fa/types/selected?authToken=" + token, accept, byteArray);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public StatusModel SendVerificationCode(string authType)
        {
            byte[] byteArray = Encoding.ASCII.GetBytes("API_USERNAME:API_PASSWORD");
            var accept = "application/json";
            // An empty StatusModel is the POST body; the auth type travels only in the query,
            // under the lower-case name authtype.
            return Add<StatusModel, StatusModel>("POST panel-conf/2fa/types/send-verification-code?authtype=" + authType, new StatusModel(), accept, byteArray);
        }
        #endregion
        #region MandatoryFields
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public FormMandatoryFieldsModel GetAllMandatoryFields(string formName)
        {
            byte[] byteArray = Encoding.ASCII.GetBytes("API_USERNAME:API_PASSWORD");
            var accept = "application/json";
            // formName becomes the last path segment as given, with no encoding.
            return GetContent<FormMandatoryFieldsModel>("GET panel-conf/form-mandatory-fields/" + formName, accept, byteArray);
        }
        #endregion
        #region ModuleNotificationSettings
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public EventNotificationsModel GetModuleNotificationSettings()
        {
            byte[] byteArray = Encoding.ASCII.GetBytes("API_USERNAME:API_PASSWORD");
            var accept = "application/json";
            // Typed read of the module notifications. ListModuleNotificationSettings maps the same
            // route's raw JSON by hand, using Code as the event name.
            return GetContent<EventNotificationsModel>("GET panel-conf/module-notification", accept, byteArray);
        }

        /// <summary>The API takes the settings as its list's Items (Id, Code, Active, Enable); a row without an event code names none.</summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public ServiceResponse<StatusModel> SaveModuleNotificationSettings(EventNotificationsModel settings)
        {
            // Rows whose EventName is null are dropped and Active is always sent as true, so three
            // rows with one unnamed send two items. A null ModuleNotifications list throws
            // ArgumentNullException from Where before any request is made.
            var answer = CallOperation("POST panel-conf/module-notification", new { Items = settings.ModuleNotifications.Where(n => n.EventName != null).Select(n => new { Id = n.EventNotificationId, Code = n.EventName, Active = true, Enable = n.IsEnabled }) });
            // Clearing Data makes Respond leave Entity at its default, so the caller gets only
            // Status and Message.
            answer.Data = null; // the saved list, not a status
            return Respond<StatusModel>(answer);
        }


        #endregion

        #region DEFAULTS

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public UserProfileDefaultsTemplateModel GetGeneralProfileProperties()
        {
            byte[] byteArray = Encoding.ASCII.GetBytes("API_USERNAME:API_PASSWORD");
            var accept = "application/json";
            // Reads the general profile properties from the enterprise-conf routes as a
            // UserProfileDefaultsTemplateModel.
            return GetContent<UserProfileDefaultsTemplateModel>("GET enterprise-conf/general-profile-properties", accept, byteArray);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public UserProfileDefaultsTemplateListModel ListUserProfileTemplates(int templateId = 0)
        {
            byte[] byteArray = Encoding.ASCII.GetBytes("API_USERNAME:API_PASSWORD");
            var accept = "application/json";
            // templateId is appended as is, so the default asks for
            // "enterprise-conf/user-profile-settings/0".
            return GetContent<UserProfileDefaultsTemplateListModel>("GET enterprise-conf/user-profile-settings/" + templateId, accept, byteArray);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public UserProfileDefaultsTemplateModel UpdateUserProfileSettings(UserProfileDefaultsTemplateModel profileSettings)
        {
            byte[] byteArray = Encoding.ASCII.GetBytes("API_USERNAME:API_PASSWORD");
            var accept = "application/json";
            // TemplateId is both the last path segment and part of the POST body, and the updated
            // template comes back rather than a status.
            return GetContent<UserProfileDefaultsTemplateModel, UserProfileDefaultsTemplateModel>("POST enterprise-conf/user-profile-settings/" + profileSettings.TemplateId, profileSettings, accept, byteArray);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public UserProfileDefaultsTemplateModel TemplateToOrganizations(int templateId)
        {
            byte[] byteArray = Encoding.ASCII.GetBytes("API_USERNAME:API_PASSWORD");
            var accept = "application/json";
            // Reads the template's organization assignment by id; this is the GET form of the
            // route that AssignTemplateToOrganizations posts to.
            return GetContent<UserProfileDefaultsTemplateModel>("GET enterprise-conf/template-to-organizations/" + templateId, accept, byteArray);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public StatusModel AssignTemplateToOrganizations(UserProfileDefaultsTemplateModel templateDetails)
        {
            byte[] byteArray = Encoding.ASCII.GetBytes("API_USERNAME:API_PASSWORD");
            var accept = "application/json";
            // Posts through Add with TemplateId in the path. UpdateTemplateToOrganizations reaches
            // the same route through CallOperation and answers a StatusValueModel.
            return Add<UserProfileDefaultsTemplateModel, StatusModel>("POST enterprise-conf/template-to-organizations/" + templateDetails.TemplateId, templateDetails, accept, byteArray);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public StatusModel DeleteUserProfileTemplate(int templateId)
        {
            byte[] byteArray = Encoding.ASCII.GetBytes("API_USERNAME:API_PASSWORD");
            var accept = "application/json";
            // With templateId = 12 the path is "enterprise-conf/user-profile-settings/12".
            return Delete("DELETE enterprise-conf/user-profile-settings/" + templateId, accept, byteArray);
        }

        #endregion
    

        #region Settings sections, as the pages call them

        /// <summary>The panel-conf route of each settings section that the pages save and read.</summary>
        private static readonly Dictionary<string, string> SectionRoutes = new Dictionary<string, string>
        {
            { "PasswordComplexity", "PUT panel-conf/password-complexity" },
            { "General", "POST panel-conf/general-settings" },
            { "DiskUsageSettings", "POST panel-conf/disk-usage-settings" },
            { "BandwidthUsageSettings", "POST panel-conf/bandwidth-usage-settings" },
            { "ProductServices", "POST panel-conf/additional-services" },
            { "HostPanelConf", "POST panel-conf/device-notifications" }
        };

        /// <summary>
        /// Turns an APIOperationResult into a ServiceResponse. On failure, Status is Failed and the
        /// error messages are joined by single spaces, so errors "A" and "B" read "A B". On
        /// success, Data is converted to T, or left at T's default when Data is null.
        /// NullValueHandling.Ignore lets JSON nulls leave the target's properties at their initial
        /// values.
        /// </summary>
        private static ServiceResponse<T> Respond<T>(APIOperationResult result)
        {
            return new ServiceResponse<T>
            {
                Status = result.OperationFailed() ? ResultStatus.Failed : ResultStatus.Success,
                Message = result.OperationFailed() ? string.Join(" ", result.ErrorList.Select(e => e.Message)) : null,
                Entity = result.OperationFailed() || result.Data == null ? default(T) : result.Data.ToObject<T>(Newtonsoft.Json.JsonSerializer.Create(new Newtonsoft.Json.JsonSerializerSettings { NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore }))
            };
        }

        private static ServiceResponse<T> Unsupported<T>(string job)
        {
            // Answers Failed without making any request. Entity stays at T's default, and the
            // message is the job name followed by fixed text.
            return new ServiceResponse<T> { Status = ResultStatus.Failed, Message = job + ": the API has no route for it" };
        }

        /// <summary>The section's values saved on its route (a form's empty row names no setting).</summary>
        public ServiceResponse<StatusModel> SaveConfigSection(ConfigurationItemModel section)
        {
            // The lookup is case-sensitive, so "general" misses "General" and returns Unsupported.
            // A null Name throws ArgumentNullException from TryGetValue.
            if (!SectionRoutes.TryGetValue(section.Name, out var route)) return Unsupported<StatusModel>(section.Name);
            // Rows with a null or empty Name are dropped and Name becomes SystemName, so three
            // rows with one blank send two items.
            var input = new ConfigurationItemsInputModel { ConfigurationItems = section.ItemValues.Where(i => !string.IsNullOrEmpty(i.Name)).Select(i => new ConfigurationItemInputModel { SystemName = i.Name, Value = i.Value }).ToList() };
            return Respond<StatusModel>(CallOperation(route, input));
        }

        /// <summary>The section as one item whose values are its settings; a section the API keeps under another name is read from its route (auth-settings answers a list of sections, each with its Settings; none is no record).</summary>
        public ServiceResponse<ConfigurationItemModel> GetConfigSection(string sectionName)
        {
            // A known section reads from its save route with the verb swapped: "PUT
            // panel-conf/password-complexity" splits to "panel-conf/password-complexity" and
            // becomes a GET. Any other name falls back to auth-settings.
            var route = SectionRoutes.TryGetValue(sectionName, out var save) ? "GET " + save.Split(' ')[1] : "GET panel-conf/auth-settings";
            // Only the auth-settings fallback sends sectionName; both forms send metadata = false.
            var answer = CallOperation(route, route.EndsWith("auth-settings") ? new { sectionName, metadata = false } : (object)new { metadata = false });
            // auth-settings answers an array of sections, and their Settings are flattened into
            // one ConfigurationItems array. Sections with 2 and 3 settings yield 5 items, in the
            // shape ConfigurationItemsModel expects.
            if (answer.Data is JArray sections) answer.Data = new JObject { ["ConfigurationItems"] = new JArray(sections.SelectMany(s => s["Settings"])) };
            var result = Respond<ConfigurationItemsModel>(answer);
            // NoRecordFound is reported only for a successful auth-settings read with no items.
            // Each item's SystemName fills both Name and SystemName of the page's values.
            return new ServiceResponse<ConfigurationItemModel>
            {
                Status = result.IsSuccess && route.EndsWith("auth-settings") && result.Entity.ConfigurationItems.Count == 0 ? ResultStatus.NoRecordFound : result.Status, Message = result.Message,
                Entity = result.Entity == null ? null : new ConfigurationItemModel { Name = sectionName, ItemValues = result.Entity.ConfigurationItems.Select(i => new ConfigurationItemInputModel { Name = i.SystemName, SystemName = i.SystemName, Value = i.Value }).ToList() }
            };
        }

        /// <summary>The sign-in methods as SaveAuthSettings stores them: the API answers a list of sections, each setting a method and whether it is on.</summary>
        public ServiceResponse<AuthSettingsModel> GetAuthSettings()
        {
            // The types route answers sections as plain objects, so they are read as JObjects and
            // mapped below.
            var result = Respond<List<JObject>>(CallOperation("GET panel-conf/auth-setting-types"));
            // A method counts as on only when its Value is exactly the string "True", which is
            // what SaveAuthSettings writes. A failed read leaves the list null.
            var settings = result.Entity?.SelectMany(s => s["Settings"]).Select(i => new AuthSettingModel { Code = (string)i["SystemName"], Status = (string)i["Value"] == "True" }).ToList();
            // The AuthSettingsModel is created even on failure, so Entity itself is never null
            // here; only its AuthSettings list can be.
            return new ServiceResponse<AuthSettingsModel> { Status = result.Status, Message = result.Message, Entity = new AuthSettingsModel { AuthSettings = settings } };
        }

        public ServiceResponse<StatusModel> SaveAuthSettings(AuthSettingsModel settings)
        {
            // bool.ToString gives "True" or "False", the form GetAuthSettings reads back; rows
            // without a Code are dropped.
            var input = new ConfigurationItemsInputModel { ConfigurationItems = settings.AuthSettings.Where(i => !string.IsNullOrEmpty(i.Code)).Select(i => new ConfigurationItemInputModel { SystemName = i.Code, Value = i.Status.ToString() }).ToList() };
            // The first enabled method's Code goes with the route's {0}; when none is enabled,
            // that value is null.
            return Respond<StatusModel>(CallOperation("POST panel-conf/auth-settings?authType={0}", input, settings.AuthSettings.FirstOrDefault(i => i.Status)?.Code));
        }

        public ServiceResponse<StatusModel> CheckAdConnectivity(ConfigurationModel model)
        {
            // Posts the model unchanged to the same route CheckAuthConnectivity uses, answered
            // through Respond.
            return Respond<StatusModel>(CallOperation("POST panel-conf/verify-auth-settings", model));
        }

        public ServiceResponse<StatusModel> SaveHostPanelAccessConf(HostPanelAccessConfModel model)
        {
            // Same route as AddHostPanelAccessConf, answered as a status through Respond.
            return Respond<StatusModel>(CallOperation("POST panel-conf/host-panel-access-conf", model));
        }

        /// <summary>Takes every address of that access type off the list (ClearAll, read from the DELETE's JSON body).</summary>
        public ServiceResponse<StatusModel> DeleteAllHostPanelAccess(string accessType)
        {
            // ClearAll together with the access type asks for the whole list of that type in one
            // DELETE body.
            return DeleteHostPanelAccessEntries(new { ClearAll = true, AccessType = accessType });
        }

        /// <summary>Puts the address on the host panel's list of that access type (whitelist, blacklist).</summary>
        public ServiceResponse<StatusModel> PermitHostPanelAccess(string ipAddress, string accessType)
        {
            // The one address is wrapped in a one-element HostPanelAccesses array, matching the
            // list shape that the model overload posts.
            return Respond<StatusModel>(CallOperation("POST panel-conf/host-panel-access", new { AccessType = accessType, HostPanelAccesses = new[] { new { IpAddress = ipAddress } } }));
        }

        /// <summary>Takes the address off the list of that access type (the API deletes an entry by its id, read from the DELETE's JSON body).</summary>
        public ServiceResponse<StatusModel> DeleteHostPanelAccess(string ipAddress, string accessType)
        {
            // Fetches the list of that access type and takes the first entry whose IpAddress
            // matches exactly; a null list or no match leaves entry null.
            var entry = HostPanelAccess(accessType)?.HostPanelAccesses?.FirstOrDefault(a => a.IpAddress == ipAddress);
            // With no match, the body carries HostPanelAccessId 0.
            return DeleteHostPanelAccessEntries(new { HostPanelAccessId = entry?.HostPanelAccessId ?? 0 });
        }

        private ServiceResponse<StatusModel> DeleteHostPanelAccessEntries(object input)
        {
            // The DELETE is built by hand so it can carry a JSON body. HttpMethod.Delete is set on
            // the message, so the path has no verb prefix.
            var request = new System.Net.Http.HttpRequestMessage(System.Net.Http.HttpMethod.Delete, "panel-conf/host-panel-access") { Content = new System.Net.Http.StringContent(JsonConvert.SerializeObject(input), Encoding.UTF8, "application/json") };
            // Result blocks until the response arrives, and using disposes it afterwards. Only the
            // status code decides the outcome and the body is never read, so a success carries no
            // Entity.
            using (var response = HttpRequest.SendAsync(request).Result)
                return Respond<StatusModel>(response.IsSuccessStatusCode ? new APIOperationResult() : APIOperationResult.Failed(response.ReasonPhrase));
        }

        public ServiceResponse<TwoFactorAuthConfigurationModel> GetTwoFactorAuthConfigurationSetting()
        {
            // Typed read of the panel-wide 2FA settings through CallOperation.
            return Respond<TwoFactorAuthConfigurationModel>(CallOperation("GET panel-conf/2fa/settings"));
        }

        public ServiceResponse<StatusModel> SaveTwoFactorAuthConfigurationSetting(TwoFactorAuthConfigurationModel model)
        {
            return Respond<StatusModel>(CallOperation("POST panel-conf/2fa/settings", model));
        }

        /// <summary>The API's list of the events' settings (Id, Code, Desc, Enable) as the page's notifications (the code as the event's name).</summary>
        public ServiceResponse<EventNotificationsModel> ListModuleNotificationSettings()
        {
            var result = Respond<List<JObject>>(CallOperation("GET panel-conf/module-notification"));
            // Each object's Id, Code, Desc and Enable fill the page's id, event name, display name
            // and switch. This reverses SaveModuleNotificationSettings, which sends EventName back
            // as Code.
            return new ServiceResponse<EventNotificationsModel> { Status = result.Status, Message = result.Message, Entity = new EventNotificationsModel { ModuleNotifications = result.Entity?.Select(n => new EventNotificationModel { EventNotificationId = (int)n["Id"], EventName = (string)n["Code"], EventDisplayName = (string)n["Desc"], IsEnabled = (bool)n["Enable"] }).ToList() } };
        }

        public ServiceResponse<UserProfileDefaultsTemplateListModel> GetUserProfileTemplate(UserProfileDefaultsTemplateRequestModel request)
        {
            // TemplateId fills the route's {0} and no body is sent.
            return Respond<UserProfileDefaultsTemplateListModel>(CallOperation("GET enterprise-conf/user-profile-settings/{0}", null, request.TemplateId));
        }

        public ServiceResponse<StatusValueModel> UpdateTemplateToOrganizations(UserProfileDefaultsTemplateRequestModel request)
        {
            // The request is both the body and, through TemplateId, the path value.
            return Respond<StatusValueModel>(CallOperation("POST enterprise-conf/template-to-organizations/{0}", request, request.TemplateId));
        }

        public ServiceResponse<StatusModel> RemoveUserProfileTemplate(UserProfileDefaultsTemplateRequestModel request)
        {
            // Same route as DeleteUserProfileTemplate, with the id taken from the request model
            // and the outcome wrapped by Respond.
            return Respond<StatusModel>(CallOperation("DELETE enterprise-conf/user-profile-settings/{0}", null, request.TemplateId));
        }

        public ServiceResponse<UsersUsageReportModel> DieskUsageList(UsageSearchModel model)
        {
            // Only OwnerId and PageSize are sent; Day is not, unlike DiskUsageUsersList, which
            // sends only the day.
            return Respond<UsersUsageReportModel>(CallOperation("GET reports/disk-usage-users-report", new { model.OwnerId, model.PageSize }));
        }

        public ServiceResponse<UsersUsageReportModel> BandwidthUsageList(UsageSearchModel model)
        {
            // Bandwidth counterpart of DieskUsageList, with the same two parameters.
            return Respond<UsersUsageReportModel>(CallOperation("GET reports/bandwidth-usage-users-report", new { model.OwnerId, model.PageSize }));
        }

        /// <summary>
        /// DieskUsage and BandwidthUsage are plain aliases for the Duration methods below.
        /// </summary>
        public ServiceResponse<DiskUsageReportModel> DieskUsage(UsageSearchModel model) => DiskUsageDuration(model);

        public ServiceResponse<BandwidthUsageReportModel> BandwidthUsage(UsageSearchModel model) => BandwidthUsageDuration(model);

        public ServiceResponse<DiskUsageReportModel> DiskUsageDuration(UsageSearchModel model)
        {
            // The route segment is Flag, else FileTypeCode, else TOTAL. With Flag null and
            // FileTypeCode "TOTAL", it reads "disk-usage-report/TOTAL" and ModuleName is sent as
            // null.
            return Respond<DiskUsageReportModel>(CallOperation("GET reports/disk-usage-report/{0}", new { UserId = model.OwnerId, ModuleName = model.FileTypeCode == "TOTAL" ? null : model.FileTypeCode }, model.Flag ?? model.FileTypeCode ?? "TOTAL"));
        }

        public ServiceResponse<BandwidthUsageReportModel> BandwidthUsageDuration(UsageSearchModel model)
        {
            // Same segment choice as DiskUsageDuration, but FileTypeCode goes as ModuleName even
            // when it is TOTAL.
            return Respond<BandwidthUsageReportModel>(CallOperation("GET reports/bandwidth-usage-report/{0}", new { UserId = model.OwnerId, ModuleName = model.FileTypeCode }, model.Flag ?? model.FileTypeCode ?? "TOTAL"));
        }

        #endregion

        /// <summary>The panel's text of the id (the users pages' outcomes and customer fields), for the user.</summary>
        public string GetTranslatedText(int textId, int userId)
        {
            // The text comes from Connector.Translation by id rather than from an API route.
            return Connector.Translation.GetText(textId);
        }
    }
}
