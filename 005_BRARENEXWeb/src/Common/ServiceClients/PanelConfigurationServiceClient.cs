using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace BRARENEX.Web.Common.ServiceClients
{
    /// <summary>The panel's virtual machine settings (the API's settings/virtulization-web-console) and the sizes of the machine charts.</summary>
    public class PanelConfigurationServiceClient : ServiceClientBase
    {
        /// <summary>The chart's height: the height of the area the page reported, else a plain 300 pixels.</summary>
        public int GetHeightOfChart(int heightOfDiv, int widthOfDiv, string chartArea) => heightOfDiv > 0 ? heightOfDiv : 300;

        /// <summary>The charts show the usage hour by hour.</summary>
        public string GetResourceGraphInterval() => Enums.ResourceGraphIntervals.HourlyInterval.ToString();

        public JObject GetPanelConfigurations() => CallApi<JObject>("GET settings/virtulization-web-console", null);

        public void SetPanelConfigurations(Dictionary<string, string> itemValues) => CallApi<JObject>("PUT settings/virtulization-web-console", itemValues);
    }
}
