/*
 * Serves the panel's configuration API from key/value rows in HcConfigurations, where each row
 * holds a section, a setting name, a value and an owner. Most methods go through GetSection and
 * SaveSection, which turn input DTOs into row items for TransactionBase's GetSectionSettings and
 * SaveSectionSettings and then read the section again, so callers get back what is stored rather
 * than what they sent. Host-panel access entries, module notifications, templates and the
 * DisplaySettingsController methods read the repository directly when they need row ids, section
 * names or the panel's own rows (OwnerId 0). A user's own second factor is a TwoFASetting row, and
 * only SaveTwoFaSetting changes it. Writes that touch several rows run inside one UnitOfWorkScope,
 * which is completed only after every step has run.
 */
using BRARENEX.Workflow.Apis.Transactions.Interfaces;
using BRARENEX.Workflow.Apis.Models.Shared;
using BRARENEX.Workflow.Apis.Models.ClusterConfigurations;
using BRARENEX.Workflow.Apis.Models.Authentication;
using BRARENEX.Workflow.Apis.Models.ModuleNotification;
using BRARENEX.Workflow.Apis.Models.UserProfile;
using BRARENEX.Workflow.Apis.GlobalSettings.HcConfigurations;
using BRARENEX.Workflow.Apis.Helper.Enums;
using BRARENEX.Common.Enums;
using BRARENEX.Common.Constants;
using BRARENEX.DAL.Core;
using BRARENEX.DAL.Entities;
using System;
using System.Collections.Generic;
using System.Linq;


namespace BRARENEX.Workflow.Apis.Transactions
{
    /// <summary>
    /// The panel's configuration sections, stored as HcConfigurations rows (see
    /// TransactionBase.GetSectionSettings): display, usage, general, additional services,
    /// device notifications, auth and two-factor settings, host-panel access and module
    /// notifications. The users' own second factors are their TwoFASetting rows, which sign-in reads.
    /// </summary>
    public class HcConfigurationsTransection : TransactionBase, IHcConfigurationsTransaction
    {
        /// <summary>
        /// Each row of this section is one access entry: SettingName is the IP address and Value is
        /// the access type, as GetHostPanelAccess maps them.
        /// </summary>
        private const string HostPanelAccessSection = "Host Panel Access";
        /// <summary>
        /// Holds only the IsEnabled and DefaultAccess settings that GetHostPanelAccessConf and
        /// SaveHostPanelAccessConf read and write.
        /// </summary>
        private const string HostPanelAccessConfSection = "Host Panel Access Conf";
        /// <summary>
        /// Each row is one notification: SettingName is its code and Value is "enable,active",
        /// written and parsed by HcConfigurationModuleNotificationTransaction.
        /// </summary>
        private const string ModuleNotificationsSection = "Module Notifications";
        /// <summary>
        /// A prefix, not a stored section name: each sign-in method gets its own section, made of
        /// this prefix, a space and the method's name.
        /// </summary>
        private const string AuthSettingsSection = "Auth Settings";
        /// <summary>
        /// A prefix: each template is the section made of this prefix, a space and its numeric id,
        /// holding Name, IsAppliedToAllOrganizations, OrganizationIds and "Property:" rows.
        /// </summary>
        private const string UserProfileTemplatesSection = "User Profile Templates";

        public HcConfigurationsTransection(IErrorLogTransaction logger, string transectionName) : base(logger, transectionName)
        {
        }

        /// <summary>The section's settings; the user's own over the panel's.</summary>
        public static ConfigurationItemsDto GetSection(string section, int userId = 0)
        {
            // Success is always true; a section with no rows gives an empty ConfigurationItems
            // list, not a failure.
            return new ConfigurationItemsDto
            {
                Section = section,
                Success = true,
                ConfigurationItems = GetSectionSettings(section, userId).Select(x => new ConfigurationItemInputDto { SystemName = x.SettingName, Value = x.Value }).ToList()
            };
        }

        /// <summary>Stores the settings in the section (the panel's, or UserId's own).</summary>
        public static ConfigurationItemsDto SaveSection(string section, ConfigurationItemsInputDto settings)
        {
            // A null settings object or a null item list stores nothing, and the owner falls back
            // to 0, the panel itself.
            SaveSectionSettings(section, (settings?.ConfigurationItems ?? new List<ConfigurationItemInputDto>())
                .Select(x => new ConfigurationItemDto { SettingName = x.SystemName, Value = x.Value }), settings?.UserId ?? 0);
            // Reading back after the save returns every stored item of the section, including ones
            // the input did not name.
            return GetSection(section, settings?.UserId ?? 0);
        }

        private static int CurrentUserId(int? userId)
        {
            // Only a null userId falls back to the token's ApiUserId claim; an explicit 0 is kept.
            // A missing claim gives 0, and a claim of "42" gives 42.
            return userId ?? Convert.ToInt32(BRARENEX.Common.Constants.TokenUtil.GetClaim("ApiUserId") ?? 0);
        }

        public BRARENEX.Workflow.Apis.Models.Shared.ConfigurationItemsDto GetDisplaySettings(int userId, string section, bool ownerFree = false)
        {
            // With ownerFree set, the panel-wide settings are read and userId is ignored.
            return GetSection(section, ownerFree ? 0 : userId);
        }

