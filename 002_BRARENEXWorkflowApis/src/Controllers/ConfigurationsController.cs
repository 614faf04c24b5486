/*
 * Exposes HTTP endpoints, mostly under the panel-conf prefix and a few under enterprise-conf, that
 * read and write panel configuration. The areas covered are disk and bandwidth usage, password
 * complexity, general and additional-service settings, host panel access, authentication and
 * two-factor settings, device and module notifications, form mandatory fields and user profile
 * templates. Each action hands its input to one of the injected transaction objects and wraps the
 * outcome in an HttpResponseMessage; the controller keeps no state beyond those references. Most
 * actions catch any exception, log it through LogLocation and answer a bare 500. The
 * form-mandatory-fields, module-notification and enterprise-conf actions let exceptions leave the
 * action.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web.Http;
using BRARENEX.Common.Constants;
using BRARENEX.Common.Logging;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;
using BRARENEX.Workflow.Apis.Attributes.Filters;
using BRARENEX.Common;
using BRARENEX.Common.Enums;
using BRARENEX.Common.Extensions;
using BRARENEX.Common.Mapper.Configuration;
using BRARENEX.Workflow.Apis.Models.UserProfile;
using VerifyAuthSettingsDto = BRARENEX.Workflow.Apis.Models.User.VerifyAuthSettingsDto;
using BRARENEX.Workflow.Apis.Models.Authentication;
using BRARENEX.Workflow.Apis.Models.ClusterConfigurations;
using BRARENEX.Workflow.Apis.Models.ModuleNotification;
using BRARENEX.Workflow.Apis.Models.Shared;
using Newtonsoft.Json;

namespace BRARENEX.Workflow.Apis.Controllers
{
    /// <summary>
    /// The panel-conf prefix applies to every route here except those starting with "~/", which Web
    /// API treats as absolute. The enterprise-conf actions are therefore reached at
    /// /enterprise-conf/... and not under /panel-conf. ValidateRights is declared on the class, so
    /// it runs for every action.
    /// </summary>
    [RoutePrefix("panel-conf")]
    [ValidateRights]
    public class ConfigurationsController : BaseController
    {
        /// <summary>
        /// Most actions depend on this one field: general settings, additional services, host panel
        /// access, authentication, 2FA, notifications and user profile templates all go through it.
        /// </summary>
        private readonly IHcConfigurationsTransaction _hcConfigurationsTransection;
        private readonly IUserPermissionsTransaction _userPermTransaction;
        private readonly IDiskUsageTransaction _diskUsageTransaction;
        private readonly IBandWidthUsageTransaction _bandWidthUsageTransaction;
        private readonly IUserTransaction _userTransaction;
        private readonly ITokenTransaction _tokenTransaction;
        private readonly IFormMandatoryFieldsTransaction _formMandatoryfieldTransaction;

        /// <summary>
        /// Each dependency is stored unchanged in its field and nothing is null-checked here, so a
        /// missing registration shows up only when an action uses that field.
        /// </summary>
        public ConfigurationsController(
            IHcConfigurationsTransaction hcConfigurationsTransection,
            IUserPermissionsTransaction userPermTransaction, IDiskUsageTransaction diskUsageTransaction,
            IBandWidthUsageTransaction bandWidthUsageTransaction, IUserTransaction userTransaction, ITokenTransaction tokenTransaction, 
            IFormMandatoryFieldsTransaction formMandatoryFieldTransaction)
        {
            _hcConfigurationsTransection = hcConfigurationsTransection;
            _userPermTransaction = userPermTransaction;
            _diskUsageTransaction = diskUsageTransaction;
            _bandWidthUsageTransaction = bandWidthUsageTransaction;
            _userTransaction = userTransaction;
            _tokenTransaction = tokenTransaction;
            _formMandatoryfieldTransaction = formMandatoryFieldTransaction;
        }

        #region disk usage settings

        /// <summary>
        /// The metadata flag defaults to true when the query string omits it and is forwarded as
        /// the transaction's metdata argument. Any exception is logged and answered with a 500 that
        /// carries no body, so clients never see error detail.
        /// </summary>
        [Route("disk-usage-settings")]
        [HttpGet]
        public HttpResponseMessage GetDiskUseageSettings(bool metadata = true)
        {
            try
            {
                var result = _diskUsageTransaction.GetDiskUseageSettings(metdata: metadata);
                return Request.CreateResponse(System.Net.HttpStatusCode.OK, result);
            }
            catch (Exception ex)
            {
                LogLocation.ThisEnterprise.Logger(LogLocation.Category).Error(ex);
            }
            // Reached only after the catch block has run, because the try block returns on
            // success.
            return Request.CreateResponse(HttpStatusCode.InternalServerError);
        }

        /// <summary>
        /// Same shape as the disk-usage read, but the bandwidth transaction's parameter is spelled
        /// metadata.
        /// </summary>
        [Route("bandwidth-usage-settings")]
        [HttpGet]
        public HttpResponseMessage GetBandwidthUseageSettings(bool metadata = true)
        {
            try
            {
                var result = _bandWidthUsageTransaction.GetBandWidthUsageSettings(metadata: metadata);
                return Request.CreateResponse(System.Net.HttpStatusCode.OK, result);
            }
            catch (Exception ex)
            {
                LogLocation.ThisEnterprise.Logger(LogLocation.Category).Error(ex);
            }
            return Request.CreateResponse(HttpStatusCode.InternalServerError);
        }

        /// <summary>
        /// Shares its route with the GET, and Web API picks between the two by HTTP verb.
        /// ValidateModel runs before the body reaches the transaction, and a successful save
        /// answers 200 with an empty body.
        /// </summary>
        [Route("disk-usage-settings")]
        [ValidateModel]
        [Audit(ModuleNames.DiskUsageSettings, AuditingAction.SaveDiskUsageSettings)]
        [HttpPost]
        public HttpResponseMessage SaveDiskUsageSettings(ConfigurationItemsInputDto settings)
        {
            try
            {

                // Whatever the transaction rejects must surface as an exception, since that is the
                // only way this action returns something other than 200.
                _diskUsageTransaction.SaveDiskUsageSettings(settings);
                return Request.CreateResponse(System.Net.HttpStatusCode.OK);
            }
            catch (Exception ex)
            {
                LogLocation.ThisEnterprise.Logger(LogLocation.Category).Error(ex);
            }
            return Request.CreateResponse(HttpStatusCode.InternalServerError);
        }

        /// <summary>
        /// Bandwidth counterpart of SaveDiskUsageSettings. It takes the same
        /// ConfigurationItemsInputDto shape, so the two differ only in which transaction stores the
        /// items and which audit action is recorded.
        /// </summary>
        [ValidateModel]
        [Audit(ModuleNames.BandwidthUsageSettings, AuditingAction.SaveBandwidthUsageSettings)]
        [Route("bandwidth-usage-settings")]
        [HttpPost]
        public HttpResponseMessage SaveBandwidthUsageSettings(ConfigurationItemsInputDto settings)
        {
            try
            {
                _bandWidthUsageTransaction.SaveBandWidthUsageSettings(settings);
                return Request.CreateResponse(System.Net.HttpStatusCode.OK);
            }
            catch (Exception ex)
            {
                LogLocation.ThisEnterprise.Logger(LogLocation.Category).Error(ex);
            }
            return Request.CreateResponse(HttpStatusCode.InternalServerError);
        }

        #endregion

        #region password complexity
        /// <summary>
        /// The password policy comes from the user transaction, not the configuration one, and
        /// metadata is passed positionally.
        /// </summary>
        [Route("password-complexity")]
        [HttpGet]
        public HttpResponseMessage GetPasswordComplexity(bool metadata = true)
        {
            try
            {
                var result = _userTransaction.GetUserPasswordSetting(metadata);
                return Request.CreateResponse(System.Net.HttpStatusCode.OK, result);
            }
            catch (Exception ex)
            {
                LogLocation.ThisEnterprise.Logger(LogLocation.Category).Error(ex);
            }
            return Request.CreateResponse(HttpStatusCode.InternalServerError);
        }

        /// <summary>
        /// Uses PUT, whereas the other settings saves here use POST. The audit entry is filed under
        /// the DisplaySettings module with the UpdatePasswordComplexity action.
        /// </summary>
        [ValidateModel]
        [Audit(ModuleNames.DisplaySettings, AuditingAction.UpdatePasswordComplexity)]
        [HttpPut]
        [Route("password-complexity")]
        public HttpResponseMessage UpdatePasswordComplexity(ConfigurationItemsInputDto settings)
        {
            try
            {

                _userTransaction.UpdateUserPasswordSetting(settings);
                return Request.CreateResponse(System.Net.HttpStatusCode.OK);
            }
            catch (Exception ex)
            {
                LogLocation.ThisEnterprise.Logger(LogLocation.Category).Error(ex);
            }
            return Request.CreateResponse(HttpStatusCode.InternalServerError);
        }

        #endregion
        #region General Settings

        /// <summary>
        /// Reads general settings; metadata defaults to true and is forwarded as metdata.
        /// </summary>
        [HttpGet]
        [Route("general-settings")]
        public HttpResponseMessage GetGeneralSettings(bool metadata = true)
        {
            try
            {
                var result = _hcConfigurationsTransection.GetGeneralSettings(metdata: metadata);
                return Request.CreateResponse(HttpStatusCode.OK, result);
            }
            catch (Exception ex)
            {
                LogLocation.ThisEnterprise.Logger(LogLocation.Category).Error(ex);
            }
            return Request.CreateResponse(HttpStatusCode.InternalServerError);
        }


        /// <summary>
        /// Stores general settings after model validation and auditing; the body is the same item
        /// list shape as the other settings saves.
        /// </summary>
        [Route("general-settings")]
        [ValidateModel]
        [Audit(ModuleNames.GeneralSettings, AuditingAction.SaveGeneralSettings)]
        [HttpPost]
        public HttpResponseMessage SaveGeneralSettings(ConfigurationItemsInputDto settings)
        {
            try
            {
                _hcConfigurationsTransection.SaveGeneralSettings(settings);
                return Request.CreateResponse(System.Net.HttpStatusCode.OK);
            }
            catch (Exception ex)
            {
                LogLocation.ThisEnterprise.Logger(LogLocation.Category).Error(ex);
            }
            return Request.CreateResponse(HttpStatusCode.InternalServerError);
        }
        #endregion

        #region Additional services 

        /// <summary>
        /// Reads additional-service settings through the configuration transaction, with the same
        /// metadata default as the other reads.
        /// </summary>
        [Route("additional-services")]
        [HttpGet]
        public HttpResponseMessage GetAdditionalServices(bool metadata = true)
        {
            try
            {
                var result = _hcConfigurationsTransection.GetAdditionalServicesSettings(metdata: metadata);
                return Request.CreateResponse(System.Net.HttpStatusCode.OK, result);
            }
            catch (Exception ex)
            {
                LogLocation.ThisEnterprise.Logger(LogLocation.Category).Error(ex);
            }
            return Request.CreateResponse(HttpStatusCode.InternalServerError);
        }

        /// <summary>
        /// Same flow as SaveGeneralSettings, but for additional services and with its own audit
        /// action.
        /// </summary>
        [Audit(ModuleNames.AdditionalServicesSettings, AuditingAction.SaveAdditionalServices)]
        [ValidateModel]
        [Route("additional-services")]
        [HttpPost]
        public HttpResponseMessage SaveAdditionalServices(ConfigurationItemsInputDto settings)
        {
            try
            {
                _hcConfigurationsTransection.SaveAdditionalServicesSettings(settings);
                return Request.CreateResponse(System.Net.HttpStatusCode.OK);
            }
            catch (Exception ex)
            {
                LogLocation.ThisEnterprise.Logger(LogLocation.Category).Error(ex);
            }
            return Request.CreateResponse(HttpStatusCode.InternalServerError);
        }
        #endregion

        #region Other

        /// <summary>
        /// The addresses of that access type (every one when accessType is left out); a null list
        /// is mapped to 502 Bad Gateway rather than 500. accessType is bound from the query string
        /// and passed on as given, including null when it is left out.
        /// </summary>
        [Route("host-panel-access")]
        [HttpGet]
        public HttpResponseMessage HostPanelAccess(string accessType)
        {
            try
            {
                var result = _hcConfigurationsTransection.GetHostPanelAccess(accessType);

                return result == null
                    ? Request.CreateResponse(HttpStatusCode.BadGateway)
                    : Request.CreateResponse(HttpStatusCode.OK, result);
            }
            catch (Exception ex)
            {
                LogLocation.ThisEnterprise.Logger(LogLocation.Category).Error(ex);
            }
            return Request.CreateResponse(HttpStatusCode.InternalServerError);
        }

        /// <summary>
        /// Uses the same null-to-502 mapping as HostPanelAccess, here for the access configuration;
        /// 502 is kept apart from the 500 used when an exception is caught.
        /// </summary>
        [Route("host-panel-access-conf")]
        [HttpGet]
        public HttpResponseMessage HostPanelAccessConf()
        {
            try
            {
                var result = _hcConfigurationsTransection.GetHostPanelAccessConf();

                return result == null
                    ? Request.CreateResponse(HttpStatusCode.BadGateway)
                    : Request.CreateResponse(HttpStatusCode.OK, result);
            }
            catch (Exception ex)
            {
                LogLocation.ThisEnterprise.Logger(LogLocation.Category).Error(ex);
            }
            return Request.CreateResponse(HttpStatusCode.InternalServerError);
        }

        /// <summary>
        /// This action has neither ValidateModel nor Audit, so confDto reaches the transaction
        /// without those filters. Whatever the transaction returns is sent back as the 200 body.
        /// </summary>
        [Route("host-panel-access-conf")]
        [HttpPost]
        public HttpResponseMessage SaveHostPanelAccessConf(HostPanelAccessConfDto confDto)
        {
            try
            {
                var result = _hcConfigurationsTransection.SaveHostPanelAccessConf(confDto);

                return Request.CreateResponse(HttpStatusCode.OK, result);
            }
            catch (Exception ex)
            {
                LogLocation.ThisEnterprise.Logger(LogLocation.Category).Error(ex);
            }
            return Request.CreateResponse(HttpStatusCode.InternalServerError);
        }

        /// <summary>
        /// Adds entries to the host panel access list through HostPanelAccessWhitelist after model
        /// validation; the success response has no body.
        /// </summary>
        [ValidateModel]
        [Route("host-panel-access")]
        [HttpPost]
        [Audit(ModuleNames.Configurations, AuditingAction.PermitHostPanelAccess, "", "input.Website")]
        public HttpResponseMessage PermitHostPanelAccess(HostPanelAccessListDto input)
        {
            try
            {
                _hcConfigurationsTransection.HostPanelAccessWhitelist(input);

                return Request.CreateResponse(HttpStatusCode.OK);
            }
            catch (Exception ex)
            {
                LogLocation.ThisEnterprise.Logger(LogLocation.Category).Error(ex);
            }
            return Request.CreateResponse(HttpStatusCode.InternalServerError);
        }
        /// <summary>
        /// A DELETE that reads its payload from the request body, so clients must send a JSON
        /// HostPanelAccessDeleteDto with the verb. The audit attribute is given the name
        /// hostPanelAccessId.
        /// </summary>
        [Route("host-panel-access")]
        [HttpDelete]
        [Audit(ModuleNames.Configurations, AuditingAction.DeleteHostPanelAccess, "hostPanelAccessId")]
        public HttpResponseMessage DeleteHostPanelAccess([FromBody]HostPanelAccessDeleteDto input)
        {
            try
            {
                _hcConfigurationsTransection.DeleteHostPanelAccess(input);

                return Request.CreateResponse(HttpStatusCode.OK);
            }
            catch (Exception ex)
            {
                LogLocation.ThisEnterprise.Logger(LogLocation.Category).Error(ex);
            }
            return Request.CreateResponse(HttpStatusCode.InternalServerError);
        }

        #endregion

        #region Authentication 

        /// <summary>
        /// Returns the list of authentication setting types as the transaction supplies it.
        /// </summary>
        [Route("auth-setting-types")]
        [HttpGet]
        public HttpResponseMessage GetAuthSettingTypes()
        {
            try
            {
                var result = _hcConfigurationsTransection.GetAuthSettingTypes();
                return Request.CreateResponse(System.Net.HttpStatusCode.OK, result);
            }
            catch (Exception ex)
            {
                LogLocation.ThisEnterprise.Logger(LogLocation.Category).Error(ex);
            }
            return Request.CreateResponse(HttpStatusCode.InternalServerError);
        }

        /// <summary>
        /// The route segment "active" is literal, so this action never collides with the plain
        /// auth-setting-types route.
        /// </summary>
        [HttpGet]
        [Route("auth-setting-types/active")]
        public HttpResponseMessage GetActiveAuthSettingType()
        {
            try
            {
                var result = _hcConfigurationsTransection.GetActiveAuthSettingType();
                return Request.CreateResponse(System.Net.HttpStatusCode.OK, result);
            }
            catch (Exception ex)
            {
                LogLocation.ThisEnterprise.Logger(LogLocation.Category).Error(ex);
            }
            return Request.CreateResponse(HttpStatusCode.InternalServerError);
        }

        /// <summary>
        /// Reads one section's settings, with sectionName taken from the query string and metadata
        /// defaulting to true. The result is then filtered so that no password-type item is
        /// returned.
        /// </summary>
        [HttpGet]
        [Route("auth-settings")]
        public HttpResponseMessage GetAuthSettings([FromUri]string sectionName, bool metadata = true)
        {
            try
            {
                var result = _hcConfigurationsTransection.GetAuthSettings(sectionName, metdata: metadata);
                // Each section is rebuilt as a new AuthSettingDto holding only LabelContent and a
                // filtered Settings list, so any other property of the transaction's objects is
                // dropped. Items whose Control equals the description of ControlTypes.Password are
                // removed. For items with Control values text, password and text, the two text
                // items stay in their original order. A null result or a null Settings list throws
                // inside Select and ends as a 500.
                var resultWithoutMaskedPass = result.Select(s => new AuthSettingDto
                {
                    LabelContent = s.LabelContent,
                    Settings = s.Settings.Where(i => i.Control != ControlTypes.Password.GetDescription()).ToList()
                }).ToList();
                return Request.CreateResponse(System.Net.HttpStatusCode.OK, resultWithoutMaskedPass);
            }
            catch (Exception ex)
            {
                LogLocation.ThisEnterprise.Logger(LogLocation.Category).Error(ex);
            }
            return Request.CreateResponse(HttpStatusCode.InternalServerError);
        }

        /// <summary>
        /// settings is bound from the body and authType from the query string. authType is passed
        /// on without checks, so an omitted query value arrives as null.
        /// </summary>
        [Route("auth-settings")]
        [Audit(ModuleNames.AuthSettings, AuditingAction.SaveAuthSettings)]
        [ValidateModel]
        [HttpPost]
        public HttpResponseMessage SaveAuthSettings(ConfigurationItemsInputDto settings, [FromUri] string authType)
        {
            try
            {
                _hcConfigurationsTransection.SaveAuthSettings(settings, authType);
                return Request.CreateResponse(System.Net.HttpStatusCode.OK);
            }
            catch (Exception ex)
            {
                LogLocation.ThisEnterprise.Logger(LogLocation.Category).Error(ex);
            }
            return Request.CreateResponse(HttpStatusCode.InternalServerError);
        }

        /// <summary>
        /// The verification outcome from HcConfigVerifyAction is sent as the 200 body, so a failed
        /// check reaches the client as data unless the transaction throws.
        /// </summary>
        [ValidateModel]
        [Audit(ModuleNames.AuthSettings, AuditingAction.VerifyAuthSettings)]
        [Route("verify-auth-settings")]
        [HttpPost]
        public HttpResponseMessage VerifyAuthSettings(VerifyAuthSettingsDto settings)
        {
            try
            {
                var res = _hcConfigurationsTransection.HcConfigVerifyAction(settings);

                return Request.CreateResponse(HttpStatusCode.OK, res);
            }
            catch (Exception ex)
            {
                LogLocation.ThisEnterprise.Logger(LogLocation.Category).Error(ex);
            }
            return Request.CreateResponse(HttpStatusCode.InternalServerError);
        }

        #endregion

        /// <summary>
        /// Reads the device notification setting with no parameters.
        /// </summary>
        [Route("device-notifications")]
        [HttpGet]
        public HttpResponseMessage GetDeviceNotificationSetting()
        {
            try
            {
                var result = _hcConfigurationsTransection.GetDeviceNotificationSetting();
                return Request.CreateResponse(System.Net.HttpStatusCode.OK, result);
            }
            catch (Exception ex)
            {
                LogLocation.ThisEnterprise.Logger(LogLocation.Category).Error(ex);
            }
            return Request.CreateResponse(HttpStatusCode.InternalServerError);
        }

        /// <summary>
        /// Saves device notification settings as a generic configuration item list; the audit entry
        /// is filed under the Configurations module.
        /// </summary>
        [Audit(ModuleNames.Configurations, AuditingAction.SaveDeviceNotificationSetting)]
        [Route("device-notifications")]
        [ValidateModel]
        [HttpPost]
        public HttpResponseMessage SaveDeviceNotificationSetting(ConfigurationItemsInputDto settings)
        {
            try
            {
                _hcConfigurationsTransection.SaveDeviceNotificationSetting(settings);
                return Request.CreateResponse(System.Net.HttpStatusCode.OK);
            }
            catch (Exception ex)
            {
                LogLocation.ThisEnterprise.Logger(LogLocation.Category).Error(ex);
            }
            return Request.CreateResponse(HttpStatusCode.InternalServerError);
        }

        #region 2fa setting

        [Route("2fa/settings")]
        [HttpGet]
        public HttpResponseMessage Get2FactorAuthSettings()
        {
            try
            {
                // A null settings object becomes an empty TwoFactorAuthConfigurationDto, so a
                // successful call always returns 200 with a JSON object rather than a null body.
                return Request.CreateResponse(HttpStatusCode.OK, _hcConfigurationsTransection.GetTwoFactorAuthSettings() ?? new TwoFactorAuthConfigurationDto());
            }
            catch (Exception exception)
            {
                LogLocation.ThisEnterprise.Logger(LogLocation.Category).Error(exception);
            }
            return Request.CreateResponse(HttpStatusCode.InternalServerError);
        }

        /// <summary>
        /// isActive defaults to false when omitted and is forwarded unchanged; how it narrows the
        /// list is decided by the transaction.
        /// </summary>
        [Route("2fa/types")]
        [HttpGet]
        public HttpResponseMessage Get2FactorAuthTypes(bool isActive = false)
        {
            try
            {
                return Request.CreateResponse(HttpStatusCode.OK, _hcConfigurationsTransection.GetTwoFactorAuthTypes(isActive));
            }
            catch (Exception exception)
            {
                LogLocation.ThisEnterprise.Logger(LogLocation.Category).Error(exception);
            }
            return Request.CreateResponse(HttpStatusCode.InternalServerError);
        }

        [ValidateModel]
        [Route("2fa/settings")]
        [Audit(ModuleNames.Configurations, AuditingAction.Save2FactorAuthSettings)]
        [HttpPost]
        public HttpResponseMessage Save2FactorAuthSettings(TwoFactorAuthConfigurationDto settings)
        {
            try
            {
                // The settings object is forwarded whole after ValidateModel; the response carries
                // no body.
                _hcConfigurationsTransection.SaveTwoFactorAuthSettings(settings);
                return Request.CreateResponse(HttpStatusCode.OK);
            }
            catch (Exception exception)
            {
                LogLocation.ThisEnterprise.Logger(LogLocation.Category).Error(exception);
            }
            return Request.CreateResponse(HttpStatusCode.InternalServerError);
        }


        [Route("2fa/user-settings")]
        [HttpGet]
        public HttpResponseMessage GetUser2FASettings()
        {
            try
            {
                // Passes null for the transaction's parameter, as every 2FA user-level action in
                // this region does for its last argument.
                return Request.CreateResponse(HttpStatusCode.OK, _hcConfigurationsTransection.GetUser2FASettings(null));
            }
            catch (Exception exception)
            {
                LogLocation.ThisEnterprise.Logger(LogLocation.Category).Error(exception);
            }
            return Request.CreateResponse(HttpStatusCode.InternalServerError);
        }


        [ValidateModel]
        [Route("2fa/user-settings")]
        [Audit(ModuleNames.Configurations, AuditingAction.SaveUser2FASettings, "", "settings.AuthType")]
        [HttpPost]
        public HttpResponseMessage SaveUser2FASettings(TwoFASettingDto settings)
        {
            try
            {
                // settings goes to the transaction with null as the second argument; the audit
                // attribute is given the path settings.AuthType.
                _hcConfigurationsTransection.SaveUser2FASettings(settings, null);
                return Request.CreateResponse(HttpStatusCode.OK);
            }
            catch (Exception exception)
            {
                LogLocation.ThisEnterprise.Logger(LogLocation.Category).Error(exception);
            }
            return Request.CreateResponse(HttpStatusCode.InternalServerError);
        }

        [Route("2fa/auth-app-settings")]
        [HttpGet]
        public HttpResponseMessage GenerateAuthAppConf()
        {
            try
            {
                // A GET whose result comes from GenerateAuthAppConf, so each call may return
                // freshly generated data; it is forwarded as the 200 body.
                return Request.CreateResponse(HttpStatusCode.OK, _hcConfigurationsTransection.GenerateAuthAppConf(null));
            }
            catch (Exception exception)
            {
                LogLocation.ThisEnterprise.Logger(LogLocation.Category).Error(exception);
            }
            return Request.CreateResponse(HttpStatusCode.InternalServerError);
        }

        /// <summary>
        /// Marked AllowAnonymous, and the caller supplies authToken as a query parameter, which is
        /// forwarded unchanged to the transaction.
        /// </summary>
        [Route("2fa/types/selected")]
        [HttpGet]
        [AllowAnonymous]
        public HttpResponseMessage GetSelectedUser2FAType(string authToken)
        {
            try
            {
                return Request.CreateResponse(HttpStatusCode.OK, _hcConfigurationsTransection.GetSelectedUser2FAType(authToken));
            }
            catch (Exception exception)
            {
                LogLocation.ThisEnterprise.Logger(LogLocation.Category).Error(exception);
            }
            return Request.CreateResponse(HttpStatusCode.InternalServerError);
        }

        [Route("2fa/settings/auth-app/otp")]
        [HttpPut]
        [ValidateModel]
        public HttpResponseMessage VerifyOTP(TwoFASettingDto input)
        {
            try
            {
                // Only input.OTP is forwarded. A null body makes input.OTP throw
                // NullReferenceException, which is caught and answered with 500. Nothing from
                // VerifyOTP is sent back, so the client sees 200 unless the call throws.
                _hcConfigurationsTransection.VerifyOTP(input.OTP, null);
                return Request.CreateResponse(HttpStatusCode.OK);
            }
            catch (Exception exception)
            {
                LogLocation.ThisEnterprise.Logger(LogLocation.Category).Error(exception);
            }
            return Request.CreateResponse(HttpStatusCode.InternalServerError);
        }

        [Route("2fa/types/send-verification-code")]
        [HttpPut]
        [Audit(ModuleNames.Configurations, AuditingAction.SendVerificationCode, "", "authtype")]
        public HttpResponseMessage SendVerificationCode(string authtype)
        {
            // Maps the query value to a numeric type with a case-sensitive ordinal comparison
            // against the enum name of UserAuthentication.SMS. "SMS" gives 1, while "sms", any
            // other string or a missing value gives 2. This line sits outside the try, but string
            // comparison with null does not throw.
            var authType = authtype == UserAuthentication.SMS.ToString() ? 1 : 2;
            try
            {
                // The transaction's return value is sent as the 200 body, with null as its second
                // argument.
                return Request.CreateResponse(HttpStatusCode.OK,
                    _hcConfigurationsTransection.SendVerificationCode(authType, null));
            }
            catch (Exception exception)
            {
                LogLocation.ThisEnterprise.Logger(LogLocation.Category).Error(exception);
            }
            return Request.CreateResponse(HttpStatusCode.InternalServerError);
        }


        #endregion

        /// <summary>
        /// Converts any object to ConfigurationItemsInputDto by serializing it with
        /// DtoToDbMapper.SerializerSettings and deserializing with Json.NET defaults. Properties
        /// whose JSON names match the DTO carry over; by default, unmatched ones are ignored.
        /// </summary>
        private static ConfigurationItemsInputDto ToConfigurationItemsInput(object a)
        {
            return JsonConvert.DeserializeObject<ConfigurationItemsInputDto>(JsonConvert.SerializeObject(a, DtoToDbMapper.SerializerSettings));
        }

        /// <summary>
        /// formName comes from the path segment. The catch rethrows with a bare throw, which keeps
        /// the original stack trace, so errors leave this action unlogged here and reach the Web
        /// API pipeline.
        /// </summary>
        [Route("form-mandatory-fields/{formName}")]
        [HttpGet]
        public HttpResponseMessage GetAllMandatoryFields(string formName)
        {
            try
            {
                var result = _formMandatoryfieldTransaction.GetAllMandatoryFields(formName);
                return Request.CreateResponse(HttpStatusCode.OK, result);
            }
            catch (Exception e)
            {
                throw;
            }
        }

        [Route("module-notification")]
        [HttpGet]
        public HttpResponseMessage GetModuleNotificationSettings()
        {
            // Calls the transaction with the Get action code and maps each returned entry to an
            // EventNotificationListDto. Desc is the description of Code read as an EventCodes
            // value, and Route is the text before its first space. A description of "Backup
            // completed" would give Route "Backup", and one with no space gives the whole
            // description. Exceptions are not caught here.
            var resp =
                _hcConfigurationsTransection.HcConfigurationModuleNotificationTransaction(
                    new able.logics.HcConfigurationModuleNotificationsRequest
                    {
                        Action = (int)EventNotificationsSettingsRequestTypeEnum.Get
                    }).Select(s => new EventNotificationListDto()
                    {
                        Id = s.Id,
                        Desc = EnumHelper.GetEnumDescription((EventCodes)s.Code),
                        Code = s.Code,
                        Active = s.Active,
                        Enable = s.Enable,
                        Route = EnumHelper.GetEnumDescription((EventCodes)s.Code).Split(' ')[0]
                    }).ToList();

            // ToList yields a list even when the transaction returns no entries, so an empty
            // result still takes the 200 branch with an empty array.
            return resp != null ? Request.CreateResponse(HttpStatusCode.OK, resp) : Request.CreateResponse(HttpStatusCode.BadRequest);
        }

        [Route("module-notification")]
        [HttpPost]
        [ValidateModel]
        public HttpResponseMessage SaveModuleNotificationSettings(EventNotificationListDto input)
        {
            // Sends the Set action code with one data entry per input item, copying only Id,
            // Active, Code and Enable. Desc and Route from the client are not sent.
            var resp = _hcConfigurationsTransection.HcConfigurationModuleNotificationTransaction(
                new able.logics.HcConfigurationModuleNotificationsRequest
                {
                    Action = (int)EventNotificationsSettingsRequestTypeEnum.Set,
                    Data = input.Select(s => new able.logics.EventNotificationsSettingsData
                    {
                        Id = s.Id,
                        Active = s.Active,
                        Code = s.Code,
                        Enable = s.Enable
                    }).ToList()
                });

            // An empty response array answers 400, and any non-empty array answers 200 with that
            // array as the body. A null response throws here and, like any transaction exception,
            // is not caught by this action.
            return resp.Length > 0 ? Request.CreateResponse(HttpStatusCode.OK, resp) : Request.CreateResponse(HttpStatusCode.BadRequest);
        }



        /// <summary>
        /// The "~/" route ignores the panel-conf prefix. This action has no try/catch, so failures
        /// reach the Web API pipeline's own error handling.
        /// </summary>
        [Route("~/enterprise-conf/general-profile-properties")]
        [HttpGet]
        public HttpResponseMessage GetGeneralProfileProperties(
            
            )
        {
            return Request.CreateResponse(HttpStatusCode.OK, _hcConfigurationsTransection.GetGeneralProfileProperties());
        }

        /// <summary>
        /// The int:min(0) constraint lets only non-negative integers match, so 0 is accepted here.
        /// A negative or non-numeric segment fails route matching and the action is never reached.
        /// </summary>
        [Route("~/enterprise-conf/user-profile-settings/{templateId:int:min(0)}")]
        [HttpGet]
        public HttpResponseMessage ListUserProfileTemplates(
            
            int templateId
            )
        {
            return Request.CreateResponse(HttpStatusCode.OK, _hcConfigurationsTransection.GetUserProfileSettings(templateId));
        }
        
        /// <summary>
        /// templateId in the route only decides whether the route matches; it is not a parameter,
        /// and the template comes entirely from the body. ApiUserInfo.OrganizationId is passed
        /// alongside it.
        /// </summary>
        [ValidateModel]
        [Route("~/enterprise-conf/user-profile-settings/{templateId:int:min(0)}")]
        [HttpPost]
        [Audit(ModuleNames.Configurations, AuditingAction.UpdateUserProfileSettings, "", "input.Name")]
        public HttpResponseMessage UpdateUserProfileTemplate(UserProfileSettingsTemplateDto input)
        {
            _hcConfigurationsTransection.UpdateUserProfileTemplate(input, ApiUserInfo.OrganizationId);

            return Request.CreateResponse(HttpStatusCode.OK);
        }
        
        /// <summary>
        /// min(1) rejects 0 here, unlike the user-profile-settings GET and POST. The organization
        /// id from ApiUserInfo is passed with the template id.
        /// </summary>
        [Route("~/enterprise-conf/template-to-organizations/{templateId:int:min(1)}")]
        [HttpGet]
        public HttpResponseMessage TemplateToOrganizations(
            
            int templateId
            )
        {
            return Request.CreateResponse(HttpStatusCode.OK, _hcConfigurationsTransection.GetTemplateToOrganizations(templateId, ApiUserInfo.OrganizationId));
        }

        /// <summary>
        /// Same route constraint as the GET. The body's template is sent with
        /// ApiUserInfo.OrganizationId, and the audit attribute is given the path input.Name.
        /// </summary>
        [ValidateModel]
        [Route("~/enterprise-conf/template-to-organizations/{templateId:int:min(1)}")]
        [HttpPost]
        [Audit(ModuleNames.Configurations, AuditingAction.AssignTemplateToOrganizations, "", "input.Name")]
        public HttpResponseMessage AssignTemplateToOrganizations(UserProfileSettingsTemplateDto input)
        {
            _hcConfigurationsTransection.AssignTemplateToOrganizations(input, ApiUserInfo.OrganizationId);

            return Request.CreateResponse(HttpStatusCode.OK);
        }
        
        /// <summary>
        /// min(1) means a DELETE for template 0 does not match this route, although the GET and
        /// POST on the same path accept 0. The audit attribute is given the name templateId, and
        /// the organization id goes with it to the transaction.
        /// </summary>
        [Route("~/enterprise-conf/user-profile-settings/{templateId:int:min(1)}")]
        [HttpDelete]
        [Audit(ModuleNames.Configurations, AuditingAction.DeleteUserProfileTemplate, "", "templateId")]
        public HttpResponseMessage DeleteUserProfileTemplate(
            
            int templateId
            )
        {
            _hcConfigurationsTransection.DeleteUserProfileTemplate(templateId, ApiUserInfo.OrganizationId);

            return Request.CreateResponse(HttpStatusCode.OK);
        }
    }
}
