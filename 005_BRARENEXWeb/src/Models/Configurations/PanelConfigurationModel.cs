using System.Collections.Generic;

namespace BRARENEX.Web.Models.Configurations
{
    /// <summary>The VM web console's settings as the API answers them, with the addresses allowed to reach it.</summary>
    public class PanelConfigurationModel
    {
        public List<PanelConfigurationItemModel> ServerConfiguration { get; set; } = new List<PanelConfigurationItemModel>();

        public string WhiteIps { get; set; }
    }

    public class PanelConfigurationItemModel
    {
        public string SettingName { get; set; }

        public string Value { get; set; }
    }
}