        public BRARENEX.Workflow.Apis.Models.Shared.ConfigurationItemsDto UpdateDisplaySettings(BRARENEX.Workflow.Apis.Models.Shared.ConfigurationItemsInputDto settings, string section)
        {
            return SaveSection(section, settings);
        }

        public BRARENEX.Workflow.Apis.Models.Shared.ConfigurationItemsDto GetUsageSettings(int userId, string section)
        {
            return GetSection(section, userId);
        }

        public BRARENEX.Workflow.Apis.Models.Shared.ConfigurationItemsDto SaveUsageSettings(BRARENEX.Workflow.Apis.Models.Shared.ConfigurationItemsInputDto settings, string section)
        {
            return SaveSection(section, settings);
        }

        public BRARENEX.Workflow.Apis.Models.Shared.ConfigurationItemsDto GetGeneralSettings(int userId, string section)
        {
            return GetSection(section, userId);
        }

        public BRARENEX.Workflow.Apis.Models.Shared.ConfigurationItemsDto SaveGeneralSettings(BRARENEX.Workflow.Apis.Models.Shared.ConfigurationItemsInputDto settings, string section)
        {
            return SaveSection(section, settings);
        }

        public ConfigurationItemsDto GetVMWebConsoleSettings()
        {
            // No user id is passed, so this always reads the panel's own rows.
            return GetSection(ConfigurationSectionsEnum.VmWebSetting);
        }

        public ConfigurationItemsDto SaveVMWebConsoleSettings(ConfigurationItemsInputDto settings)
        {
            return SaveSection(ConfigurationSectionsEnum.VmWebSetting, settings);
        }

        /// <summary>The addresses of that access type (every one when it is empty).</summary>
        public HostPanelAccessListDto GetHostPanelAccess(string accessType = "")
        {
            // The section filter runs in the query; the access-type filter runs in memory after
            // ToList. With accessType "X", a row with Value "X" is kept and one with Value "Y" is
            // dropped, while an empty accessType keeps both.
            var entries = new UnitOfWork().Repository<HcConfigurations>().Where(x => x.Section == HostPanelAccessSection).ToList()
                .Where(x => string.IsNullOrEmpty(accessType) || x.Value == accessType)
                .Select(x => new HostPanelAccessDto { HostPanelAccessId = x.Id, IpAddress = x.SettingName, AccessType = x.Value }).ToList();
            // Echoes the requested type back, so a list of every entry carries an empty
            // AccessType.
            return new HostPanelAccessListDto { AccessType = accessType, HostPanelAccesses = entries, Success = true };
        }

        public StatusDto PermitHostPanelAccess(HostPanelAccessListDto input)
        {
            // An entry's own AccessType wins; only entries without one take the list's type.
            SaveSectionSettings(HostPanelAccessSection, input.HostPanelAccesses.Select(x => new ConfigurationItemDto { SettingName = x.IpAddress, Value = x.AccessType ?? input.AccessType }));
            return new StatusDto { Success = true };
        }

        /// <summary>Takes the listed addresses off the access list.</summary>
        public StatusDto PermitHostPanelAccessRevert(HostPanelAccessListDto input)
        {
            // Each entry is deleted by id through the single-entry path, each in its own scope.
            // The status is true even when some ids were not host-access rows.
            foreach (var entry in input.HostPanelAccesses)
            {
                DeleteHostPanelAccessPermission(new HostPanelAccessDeleteDto { HostPanelAccessId = entry.HostPanelAccessId });
            }
            return new StatusDto { Success = true };
        }

        public StatusDto DeleteHostPanelAccessPermission(HostPanelAccessDeleteDto input)
        {
            // ClearAll ignores HostPanelAccessId and removes every entry of AccessType, or every
            // entry when it is empty. The entries built by GetHostPanelAccess have ClearAll unset,
            // so the call back into this method through the revert goes only one level deep.
            if (input.ClearAll)
            {
                return PermitHostPanelAccessRevert(GetHostPanelAccess(input.AccessType));
            }
            using (var scope = new UnitOfWorkScope())
            {
                var repository = new UnitOfWork().Repository<HcConfigurations>();
                // The section check stops an id that belongs to another configuration section from
                // being deleted through this method.
                var found = repository.Any(x => x.Id == input.HostPanelAccessId && x.Section == HostPanelAccessSection);
                if (found)
                {
                    repository.Delete(input.HostPanelAccessId, 0);
                }
                // The scope is completed even when nothing was found; the caller learns the
                // outcome only from Success.
                scope.Complete();
                return new StatusDto { Success = found };
            }
        }

        /// <summary>Stores the settings of one sign-in method (section "Auth Settings {authType}").</summary>
        public ConfigurationItemsDto SaveAuthSettings(ConfigurationItemsInputDto settings, string authType)
        {
            // For an authType of "X", the section is "Auth Settings X", the same name
            // GetAuthSettingTypes later strips back to "X".
            return SaveSection(AuthSettingsSection + " " + authType, settings);
        }

