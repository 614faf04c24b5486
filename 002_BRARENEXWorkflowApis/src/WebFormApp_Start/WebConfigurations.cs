using System.Configuration;

namespace BRARENEX.Workflow.Apis.WebFormApp_Start
{
    /// <summary>The settings of the panel's web configuration site (appSettings).</summary>
    public class WebConfigurations
    {
        public static WebConfigurations Default { get; } = new WebConfigurations();

        /// <summary>The IIS website name of the configuration site (appSetting ConfigWebsiteName; none set here).</summary>
        public string ConfigWebsiteName => ConfigurationManager.AppSettings["ConfigWebsiteName"];
    }
}
