/*
 * Serves HTTP endpoints that read and write groups of configuration rows, such as display
 * settings, the virtualization web console, exchange hybrid and third-party apps, through the
 * configurations transaction, plus two ClickApp update actions. The four settings update actions
 * check Update rights on MasterServerSettings, write the submitted key/value items for the
 * session's organization, and then call the matching GET action so the reply shows the stored
 * state. Updating display settings adds checks first: turning on the background agent needs a
 * configured data path, and a new data path must pass pre-dependency tests. In that case the path
 * is also saved through the control servers transaction before the rows are written.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web.Http;
using AutoMapper;
using BRARENEX.Common.Constants;
using BRARENEX.Common.Helpers;
using BRARENEX.Common.Logging;
using BRARENEX.DAL;
using BRARENEX.Workflow.Apis.Attributes.Filters;
using BRARENEX.Workflow.Apis.GlobalSettings.HcConfigurations;
using BRARENEX.Workflow.Apis.Models.Shared;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;
using SectionName = BRARENEX.Workflow.Apis.Helper.Enums.ConfigurationSectionsEnum;
using SectionPermission = BRARENEX.Common.Constants.AuthorizationTypes;

namespace BRARENEX.Workflow.Apis.Controllers
{
    /// <summary>
    /// Routes whose template starts with "~/" ignore the "settings" prefix, so the exchange hybrid
    /// and third-party app endpoints sit at the site root.
    /// </summary>
    [ValidateRights]
    [RoutePrefix("settings")]
    public class DisplaySettingsController : BaseController
    {
        /// <summary>
        /// Injected transaction services, assigned once in the constructor; the configurations
        /// transaction is the store that every settings action here reads and writes.
        /// </summary>
        private readonly IUserPermissionsTransaction _userPermTransaction;
        private readonly IHcConfigurationsTransaction _hcConfigurationsTransection;
        private readonly IWebsitesTransaction _websiteTransection;
        private readonly IIOTransaction _ioTransection;
        private readonly IServerInfoTransaction _serverInfoTransaction;
        private readonly IControlServersTransaction _controlServersTransaction;
        private readonly IThirdPartyAppTransaction _thirdPartyAppTransaction;
        public DisplaySettingsController(IHcConfigurationsTransaction hcConfigurationsTransection,
            IUserPermissionsTransaction userPermTransaction, IWebsitesTransaction websiteTransection,
            IIOTransaction ioTransection, IServerInfoTransaction serverInfoTransaction,
            IControlServersTransaction controlServersTransaction, IThirdPartyAppTransaction thirdPartyAppTransaction)
        {
            this._hcConfigurationsTransection = hcConfigurationsTransection;
            this._userPermTransaction = userPermTransaction;
            this._websiteTransection = websiteTransection;
            this._ioTransection = ioTransection;
            this._serverInfoTransaction = serverInfoTransaction;
            this._controlServersTransaction = controlServersTransaction;
            this._thirdPartyAppTransaction = thirdPartyAppTransaction;
        }

        // GET settings/display-settings
        [Route("display-settings")]
        [HttpGet]
        public HttpResponseMessage GetDisplaySettings()
        {
            // The permission is checked before any data is read; a user without View gets 403 with
            // the shared message.
            if (!this._userPermTransaction.IsUserHasPermission(Sections.MasterServerSettings, SectionPermission.View))
                return this.Request.CreateErrorResponse(HttpStatusCode.Forbidden, CommonConstants.UserHasNotPermissionMsg);

            // Loads every configuration row, filters it in memory to the DisplaySettings section
            // and maps the result to output items.
            var serverConfiguration = this.Mapper.Map<IEnumerable<ConfigurationItemDto>>(this._hcConfigurationsTransection.GetAll().Where(a => a.Section == SectionName.DisplaySettings));
                
            // These five values are looked up one by one by key, apart from the section list, and
            // are returned as separate top-level fields.
            var websitePath = this._hcConfigurationsTransection.GetHcConfigurationByKey("", ConfigurationKeys.WebsitePath);
            var exportFilePath = this._hcConfigurationsTransection.GetHcConfigurationByKey("", ConfigurationKeys.ExportFilePath);
            var serverDefaultOutgoing = this._hcConfigurationsTransection.GetHcConfigurationByKey("", ConfigurationKeys.ServerDefaultOutgoing);
            var serverDefaultIncoming = this._hcConfigurationsTransection.GetHcConfigurationByKey("", ConfigurationKeys.ServerDefaultIncoming);
            var serverDefaultOutgoingPort =
                this._hcConfigurationsTransection.GetHcConfigurationByKey("", ConfigurationKeys.ServerDefaultOutgoingPort);

            // The full payload is returned only when all five single-key lookups found a row; if
            // any of them is missing, the code falls through to the reduced reply.
            if (serverConfiguration != null && websitePath != null && exportFilePath != null && serverDefaultOutgoing != null
                && serverDefaultIncoming != null && serverDefaultOutgoingPort != null)
                return this.Request.CreateResponse(HttpStatusCode.OK,
                    new
                    {
                        ServerConfiguration = serverConfiguration,
                        WebsitePath = websitePath.Value,
                        ExportFilePath = exportFilePath.Value,
                        ServerDefaultOutgoing = serverDefaultOutgoing.Value,
                        ServerDefaultIncoming = serverDefaultIncoming.Value,
                        ServerDefaultOutgoingPort = serverDefaultOutgoingPort.Value

                    });

            // The fallback still answers 200, with ServerConfiguration set to an empty string and
            // none of the five path and server fields.
            return this.Request.CreateResponse(HttpStatusCode.OK, new { ServerConfiguration = "" });
        }

        // PUT settings/display-settings
        [Route("display-settings")]
        [Audit("DisplaySettings", "UpdateDisplaySettings", "", "")]
        [ValidateModel]
        [HttpPut]
        public HttpResponseMessage UpdateDisplaySettings(ConfigurationItemsInputDto settings)
        {
            if (!this._userPermTransaction.IsUserHasPermission(Sections.MasterServerSettings, SectionPermission.Update))
                return this.Request.CreateErrorResponse(HttpStatusCode.Forbidden, CommonConstants.UserHasNotPermissionMsg);

            // Turning the background agent on needs a data path configured for the session's
            // organization. A blank value is rejected before anything is saved; False in any of the
            // three casings turns the agent off without that check.
            foreach (var configurationItemInputDto in settings.ConfigurationItems.Where(x => x.Key == ConfigurationKeys.BackgroundAgentActive))
            {
                // The comparison is exact, so only these three spellings count as off; a value
                // such as "fAlse" goes on to the checks below.
                if (configurationItemInputDto.Value == "False"
                    || configurationItemInputDto.Value == "false" || configurationItemInputDto.Value == "FALSE")
                    continue;

                // An empty value ends the request with 400 before any configuration is written.
                if (configurationItemInputDto.Value == "")
                {
                    var response = new HttpResponseMessage(HttpStatusCode.BadRequest);

                    // Message 579 is stored wrapped as {"WelcomeMessage":"..."}; the two Replace
                    // calls strip that wrapper so the body is plain text. If the message is not
                    // found, the 400 has no body.
                    var modelMessage = MessageHelper.GetMessage(579);

                    if (modelMessage != null && modelMessage.Message != null)
                        response.Content = new StringContent(modelMessage.Message.Replace("{\"WelcomeMessage\":\"", "").Replace("\"}", ""));

                    return response;
                }
                else
                {
                    // Any other value, for example "True", asks the control servers transaction to
                    // configure the data path for the session's organization; success moves on to
                    // the next item.
                    var valueResult = this._controlServersTransaction.ConfigureDatPath(this.SessionHandler.OrganizationId);

                    if (valueResult)
                        continue;

                    var response = new HttpResponseMessage(HttpStatusCode.BadRequest);

                    var modelMessage = MessageHelper.GetMessage(579);

                    if (modelMessage != null && modelMessage.Message != null)
                        response.Content = new StringContent(modelMessage.Message.Replace("The Background agent is not configured, please configure the background agent. before Enable this feature.", "Blank value").Replace("{\"WelcomeMessage\":\"", "").Replace("\"}", ""));

                    return response;
                }
            }

            // The stored DataPath row is read once here and used both to decide whether the
            // pre-check runs and in the IsServiceStarted comparison below.
            var checkDataPath = this._hcConfigurationsTransection.GetHcConfigurationByKey("", "DataPath");

            var updateResponse = false;

            // HERE WILL VERIFY EXISTING DAT PATH.
            if (settings.ConfigurationItems.Any(x => x.Key == ConfigurationKeys.DataPath))
            {
                {
                    // This 400 response is built ahead of time and only returned if the
                    // pre-dependency test reports a problem.
                    var response = new HttpResponseMessage(HttpStatusCode.BadRequest);

                    var modelMessage = MessageHelper.GetMessage(579);

                    // and check existing value exist in db and if it does then there is no need to check dat path
                    if (!(settings.ConfigurationItems.Any(x => x.Key == ConfigurationKeys.DataPath) && checkDataPath.Value != ""))
                    {
                        //Call validate configuration...
                        var preCheck = this._hcConfigurationsTransection.PerfromPreDepedencTestsForConfiguration(settings.ConfigurationItems.First(x => x.Key == ConfigurationKeys.DataPath).Value);

                        // This point is reached only when the stored DataPath value is empty,
                        // because the outer branch already guarantees a submitted DataPath item;
                        // any non-empty text from the pre-dependency test counts as a failure.
                        if (!string.IsNullOrEmpty(preCheck))
                        {
                            // Message 579 is formatted with the trimmed failure text, then
                            // unwrapped like the others.
                            modelMessage = MessageHelper.GetMessage(579, preCheck.Trim());

                            if (modelMessage != null && modelMessage.Message != null)
                                response.Content = new StringContent(modelMessage.Message.Replace("{\"WelcomeMessage\":\"", "").Replace("\"}", ""));

                            return response;
                        }

                        // Marks that the submitted path passed its pre-check and must be saved to
                        // the background agent once the remaining checks pass.
                        updateResponse = true;
                    }
                }

                foreach (var configurationItemInputDto in settings.ConfigurationItems.Where(x => x.Key == ConfigurationKeys.IsServiceStarted))
                {
                    // Each submitted IsServiceStarted value is compared with the stored DataPath
                    // value; on a mismatch the reply text lists the before and after values on
                    // separate lines.
                    if (configurationItemInputDto.Value != checkDataPath.Value)
                    {
                        var response = new HttpResponseMessage(HttpStatusCode.BadRequest);

                        var modelMessage = MessageHelper.GetMessage(579);

                        if (modelMessage != null && modelMessage.Message != null)
                            response.Content = new StringContent(modelMessage.Message.Replace("The Background agent is not configured, please configure the background agent. before Enable this feature.", "Not same Data Path" + Environment.NewLine + "Before change" + Environment.NewLine + checkDataPath.Value + Environment.NewLine + " New data path" + Environment.NewLine + configurationItemInputDto.Value).Replace("{\"WelcomeMessage\":\"", "").Replace("\"}", ""));

                        return response;
                    }
                }

                if (updateResponse)
                {// now update bg agent configurations...

                    // Saved only when the pre-check ran and passed, and before the configuration
                    // rows are written below.
                    this._controlServersTransaction.SaveDatPath(settings.ConfigurationItems.First(x => x.Key == ConfigurationKeys.DataPath).Value);
                }
            }

            // A null or empty item list skips the write, but the current settings are still
            // returned.
            if (settings.ConfigurationItems != null && settings.ConfigurationItems.Count > 0)
            {
                // Each item is copied into a new input object holding only Key, Value and UserId
                // before it is mapped to HCConfigDTO, so no other input fields reach the mapping.
                var serverSettings =
                    this.Mapper.Map<IEnumerable<HCConfigDTO>>(
                        settings.ConfigurationItems.Select(
                            configurationItemInputDto => new ConfigurationItemInputDto
                            {
                                Key = configurationItemInputDto.Key,
                                Value = configurationItemInputDto.Value,
                                UserId = configurationItemInputDto.UserId
                            }));

                // Writes are scoped to the session's organization.
                this._hcConfigurationsTransection.UpdateConfigurations(serverSettings, this.SessionHandler.OrganizationId);
            }
            
            // The reply comes from the GET action, so it reflects the stored rows and also goes
            // through that action's View permission check.
            return GetDisplaySettings();
        }

        [HttpGet]
        [Route("virtulization-web-console")]
        public HttpResponseMessage GetVmWebSetting()
        {
            if (!this._userPermTransaction.IsUserHasPermission(Sections.MasterServerSettings, SectionPermission.View))
                return this.Request.CreateErrorResponse(HttpStatusCode.Forbidden, CommonConstants.UserHasNotPermissionMsg);

            // Only rows in the VWebConsole section are returned in the list.
            var serverConfiguration = this.Mapper.Map<IEnumerable<ConfigurationItemDto>>(this._hcConfigurationsTransection.GetAll().Where(a => a.Section == SectionName.VWebConsole));
            // The allowed IP list is read separately by key and returned as WhiteIps.
            var vWebIps = this._hcConfigurationsTransection.GetHcConfigurationByKey("", ConfigurationKeys.VmWebIps);

            return this.Request.CreateResponse(HttpStatusCode.OK, new { ServerConfiguration = serverConfiguration, WhiteIps = vWebIps.Value });
        }

        // POST settings/virtulization-web-console
        [HttpPost]
        [ValidateModel]
        [Audit("DisplaySettings", "UpdateVmWebSetting", "settings.UserId", "")]
        [Route("virtulization-web-console")]
        public HttpResponseMessage UpdateVmWebSetting(ConfigurationItemsInputDto settings)
        {
            if (!this._userPermTransaction.IsUserHasPermission(Sections.MasterServerSettings, SectionPermission.Update))
                return this.Request.CreateErrorResponse(HttpStatusCode.Forbidden, CommonConstants.UserHasNotPermissionMsg);

            // Same write pattern as display settings, without any pre-checks.
            if (settings.ConfigurationItems != null && settings.ConfigurationItems.Count > 0)
            {
                var serverSettings =
                    this.Mapper.Map<IEnumerable<HCConfigDTO>>(
                        settings.ConfigurationItems.Select(
                            configurationItemInputDto => new ConfigurationItemInputDto
                            {
                                Key = configurationItemInputDto.Key,
                                Value = configurationItemInputDto.Value,
                                UserId = configurationItemInputDto.UserId
                            }));

                this._hcConfigurationsTransection.UpdateConfigurations(serverSettings, this.SessionHandler.OrganizationId);
            }

            // Returns the stored state through the GET action, which checks View as well.
            return GetVmWebSetting();
        }

        #region Exchange Hybrid setting

        [Route("~/exchange-hybrid-settings")]
        [HttpGet]
        public HttpResponseMessage GetExchangeHybridSettings()
        {
            if (!this._userPermTransaction.IsUserHasPermission(Sections.MasterServerSettings, SectionPermission.View))
                return this.Request.CreateErrorResponse(HttpStatusCode.Forbidden, CommonConstants.UserHasNotPermissionMsg);


            // Only rows in the ExchangeHybridSettings section are listed.
            var serverConfiguration = this.Mapper.Map<IEnumerable<ConfigurationItemDto>>(this._hcConfigurationsTransection.GetAll().Where(a => a.Section == SectionName.ExchangeHybridSettings));


            return this.Request.CreateResponse(HttpStatusCode.OK,
                new
                {
                    ServerConfiguration = serverConfiguration
                });
        }

        // PUT exchange-hybrid-settings
        [Route("~/exchange-hybrid-settings")]
        [HttpPut]
        [Audit("DisplaySettings", "UpdateExchangeHybridSettings", "", "")]
        [ValidateModel]
        public HttpResponseMessage UpdateExchangeHybridSettings(ConfigurationItemsInputDto settings)
        {
            if (!this._userPermTransaction.IsUserHasPermission(Sections.MasterServerSettings, SectionPermission.Update))
                return this.Request.CreateErrorResponse(HttpStatusCode.Forbidden, CommonConstants.UserHasNotPermissionMsg);

            if (settings.ConfigurationItems != null && settings.ConfigurationItems.Count > 0)
            {
                var serverSettings =
                    this.Mapper.Map<IEnumerable<HCConfigDTO>>(
                        settings.ConfigurationItems.Where(x => x.Key == "S1" || x.Key == "S2" || x.Key == "O1" || x.Key == "O2").Select(
                            configurationItemInputDto => new ConfigurationItemInputDto
                            {
                                Key = configurationItemInputDto.Key,
                                Value = configurationItemInputDto.Value,
                                UserId = configurationItemInputDto.UserId
                            }));

                this._hcConfigurationsTransection.UpdateConfigurations(serverSettings, this.SessionHandler.OrganizationId);
            }

            return GetExchangeHybridSettings();
        }

        #endregion

        [Route("~/third-party-apps")]
        [HttpGet]
        public HttpResponseMessage GetThirdPartyAppsConf()
        {
            // Rows of the ThirdPartyApp section; only their keys are looked at below.
            var configurations = this._hcConfigurationsTransection.GetAll().Where(a => a.Section == SectionName.ThirdPartyApp);
            // Default reply when no row has key "1": an empty name, not installed and no date.
            var thirdPartyAppSettings = new {Name = "", IsInstalled = false, LastUpdatedDate = ""};

            foreach (var hcConfiguration in configurations)
            {
                // A row with key "1" only changes the Name; IsInstalled stays false and
                // LastUpdatedDate stays empty, and no stored value is copied into the reply.
                if (hcConfiguration.Key == "1")
                {
                    thirdPartyAppSettings = new
                                            {
                                                Name = "ClickUp",
                                                IsInstalled = false,
                                                LastUpdatedDate = ""
                                            };
                }
            }

            return this.Request.CreateResponse(HttpStatusCode.OK,
                new
                {
                    ThirdPartyAppSettings = thirdPartyAppSettings
                });
        }

        // PUT third-party-apps
        [Route("~/third-party-apps")]
        [HttpPut]
        [Audit("DisplaySettings", "UpdateThirdPartyAppsConf", "", "")]
        [ValidateModel]
        public HttpResponseMessage UpdateThirdPartyAppsConf(ConfigurationItemsInputDto settings)
        {
            if (!this._userPermTransaction.IsUserHasPermission(Sections.MasterServerSettings, SectionPermission.Update))
                return this.Request.CreateErrorResponse(HttpStatusCode.Forbidden, CommonConstants.UserHasNotPermissionMsg);

            // Writes every submitted item unfiltered, using the same copy-and-map pattern as the
            // other update actions.
            if (settings.ConfigurationItems != null && settings.ConfigurationItems.Count > 0)
            {
                var serverSettings =
                    this.Mapper.Map<IEnumerable<HCConfigDTO>>(
                        settings.ConfigurationItems.Select(
                            configurationItemInputDto => new ConfigurationItemInputDto
                            {
                                Key = configurationItemInputDto.Key,
                                Value = configurationItemInputDto.Value,
                                UserId = configurationItemInputDto.UserId
                            }));

                this._hcConfigurationsTransection.UpdateConfigurations(serverSettings, this.SessionHandler.OrganizationId);
            }

            // Returns the reply built by the GET action.
            return GetThirdPartyAppsConf();
        }

        #region ClickApp

        // PUT third-party-apps/click-app-update
        [Route("~/third-party-apps/click-app-update")]
        [ValidateModel]
        [Audit("DisplaySettings", "UpdateClickApp", "", "")]
        [HttpPut]
        public HttpResponseMessage UpdateClickApp()
        {
            // The ClickApp's install path is the value of its third-party-app row (Key "1").
            var installPath = this._hcConfigurationsTransection.GetHcConfigurationByKey(SectionName.ThirdPartyApp, "1")?.Value;

            // If there is no key "1" row, the null-conditional passes a null install path;
            // whatever the transaction returns is sent back with 200.
            return this.Request.CreateResponse(HttpStatusCode.OK, this._thirdPartyAppTransaction.UpdateClickApp(installPath));
        }

        // PUT third-party-apps/check-click-app-update
        [Route("~/third-party-apps/check-click-app-update")]
        [ValidateModel]
        [Audit("DisplaySettings", "CheckClickAppUpdate", "", "")]
        [HttpPut]
        public HttpResponseMessage CheckClickAppUpdate()
        {
            // Checks for updates on behalf of the current user's id and returns the transaction's
            // result unchanged with 200.
            return this.Request.CreateResponse(HttpStatusCode.OK, this._thirdPartyAppTransaction.CheckClickAppUpdate(this.UserId));
        }

        #endregion
    }
}
