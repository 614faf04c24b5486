using System.Collections.Generic;
using System.Linq;
using BRARENEX.Web.Models.Configurations;
using BRARENEX.Web.Models.Shared;

namespace BRARENEX.Web.Common.ServiceClients
{
    /// <summary>
    /// The panel's configuration of the virtual machines' web console (VmController's VM web
    /// setting page): the API's settings/virtulization-web-console route.
    /// </summary>
    public class PanelConfigurationServiceClient : ServiceClientBase
    {
        public PanelConfigurationModel GetPanelConfigurations()
        {
            return CallApi<PanelConfigurationModel>("GET settings/virtulization-web-console", null);
        }

        /// <summary>Each posted pair is a setting (its name and value) of the VM web console.</summary>
        public StatusModel SetPanelConfigurations(Dictionary<string, string> itemValues)
        {
            return CallStatus("POST settings/virtulization-web-console", new { ConfigurationItems = itemValues.Select(i => new ConfigurationItemInputModel { SystemName = i.Key, Value = i.Value }).ToList() });
        }

        /// <summary>The height of a virtual machine chart: the height of the area the page reported, else a plain 300 pixels.</summary>
        public int GetHeightOfChart(int heightOfDiv, int widthOfDiv, string chartArea) => heightOfDiv > 0 ? heightOfDiv : 300;

        /// <summary>The virtual machine charts show the usage hour by hour.</summary>
        public string GetResourceGraphInterval() => Enums.ResourceGraphIntervals.HourlyInterval.ToString();
    }
}
