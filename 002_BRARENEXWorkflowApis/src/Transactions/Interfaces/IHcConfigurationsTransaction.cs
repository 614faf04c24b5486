/*
 * Declares the panel's configuration operations. They cover display, usage, general and
 * additional-services settings, authentication and two-factor settings, and host panel access
 * allow lists. They also cover module notifications, user profile templates and the subscription
 * calls. Settings are read as ConfigurationItemsDto and saved from a ConfigurationItemsInputDto,
 * often with a section name. Many operations appear twice, once returning DTOs or StatusDto and
 * once in the form the named controllers call, often with nullable ids and void returns, and
 * overload resolution picks between them by argument types.
 */
using BRARENEX.Workflow.Apis.Models.Shared;
using BRARENEX.Workflow.Apis.Models.UserProfile;
using BRARENEX.Workflow.Apis.Models.ClusterConfigurations;
using BRARENEX.Workflow.Apis.Models.Authentication;
using BRARENEX.Workflow.Apis.Models.ModuleNotification;

namespace BRARENEX.Workflow.Apis.Transactions.Interfaces
{
    public partial interface IHcConfigurationsTransaction
    {
        ConfigurationItemsDto GetDisplaySettings(int userId, string section, bool ownerFree = false);
        ConfigurationItemsDto UpdateDisplaySettings(ConfigurationItemsInputDto settings, string section);

        ConfigurationItemsDto GetUsageSettings(int userId, string section);
        ConfigurationItemsDto SaveUsageSettings(ConfigurationItemsInputDto settings, string section);

        ConfigurationItemsDto GetGeneralSettings(int userId, string section);
        ConfigurationItemsDto SaveGeneralSettings(ConfigurationItemsInputDto settings, string section);

        //auth-settings
        ConfigurationItemsDto SaveAuthSettings(ConfigurationItemsInputDto settings, string authType);

        //vm-web-console
        ConfigurationItemsDto GetVMWebConsoleSettings();
        ConfigurationItemsDto SaveVMWebConsoleSettings(ConfigurationItemsInputDto settings);

        //host panel access restriction configurations
        HostPanelAccessListDto GetHostPanelAccess(string accessType);
        StatusDto PermitHostPanelAccess(HostPanelAccessListDto input);
        StatusDto PermitHostPanelAccessRevert(HostPanelAccessListDto input);
        StatusDto DeleteHostPanelAccessPermission(HostPanelAccessDeleteDto input);
        AuthSettingsDto GetAuthSettingTypes(AuthSettingDto authSettingsDto);

        HostPanelAccessConfDto GetHostPanelAccessConf();
        HostPanelAccessConfDto SaveHostPanelAccessConf(HostPanelAccessConfDto confDto);
        //2FA User Setting

        StatusDto Save2FAUserSettings(TwoFASettingDto setting);
        TwoFASettingDto Get2FAUserSettings(int userId);
        TwoFASettingDto GenerateAuthAppConf(string userName);

        //2FA Auth Setting

        AuthSettingsDto Get2FactorAuthASettingTypes(bool isActive = false);
        /// <summary>
        /// Overloaded by SendVerificationCode(int authType, int? userId) below: a string auth type
        /// binds here, an int binds there.
        /// </summary>
        StatusDto SendVerificationCode(string authType, int userId);
        ConfigurationItemsDto Save2FactorAuthASetting(TwoFactorAuthConfigurationDto settings, int userId);


