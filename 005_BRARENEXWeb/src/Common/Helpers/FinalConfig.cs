using BRARENEX.Web.Common.ServiceClients;
using BRARENEX.Web.Models.Shared;

namespace BRARENEX.Web.Common.Helpers
{
    /// <summary>The panel's own configuration of the third-party apps, kept by the API (third-party-apps).</summary>
    public static class FinalConfig
    {
        /// <summary>
        /// Saves the ClickApp's setting (the API's third-party-app row "1") with the value while the
        /// app is installed, empty otherwise; answers the API's status.
        /// </summary>
        public static StatusModel SaveLocalString(bool installed, string value)
        {
            return new DisplaySettingsServiceClient().UpdateThirdPartyAppsConf(new[] { new ConfigurationItemInputModel { SystemName = "1", Value = installed ? value : "" } });
        }
    }
}