        public HostPanelAccessConfDto GetHostPanelAccessConf()
        {
            // ToDictionary throws if the section holds two rows with the same setting name.
            var settings = GetSectionSettings(HostPanelAccessConfSection).ToDictionary(x => x.SettingName, x => x.Value);
            return new HostPanelAccessConfDto
            {
                IsEnabled = settings.ContainsKey("IsEnabled") && ToBoolean(settings["IsEnabled"]),
                DefaultAccess = settings.ContainsKey("DefaultAccess") ? settings["DefaultAccess"] : null,
                Success = true
            };
        }

        public HostPanelAccessConfDto SaveHostPanelAccessConf(HostPanelAccessConfDto confDto)
        {
            // Booleans are stored through ToString, as "True" or "False".
            SaveSectionSettings(HostPanelAccessConfSection, new[]
            {
                new ConfigurationItemDto { SettingName = "IsEnabled", Value = confDto.IsEnabled.ToString() },
                new ConfigurationItemDto { SettingName = "DefaultAccess", Value = confDto.DefaultAccess }
            });
            // Reading back returns the values as stored rather than echoing confDto.
            return GetHostPanelAccessConf();
        }

        public AuthSettingsDto GetAuthSettingTypes(AuthSettingDto authSettingsDto)
        {
            return new AuthSettingsDto { AuthSettings = GetAuthSettingTypes(), Success = true };
        }

        public AuthSettingsDto Get2FactorAuthASettingTypes(bool isActive = false)
        {
            return new AuthSettingsDto
            {
                Success = true,
                AuthSettings = GetTwoFactorAuthTypes(isActive).Select(x => new AuthSettingDto
                {
                    LabelContent = x.SystemName,
                    Settings = (x.ConfigItems ?? new List<ConfigurationItemInputDto>()).Select(i => new AuthSettingItemDto { SystemName = i.SystemName, Value = i.Value }).ToList()
                }).ToList()
            };
        }

        public StatusDto SendVerificationCode(string authType, int userId)
        {
            // Only the exact name of the SMS member maps to SMS; any other string, including one
            // that differs only in case, is sent by e-mail.
            return SendVerificationCode(authType == UserAuthentication.SMS.ToString() ? (int)UserAuthentication.SMS : (int)UserAuthentication.Email, userId);
        }

        /// <summary>Sends a code to the user by SMS (1) or e-mail (2); the user's next check of it (VerifyOTP) enables that factor.</summary>
        public StatusDto SendVerificationCode(int authType, int? userId)
        {
            var id = CurrentUserId(userId);
            // Any number other than SMS's value, not just 2, picks the e-mail channel.
            var channel = authType == (int)UserAuthentication.SMS ? "SMS" : "Email";
            // Random.Next excludes its upper bound, so the code is always six digits, from 100000
            // to 999999.
            var otp = new Random().Next(100000, 1000000).ToString();
            var response = new Services.UnitOfWorkScopeService().SendTwoFaOtp(otp, channel, id);
            // Success needs both a response and IsSuccessful; Message is filled only when the
            // response's Model is a StatusDto.
            return new StatusDto { Success = response != null && response.IsSuccessful, Message = response?.Model is StatusDto status ? status.Message : null };
        }

        public ConfigurationItemsDto Save2FactorAuthASetting(TwoFactorAuthConfigurationDto settings, int userId)
        {
            // Returns the panel's two-factor section read back, not the user's own TwoFASetting.
            SaveTwoFactorAuthSettings(settings);
            return GetSection(ConfigurationSectionsEnum.TwoFactorAuthSettings);
        }

        public TwoFASettingDto Get2FAUserSettings(int userId)
        {
            // Passing userId through means a value of 0 stays 0 and does not fall back to the
            // token's user.
            return GetUser2FASettings(userId);
        }

        public StatusDto Save2FAUserSettings(TwoFASettingDto setting)
        {
            // Success is always true once the save returns without throwing.
            SaveUser2FASettings(setting, setting.UserId);
            return new StatusDto { Success = true };
        }

        /// <summary>A new authenticator-app key for the user (stored on its TwoFASetting) and its setup code.</summary>
        public TwoFASettingDto GenerateAuthAppConf(string userName)
        {
            var userId = CurrentUserId(null);
            // The "N" format gives 32 hex digits with no hyphens. Storing the new key replaces any
            // earlier one, so codes from a previously set-up app no longer pass VerifyOTP.
            var key = Guid.NewGuid().ToString("N");
            // Creates the user's TwoFASetting row when there is none yet.
            var setting = SaveTwoFaSetting(userId, s => s.AuthKey = key);
            // Without a userName, the account label is the stored user's name. The false tells the
            // library that the key is plain text, not Base32-encoded, and 3 sets the QR image's
            // pixels per module.
            var setup = new Google.Authenticator.TwoFactorAuthenticator().GenerateSetupCode("BRARENEX", userName ?? new UnitOfWork().Repository<User>().Get(userId)?.UserName, key, false, 3);
            // The returned DTO carries the setup image URL and the manual entry key, not the
            // stored AuthKey itself.
            var dto = ToDto(setting);
            dto.BarCodeUrl = setup.QrCodeSetupImageUrl;
            dto.ManualEntryKey = setup.ManualEntryKey;
            return dto;
        }

