using System.Collections.Generic;

namespace BRARENEX.Web.Models.ThirdPartyApps
{
    /// <summary>The third-party apps' settings as posted by their page (by setting name).</summary>
    public class ClickAndInstallAppsModel
    {
        public Dictionary<string, string> ClickAndInstallAppsSettings { get; set; } = new Dictionary<string, string>();
    }
}
