using System.Collections.Generic;
using System.Linq;
using BRARENEX.Web.Models.Shared;

namespace BRARENEX.Web.Common.ServiceClients
{
    /// <summary>
    /// The API's settings routes of DisplaySettingsController that the settings pages use: the
    /// Exchange hybrid settings and the third-party apps (the ClickApp's row, key "1").
    /// </summary>
    public class DisplaySettingsServiceClient : ServiceClientBase
    {
        public StatusModel UpdateExchangeHybridSettings(IEnumerable<ConfigurationItemInputModel> items)
        {
            return CallStatus("PUT exchange-hybrid-settings", new { ConfigurationItems = items.ToList() });
        }

        public StatusModel UpdateThirdPartyAppsConf(IEnumerable<ConfigurationItemInputModel> items)
        {
            return CallStatus("PUT third-party-apps", new { ConfigurationItems = items.ToList() });
        }
    }
}