        public EventNotificationListDto GetModuleNotificationSettings()
        {
            var list = new EventNotificationListDto { Success = true };
            // A Get request only reads, so the list mirrors the section's rows, one item per
            // stored code.
            list.Items.AddRange(HcConfigurationModuleNotificationTransaction(new able.logics.HcConfigurationModuleNotificationsRequest { Action = (int)EventNotificationsSettingsRequestTypeEnum.Get })
                .Select(x => new EventNotificationListDto { Id = x.Id, Code = x.Code, Active = x.Active, Enable = x.Enable }));
            return list;
        }

        public StatusDto SaveModuleNotificationSettings(EventNotificationListDto moduleNotifications)
        {
            var saved = HcConfigurationModuleNotificationTransaction(new able.logics.HcConfigurationModuleNotificationsRequest
            {
                Action = (int)EventNotificationsSettingsRequestTypeEnum.Set,
                Data = moduleNotifications.Select(x => new able.logics.EventNotificationsSettingsData { Id = x.Id, Code = x.Code, Active = x.Active, Enable = x.Enable }).ToList()
            });
            // Set answers every row of the section after saving, so Success is true whenever any
            // notification is stored, even if the input was empty.
            return new StatusDto { Success = saved.Length > 0 };
        }

        /// <summary>The general profile properties a template sets (section "General Settings").</summary>
        public UserProfileSettingsTemplateDto GetGeneralProfileProperties()
        {
            // Each panel "General Settings" row becomes one property, with its stored value as the
            // default.
            return new UserProfileSettingsTemplateDto
            {
                Success = true,
                ProfileDefaultsPrpertiesList = GetSectionSettings(ConfigurationSectionsEnum.GeneralSettings)
                    .Select(x => new UserProfileSettingsDto { PropertyName = x.SettingName, DefaultValue = x.Value }).ToList()
            };
        }

        public UserProfileSettingsTemplateListDto ListUserProfileTemplates(UserProfileSettingsTemplateDto input)
        {
            // A null input or a TemplateId of 0 lists every template.
            return GetUserProfileSettings(input?.TemplateId ?? 0);
        }

        public StatusDto UpdateUserProfileSettings(UserProfileSettingsTemplateDto input)
        {
            // A TemplateId of 0 or less creates a new template; any other id overwrites that
            // template's name and properties.
            UpdateUserProfileTemplate(input, null);
            return new StatusDto { Success = true };
        }

        public UserProfileSettingsTemplateDto TemplateToOrganizations(int templateId, int apiUserId)
        {
            return GetTemplateToOrganizations(templateId, null);
        }

        public UserProfileSettingsTemplateDto AssignTemplateToOrganizations(UserProfileSettingsTemplateDto input)
        {
            AssignTemplateToOrganizations(input, null);
            // Reads the template back so the caller sees the organization ids as stored.
            return GetTemplateToOrganizations(input.TemplateId, null);
        }

        public StatusDto DeleteUserProfileTemplate(int templateId, int apiUserId)
        {
            // The cast to int? selects the overload below; passing apiUserId as an int would call
            // this same method again.
            DeleteUserProfileTemplate(templateId, (int?)null);
            return new StatusDto { Success = true };
        }

        #region As ConfigurationsController calls them

        public ConfigurationItemsDto GetGeneralSettings(bool metdata = true) => GetSection(ConfigurationSectionsEnum.GeneralSettings);

        public void SaveGeneralSettings(ConfigurationItemsInputDto settings) => SaveSection(ConfigurationSectionsEnum.GeneralSettings, settings);

        public ConfigurationItemsDto GetAdditionalServicesSettings(bool metdata = true) => GetSection(ConfigurationSectionsEnum.AddionalServices);

        public void SaveAdditionalServicesSettings(ConfigurationItemsInputDto settings) => SaveSection(ConfigurationSectionsEnum.AddionalServices, settings);

        public void HostPanelAccessWhitelist(HostPanelAccessListDto input) => PermitHostPanelAccess(input);

        public void DeleteHostPanelAccess(HostPanelAccessDeleteDto input) => DeleteHostPanelAccessPermission(input);

        /// <summary>The sign-in methods that have settings stored (sections "Auth Settings {name}").</summary>
        public List<AuthSettingDto> GetAuthSettingTypes()
        {
            // Matching the prefix plus its space picks only per-method sections; Distinct leaves
            // one name per method, however many rows it has.
            var sections = new UnitOfWork().Repository<HcConfigurations>().Where(x => x.Section.StartsWith(AuthSettingsSection + " ")).Select(x => x.Section).Distinct().ToList();
            // Substring removes the prefix and its space, so "Auth Settings X" becomes "X"; each
            // method yields one AuthSettingDto.
            return sections.SelectMany(x => GetAuthSettings(x.Substring(AuthSettingsSection.Length + 1))).ToList();
        }

        /// <summary>The sign-in method whose IsActive setting is true; null when none is.</summary>
        public AuthSettingDto GetActiveAuthSettingType()
        {
            // Only the first method found with IsActive true is returned, even if several are
            // active; a null IsActive value counts as false.
            return GetAuthSettingTypes().FirstOrDefault(x => x.Settings.Any(i => i.SystemName == "IsActive" && ToBoolean(i.Value ?? "false")));
        }

