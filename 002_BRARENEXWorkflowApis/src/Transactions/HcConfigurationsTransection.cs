using BRARENEX.Workflow.Apis.Transactions.Interfaces;
using BRARENEX.Workflow.Apis.Models.Shared;
using BRARENEX.Workflow.Apis.Models.ClusterConfigurations;
using BRARENEX.Workflow.Apis.Models.Authentication;
using BRARENEX.Workflow.Apis.Models.ModuleNotification;


namespace BRARENEX.Workflow.Apis.Transactions
{
    public class HcConfigurationsTransection : TransactionBase, IHcConfigurationsTransaction
    {
        public BRARENEX.Workflow.Apis.Models.Shared.ConfigurationItemsDto GetDisplaySettings(int userId, string section, bool ownerFree = false)
        {
            return null;
        }

        public BRARENEX.Workflow.Apis.Models.Shared.ConfigurationItemsDto UpdateDisplaySettings(BRARENEX.Workflow.Apis.Models.Shared.ConfigurationItemsInputDto settings, string section)
        {
            return null;
        }

        public BRARENEX.Workflow.Apis.Models.Shared.ConfigurationItemsDto GetUsageSettings(int userId, string section)
        {
            return null;
        }

        public BRARENEX.Workflow.Apis.Models.Shared.ConfigurationItemsDto SaveUsageSettings(BRARENEX.Workflow.Apis.Models.Shared.ConfigurationItemsInputDto settings, string section)
        {
            return null;
        }

        public BRARENEX.Workflow.Apis.Models.Shared.ConfigurationItemsDto GetGeneralSettings(int userId, string section)
        {
            return null;
        }

        public BRARENEX.Workflow.Apis.Models.Shared.ConfigurationItemsDto SaveGeneralSettings(BRARENEX.Workflow.Apis.Models.Shared.ConfigurationItemsInputDto settings, string section)
        {
            return null;
        }

        public ConfigurationItemsDto GetVMWebConsoleSettings()
        {
            return null;
        }

        public ConfigurationItemsDto SaveVMWebConsoleSettings(ConfigurationItemsInputDto settings)
        {
            return null;
        }

        public HostPanelAccessListDto GetHostPanelAccess(string accessType = "")
        {
            return null;
        }

        public StatusDto PermitHostPanelAccess(HostPanelAccessListDto input)
        {
            return null;
        }

        public StatusDto PermitHostPanelAccessRevert(HostPanelAccessListDto input)
        {
            return null;
        }

        public StatusDto DeleteHostPanelAccessPermission(HostPanelAccessDeleteDto input)
        {
            return null;
        }

        public ConfigurationItemsDto SaveAuthSettings(ConfigurationItemsInputDto settings, string authType)
        {
            return null;
        }

        public HostPanelAccessConfDto GetHostPanelAccessConf()
        {
            return null;
        }

        public HostPanelAccessConfDto SaveHostPanelAccessConf(HostPanelAccessConfDto confDto)
        {
            return null;
        }

        public AuthSettingsDto GetAuthSettingTypes(AuthSettingDto authSettingsDto)
        {
            return null;
        }

        public AuthSettingsDto Get2FactorAuthASettingTypes(bool isActive = false)
        {
            return null;
        }

        public StatusDto SendVerificationCode(string authType, int userId)
        {
            return null;
        }

        public ConfigurationItemsDto Save2FactorAuthASetting(TwoFactorAuthConfigurationDto settings, int userId)
        {
            return null;
        }

        public TwoFASettingDto Get2FAUserSettings(int userId)
        {
            return null;
        }

        public StatusDto Save2FAUserSettings(TwoFASettingDto setting)
        {
            return null;
        }

        public TwoFASettingDto GenerateAuthAppConf(string userName)
        {
            return null;
        }

        public EventNotificationListDto GetModuleNotificationSettings()
        {
            return null;
        }

        public StatusDto SaveModuleNotificationSettings(EventNotificationListDto moduleNotifications)
        {
            return null;
        }

        public UserProfileSettingsTemplateDto GetGeneralProfileProperties()
        {
            return null;
        }

        public UserProfileSettingsTemplateListDto ListUserProfileTemplates(UserProfileSettingsTemplateDto input)
        {
            return null;
        }

        public StatusDto UpdateUserProfileSettings(UserProfileSettingsTemplateDto input)
        {
            return null;
        }

        public UserProfileSettingsTemplateDto TemplateToOrganizations(int templateId, int apiUserId)
        {
            return null;
        }

        public UserProfileSettingsTemplateDto AssignTemplateToOrganizations(UserProfileSettingsTemplateDto input)
        {
            return null;
        }

        public StatusDto DeleteUserProfileTemplate(int templateId, int apiUserId)
        {
            return null;
        }
    }
}