        // As ConfigurationsController calls them
        ConfigurationItemsDto GetGeneralSettings(bool metdata = true);
        /// <summary>
        /// Overloads SaveGeneralSettings(settings, section) above but returns nothing, so the
        /// caller gets no ConfigurationItemsDto back.
        /// </summary>
        void SaveGeneralSettings(ConfigurationItemsInputDto settings);
        ConfigurationItemsDto GetAdditionalServicesSettings(bool metdata = true);
        void SaveAdditionalServicesSettings(ConfigurationItemsInputDto settings);
        void HostPanelAccessWhitelist(HostPanelAccessListDto input);
        void DeleteHostPanelAccess(HostPanelAccessDeleteDto input);
        /// <summary>
        /// Parameterless overload of GetAuthSettingTypes(AuthSettingDto) above; returns a List of
        /// AuthSettingDto instead of an AuthSettingsDto.
        /// </summary>
        System.Collections.Generic.List<AuthSettingDto> GetAuthSettingTypes();
        AuthSettingDto GetActiveAuthSettingType();
        System.Collections.Generic.List<AuthSettingDto> GetAuthSettings(string sectionName, bool metdata = true);
        StatusDto HcConfigVerifyAction(Models.User.VerifyAuthSettingsDto settings);
        ConfigurationItemsDto GetDeviceNotificationSetting();
        void SaveDeviceNotificationSetting(ConfigurationItemsInputDto settings);
        TwoFactorAuthConfigurationDto GetTwoFactorAuthSettings();
        System.Collections.Generic.IList<TwoFactorAuthTypesDto> GetTwoFactorAuthTypes(bool isActive);
        void SaveTwoFactorAuthSettings(TwoFactorAuthConfigurationDto settings);
        /// <summary>
        /// The user id is nullable here, unlike Get2FAUserSettings(int) above, which returns the
        /// same TwoFASettingDto type.
        /// </summary>
        TwoFASettingDto GetUser2FASettings(int? userId);
        void SaveUser2FASettings(TwoFASettingDto setting, int? userId);
        string GetSelectedUser2FAType(string authToken);
        bool VerifyOTP(string otp, int? userId);
        StatusDto SendVerificationCode(int authType, int? userId);
        /// <summary>
        /// Takes and returns types from the able.logics namespace rather than this project's DTOs.
        /// </summary>
        able.logics.EventNotificationsSettingsData[] HcConfigurationModuleNotificationTransaction(able.logics.HcConfigurationModuleNotificationsRequest request);
        UserProfileSettingsTemplateListDto GetUserProfileSettings(int templateId);
        void UpdateUserProfileTemplate(UserProfileSettingsTemplateDto input, int? organizationId);
        /// <summary>
        /// Takes a nullable organization id; TemplateToOrganizations below takes the API user id
        /// instead and returns the same type.
        /// </summary>
        UserProfileSettingsTemplateDto GetTemplateToOrganizations(int templateId, int? organizationId);
        /// <summary>
        /// Has a one-argument overload below that returns the template; this one returns nothing
        /// and takes a nullable organization id.
        /// </summary>
        void AssignTemplateToOrganizations(UserProfileSettingsTemplateDto input, int? organizationId);
        /// <summary>
        /// A call with two int arguments binds to the DeleteUserProfileTemplate(int, int apiUserId)
        /// overload below, which returns a StatusDto, because int is an exact match; this void form
        /// is chosen only when the second argument is an int? or null.
        /// </summary>
        void DeleteUserProfileTemplate(int templateId, int? organizationId);

        #region ModuleNotifications
        EventNotificationListDto GetModuleNotificationSettings();
        StatusDto SaveModuleNotificationSettings(EventNotificationListDto moduleNotifications);
        #endregion
        #region one user through different singup process
        UserProfileSettingsTemplateListDto ListUserProfileTemplates(UserProfileSettingsTemplateDto input);
        UserProfileSettingsTemplateDto GetGeneralProfileProperties();
        StatusDto UpdateUserProfileSettings(UserProfileSettingsTemplateDto input);
        UserProfileSettingsTemplateDto TemplateToOrganizations(int templateId, int apiUserId);
        StatusDto DeleteUserProfileTemplate(int templateId, int apiUserId);
        UserProfileSettingsTemplateDto AssignTemplateToOrganizations(UserProfileSettingsTemplateDto input);

        #endregion

        // As DisplaySettingsController calls them: the panel's rows, a setting by its key (any
        // section when the section is empty), their values changed by key, the data path checked
        System.Collections.Generic.IEnumerable<GlobalSettings.HcConfigurations.HCConfigDTO> GetAll();
        GlobalSettings.HcConfigurations.HCConfigDTO GetHcConfigurationByKey(string section, string key);
        /// <summary>
        /// Takes the changed rows as one sequence together with a nullable organization id.
        /// </summary>
        void UpdateConfigurations(System.Collections.Generic.IEnumerable<GlobalSettings.HcConfigurations.HCConfigDTO> configurations, int? organizationId);
        string PerfromPreDepedencTestsForConfiguration(string dataPath);
        // As ServicesController calls them: the customer's subscription with the panel's maker
        bool SetSubscriptionInformation(string customerGuid);
        /// <summary>
        /// Awaitable and takes no customer id, unlike SetSubscriptionInformation.
        /// </summary>
        System.Threading.Tasks.Task<bool> GetSubscriptionInformation();
    }
}