        public List<AuthSettingDto> GetAuthSettings(string sectionName, bool metdata = true)
        {
            return new List<AuthSettingDto>
            {
                new AuthSettingDto
                {
                    // A setting whose name contains "Password" in any case, such as
                    // "BindPassword", is marked as a Password control; every other setting is a
                    // TextBox.
                    LabelContent = sectionName,
                    Settings = GetSectionSettings(AuthSettingsSection + " " + sectionName)
                        .Select(x => new AuthSettingItemDto { SystemName = x.SettingName, Value = x.Value, Control = x.SettingName.IndexOf("Password", StringComparison.OrdinalIgnoreCase) >= 0 ? ControlTypes.Password.ToString() : ControlTypes.TextBox.ToString() }).ToList()
                }
            };
        }

        /// <summary>The sign-in method's service is outside and is not reached from here: the check refuses.</summary>
        public StatusDto HcConfigVerifyAction(Models.User.VerifyAuthSettingsDto settings)
        {
            // Always answers Success false with this message, whatever settings are passed.
            return new StatusDto { Success = false, Message = "The sign-in service cannot be reached from the panel" };
        }

        public ConfigurationItemsDto GetDeviceNotificationSetting() => GetSection(ConfigurationSectionsEnum.DeviceNotification);

        public void SaveDeviceNotificationSetting(ConfigurationItemsInputDto settings) => SaveSection(ConfigurationSectionsEnum.DeviceNotification, settings);

        /// <summary>The panel's two-factor settings (section "Two Factor Auth Settings"): on, enforced, expiry, types.</summary>
        public TwoFactorAuthConfigurationDto GetTwoFactorAuthSettings()
        {
            // ToDictionary throws if the section holds a setting name twice.
            var settings = GetSectionSettings(ConfigurationSectionsEnum.TwoFactorAuthSettings).ToDictionary(x => x.SettingName, x => x.Value);
            // Gives null for a setting that is not stored, so each read below falls back to its
            // default.
            Func<string, string> value = name => settings.ContainsKey(name) ? settings[name] : null;
            var config = new TwoFactorAuthConfigurationDto
            {
                IsEnabled = ToBoolean(value("IsEnabled") ?? "false"),
                IsEnforced = ToBoolean(value("IsEnforced") ?? "false"),
                ExpiryTime = ToInt32(value("ExpiryTime") ?? "0")
            };
            // Lists one type per UserAuthentication name plus "App"; each type is stored as a
            // setting named after it, and a type with no row reads as disabled.
            foreach (var type in System.Enum.GetNames(typeof(UserAuthentication)).Concat(new[] { "App" }))
            {
                config.AuthTypes.Add(new TwoFactorAuthTypesDto { SystemName = type, IsEnabled = ToBoolean(value(type) ?? "false") });
            }
            return config;
        }

        public IList<TwoFactorAuthTypesDto> GetTwoFactorAuthTypes(bool isActive)
        {
            // With isActive false, every type is returned, enabled or not.
            return GetTwoFactorAuthSettings().AuthTypes.Where(x => !isActive || x.IsEnabled).ToList();
        }

        public void SaveTwoFactorAuthSettings(TwoFactorAuthConfigurationDto settings)
        {
            // The three fixed settings and one row per type mirror the names that
            // GetTwoFactorAuthSettings reads.
            SaveSectionSettings(ConfigurationSectionsEnum.TwoFactorAuthSettings, new[]
            {
                new ConfigurationItemDto { SettingName = "IsEnabled", Value = settings.IsEnabled.ToString() },
                new ConfigurationItemDto { SettingName = "IsEnforced", Value = settings.IsEnforced.ToString() },
                new ConfigurationItemDto { SettingName = "ExpiryTime", Value = settings.ExpiryTime.ToString() }
            }.Concat(settings.AuthTypes.Select(x => new ConfigurationItemDto { SettingName = x.SystemName, Value = x.IsEnabled.ToString() })));
        }

        public TwoFASettingDto GetUser2FASettings(int? userId)
        {
            var id = CurrentUserId(userId);
            // A user with no row gets a DTO holding only UserId, with every flag left at its
            // default.
            var setting = new UnitOfWork().Repository<TwoFASetting>().FirstOrDefault(x => x.UserId == id);
            return setting == null ? new TwoFASettingDto { UserId = id } : ToDto(setting);
        }

        /// <summary>Stores the user's second factor; sign-in asks for it while IsEnabled.</summary>
        public void SaveUser2FASettings(TwoFASettingDto setting, int? userId)
        {
            // Only these five fields are changed; the user's AuthKey and VerificationOtp stay as
            // they were.
            SaveTwoFaSetting(CurrentUserId(userId), s =>
            {
                s.AuthType = setting.AuthType;
                s.IsEnabled = setting.IsEnabled;
                s.IsSMSEnabled = setting.IsSMSEnabled;
                s.IsEmailEnabled = setting.IsEmailEnabled;
                s.IsAppEnabled = setting.IsAppEnabled;
            });
        }

        /// <summary>The second factor of the token's user: App, SMS or Email; null without one.</summary>
        public string GetSelectedUser2FAType(string authToken)
        {
            var uow = new UnitOfWork();
            var token = uow.Repository<Token>().FirstOrDefault(x => x.AuthToken == authToken);
            // Only an enabled row counts; an unknown token or a disabled factor gives null.
            var setting = token == null ? null : uow.Repository<TwoFASetting>().FirstOrDefault(x => x.UserId == token.UserId && x.IsEnabled);
            // App takes precedence over SMS, and SMS over Email, so an enabled row with neither
            // app nor SMS set answers "Email".
            return setting == null ? null : setting.IsAppEnabled ? "App" : setting.IsSMSEnabled ? "SMS" : "Email";
        }

        /// <summary>Checks the code of the user's authenticator app (or the code last sent) and enables the factor when it is right.</summary>
        public bool VerifyOTP(string otp, int? userId)
        {
            var id = CurrentUserId(userId);
            var setting = new UnitOfWork().Repository<TwoFASetting>().FirstOrDefault(x => x.UserId == id);
            // A code is accepted if it equals the stored VerificationOtp or passes the
            // authenticator check against AuthKey; a null or empty code never passes.
            var right = setting != null && !string.IsNullOrEmpty(otp)
                        && (otp == setting.VerificationOtp || (!string.IsNullOrEmpty(setting.AuthKey) && new Google.Authenticator.TwoFactorAuthenticator().ValidateTwoFactorPIN(setting.AuthKey, otp)));
            if (!right)
            {
                // A wrong code throws rather than returning false, so callers must catch the
                // exception; the method only ever returns true.
                throw new InvalidOperationException("The code is not right");
            }
            // Enables the user's factor; the row exists, since it was found above.
            SaveTwoFaSetting(id, s => s.IsEnabled = true);
            return true;
        }

        /// <summary>Get answers the stored settings; Set stores the given ones (section "Module Notifications") and answers them.</summary>
        public able.logics.EventNotificationsSettingsData[] HcConfigurationModuleNotificationTransaction(able.logics.HcConfigurationModuleNotificationsRequest request)
        {
            // Set stores the data first and then falls through to the read, so its answer is what
            // is actually stored.
            if (request.Action == (int)EventNotificationsSettingsRequestTypeEnum.Set)
            {
                // Enable true and Active false are stored as "True,False" under the code's text.
                SaveSectionSettings(ModuleNotificationsSection, request.Data.Select(x => new ConfigurationItemDto { SettingName = x.Code.ToString(), Value = x.Enable + "," + x.Active }));
            }
            // "True,False" gives Enable from "True" and Active from "False". A value with no comma
            // feeds both flags from the same text, and a null value gives two empty parts.
            return new UnitOfWork().Repository<HcConfigurations>().Where(x => x.Section == ModuleNotificationsSection).ToList().Select(x => new able.logics.EventNotificationsSettingsData
            {
                Id = x.Id,
                Code = ToInt32(x.SettingName),
                Enable = ToBoolean((x.Value ?? "").Split(',')[0]),
                Active = ToBoolean((x.Value ?? ",").Split(',').Last())
            }).ToArray();
        }

        /// <summary>The user-profile templates (each a section "User Profile Templates {id}"), or the one of that id.</summary>
        public UserProfileSettingsTemplateListDto GetUserProfileSettings(int templateId)
        {
            // Only sections named with the prefix and a trailing space count as templates;
            // Distinct leaves one per template.
            var sections = new UnitOfWork().Repository<HcConfigurations>().Where(x => x.Section.StartsWith(UserProfileTemplatesSection + " ")).Select(x => x.Section).Distinct().ToList();
            // "User Profile Templates 7" yields id 7; a templateId of 0 keeps every id.
            var templates = sections.Select(x => ToInt32(x.Substring(UserProfileTemplatesSection.Length + 1))).Where(x => templateId == 0 || x == templateId)
                .Select(x => GetTemplateToOrganizations(x, null)).ToList();
            return new UserProfileSettingsTemplateListDto { Templates = templates, Success = true };
        }

        public void UpdateUserProfileTemplate(UserProfileSettingsTemplateDto input, int? organizationId)
        {
            if (input.TemplateId <= 0)
            {
                // A new template takes the highest existing id plus one: with ids 2 and 5 it gets
                // 6, and with none it gets 1. The id is written back into input.
                input.TemplateId = GetUserProfileSettings(0).Templates.Select(x => x.TemplateId).DefaultIfEmpty(0).Max() + 1;
            }
            // Properties are stored with a "Property:" prefix to keep them apart from Name and the
            // flags; OrganizationIds is not written here and keeps its earlier value.
            SaveSectionSettings(UserProfileTemplatesSection + " " + input.TemplateId, new[]
            {
                new ConfigurationItemDto { SettingName = "Name", Value = input.Name },
                new ConfigurationItemDto { SettingName = "IsAppliedToAllOrganizations", Value = input.IsAppliedToAllOrganizations.ToString() }
            }.Concat((input.ProfileDefaultsPrpertiesList ?? new List<UserProfileSettingsDto>()).Select(x => new ConfigurationItemDto { SettingName = "Property:" + x.PropertyName, Value = x.DefaultValue })));
        }

        public UserProfileSettingsTemplateDto GetTemplateToOrganizations(int templateId, int? organizationId)
        {
            // A template id with no rows gives Success false and a null Name.
            var settings = GetSectionSettings(UserProfileTemplatesSection + " " + templateId);
            Func<string, string> value = name => settings.FirstOrDefault(x => x.SettingName == name)?.Value;
            return new UserProfileSettingsTemplateDto
            {
                TemplateId = templateId,
                Name = value("Name"),
                IsAppliedToAllOrganizations = ToBoolean(value("IsAppliedToAllOrganizations") ?? "false"),
                OrganizationIds = (value("OrganizationIds") ?? "").Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(ToInt32).ToList(),
                ProfileDefaultsPrpertiesList = settings.Where(x => x.SettingName.StartsWith("Property:"))
                    .Select(x => new UserProfileSettingsDto { PropertyName = x.SettingName.Substring("Property:".Length), DefaultValue = x.Value }).ToList(),
                Success = settings.Count > 0
            };
        }

        public void AssignTemplateToOrganizations(UserProfileSettingsTemplateDto input, int? organizationId)
        {
            // Only the two assignment settings are written; Name and the properties stay
            // untouched. OrganizationIds [3, 5] is stored as "3,5", and null as an empty string.
            SaveSectionSettings(UserProfileTemplatesSection + " " + input.TemplateId, new[]
            {
                new ConfigurationItemDto { SettingName = "IsAppliedToAllOrganizations", Value = input.IsAppliedToAllOrganizations.ToString() },
                new ConfigurationItemDto { SettingName = "OrganizationIds", Value = string.Join(",", input.OrganizationIds ?? new List<int>()) }
            });
        }

        public void DeleteUserProfileTemplate(int templateId, int? organizationId)
        {
            using (var scope = new UnitOfWorkScope())
            {
                var section = UserProfileTemplatesSection + " " + templateId;
                // One delete removes every row of the template's section, whatever its owner.
                LinqToDB.LinqExtensions.Delete(new UnitOfWork().Repository<HcConfigurations>().Where(x => x.Section == section));
                scope.Complete();
            }
        }

        #endregion

        #region As DisplaySettingsController calls them

        /// <summary>
        /// The keys that DisplaySettingsController's sections hold, by section: a key not stored
        /// yet reads as empty and is stored in its section when it is first set. A third-party
        /// app's row ("1": the ClickApp) is there only once it is set.
        /// </summary>
        private static readonly Dictionary<string, string> SectionOfKey = new Dictionary<string, string>
        {
            { ConfigurationKeys.WebsitePath, ConfigurationSectionsEnum.DisplaySettings },
            { ConfigurationKeys.ExportFilePath, ConfigurationSectionsEnum.DisplaySettings },
            { ConfigurationKeys.ServerDefaultOutgoing, ConfigurationSectionsEnum.DisplaySettings },
            { ConfigurationKeys.ServerDefaultIncoming, ConfigurationSectionsEnum.DisplaySettings },
            { ConfigurationKeys.ServerDefaultOutgoingPort, ConfigurationSectionsEnum.DisplaySettings },
            { ConfigurationKeys.DataPath, ConfigurationSectionsEnum.DisplaySettings },
            { ConfigurationKeys.BackgroundAgentActive, ConfigurationSectionsEnum.DisplaySettings },
            { ConfigurationKeys.VmWebIps, ConfigurationSectionsEnum.VWebConsole },
            { "S1", ConfigurationSectionsEnum.ExchangeHybridSettings },
            { "S2", ConfigurationSectionsEnum.ExchangeHybridSettings },
            { "O1", ConfigurationSectionsEnum.ExchangeHybridSettings },
            { "O2", ConfigurationSectionsEnum.ExchangeHybridSettings },
            { "1", ConfigurationSectionsEnum.ThirdPartyApp }
        };

        /// <summary>The panel's stored settings (OwnerId 0) of every section.</summary>
        public IEnumerable<HCConfigDTO> GetAll()
        {
            // Only rows with OwnerId 0 are returned; users' own settings are left out.
            return new UnitOfWork().Repository<HcConfigurations>().Where(x => x.OwnerId == 0).ToList()
                .Select(x => new HCConfigDTO { Section = x.Section, Key = x.SettingName, Value = x.Value }).ToList();
        }

        /// <summary>The panel's setting of that key (in any section when section is empty); null for an unknown key.</summary>
        public HCConfigDTO GetHcConfigurationByKey(string section, string key)
        {
            // A stored row wins; with an empty section, the first stored row with that key in any
            // section is taken.
            var stored = GetAll().FirstOrDefault(x => x.Key == key && (string.IsNullOrEmpty(section) || x.Section == section));
            string knownSection;
            // A known key that is not stored yet reads as an empty value in its section, unless a
            // different section was asked for, in which case the answer is null.
            if (stored == null && SectionOfKey.TryGetValue(key, out knownSection) && (string.IsNullOrEmpty(section) || section == knownSection))
            {
                return new HCConfigDTO { Section = knownSection, Key = key, Value = "" };
            }
            return stored;
        }

        /// <summary>
        /// Sets the value of each of the panel's settings by key (the panel's, whatever the
        /// organization); a key that is neither stored nor known is left out.
        /// </summary>
        public void UpdateConfigurations(IEnumerable<HCConfigDTO> configurations, int? organizationId)
        {
            using (var scope = new UnitOfWorkScope())
            {
                var repository = new UnitOfWork().Repository<HcConfigurations>();
                foreach (var configuration in configurations)
                {
                    // Asking with an empty section finds the stored row's section first, then
                    // SectionOfKey's; a key known to neither is skipped without error.
                    var section = GetHcConfigurationByKey("", configuration.Key)?.Section;
                    if (section == null)
                    {
                        continue;
                    }
                    // Updates the panel's existing row for the key or starts a new one in the
                    // section found above.
                    var row = repository.FirstOrDefault(x => x.Section == section && x.SettingName == configuration.Key && x.OwnerId == 0)
                              ?? new HcConfigurations { Section = section, SettingName = configuration.Key, OwnerId = 0 };
                    // A null value is stored as an empty string, which reads the same as a key
                    // that was never set.
                    row.Value = configuration.Value ?? "";
                    repository.AddOrUpdate(row);
                }
                // All keys are written in one scope, completed only after the loop has finished.
                scope.Complete();
            }
        }

        /// <summary>Empty when the background agent's data path is a folder of this server, else why not.</summary>
        public string PerfromPreDepedencTestsForConfiguration(string dataPath)
        {
            // The check runs against the file system of the machine running this code; a blank
            // path also fails.
            return !string.IsNullOrWhiteSpace(dataPath) && System.IO.Directory.Exists(dataPath) ? "" : "The data path " + dataPath + " is not a folder of this server.";
        }

        #endregion

        private static TwoFASetting SaveTwoFaSetting(int userId, Action<TwoFASetting> change)
        {
            using (var scope = new UnitOfWorkScope())
            {
                var repository = new UnitOfWork().Repository<TwoFASetting>();
                var setting = repository.FirstOrDefault(x => x.UserId == userId) ?? new TwoFASetting { UserId = userId };
                // Whether the row is new is asked separately, because the line above always yields
                // a setting, either a stored one or a fresh one.
                var isNew = !repository.Any(x => x.UserId == userId);
                // The change is applied before the add or update, so a new row is stored already
                // carrying it.
                change(setting);
                if (isNew)
                {
                    repository.Add(setting);
                }
                else
                {
                    repository.Update(setting);
                }
                scope.Complete();
                // Returns the entity as saved, so callers such as GenerateAuthAppConf see the
                // applied change.
                return setting;
            }
        }

        private static TwoFASettingDto ToDto(TwoFASetting x)
        {
            // Only the owner and the flags are copied; AuthKey and VerificationOtp never leave
            // through this DTO.
            return new TwoFASettingDto { UserId = x.UserId, AuthType = x.AuthType, IsEnabled = x.IsEnabled, IsSMSEnabled = x.IsSMSEnabled, IsEmailEnabled = x.IsEmailEnabled, IsAppEnabled = x.IsAppEnabled };
        }
        #region The customer's subscription (ServicesController)

        /// <summary>
        /// Holds one row per customer, "CustomerGuid:{guid}", whose value is "True" or "False".
        /// </summary>
        private const string SubscriptionSection = "Subscription";

        /// <summary>
        /// Asks the licence service for the customer GUID's subscription and keeps the answer (active or
        /// not); true when that changed the kept status. A refusal is an inactive subscription.
        /// </summary>
        public bool SetSubscriptionInformation(string customerGuid)
        {
            bool active;
            try
            {
                var license = new LicenseEndpoint().GetLicenseStatus(customerGuid);
                // Active only when the service answers with status code 200 and a Status above
                // zero.
                active = license != null && license.StatusCode == 200 && license.Status > 0;
            }
            catch (System.Net.WebException)
            {
                active = false;
            }
            var kept = GetSectionSettings(SubscriptionSection).FirstOrDefault(x => x.SettingName == "CustomerGuid:" + customerGuid)?.Value;
            // On the first call for a customer nothing is kept, so the comparison fails, the
            // status is stored and true is returned.
            if (kept == active.ToString())
            {
                return false;
            }
            // Names the GlobalSettings.HcConfigurations item type in full, the type
            // SaveSectionSettings is given here.
            SaveSectionSettings(SubscriptionSection, new[] { new GlobalSettings.HcConfigurations.ConfigurationItemDto { SettingName = "CustomerGuid:" + customerGuid, Value = active.ToString() } });
            // True signals only that the kept status changed, not that the subscription is active.
            return true;
        }

        /// <summary>Whether the subscription last kept is active.</summary>
        public System.Threading.Tasks.Task<bool> GetSubscriptionInformation() =>
            System.Threading.Tasks.Task.FromResult(GetSectionSettings(SubscriptionSection).Any(x => x.SettingName.StartsWith("CustomerGuid:") && x.Value == true.ToString()));

        #endregion
    }
}
