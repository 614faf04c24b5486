using System.Configuration;

namespace BRARENEX.Workflow.Apis
{
    /// <summary>The API's own settings (appSettings) under the names the routes read.</summary>
    public static class AppContext
    {
        public static AppContextConfig Config { get; } = new AppContextConfig();
    }

    public class AppContextConfig
    {
        /// <summary>The name the notifications give the panel (appSetting PortalName).</summary>
        public string PortalName => ConfigurationManager.AppSettings["PortalName"] ?? "BRARENEX";
        /// <summary>The address prefix of a contact made for a mailbox migration (appSetting MigPrefix; none here).</summary>
        public string MigPrefix => ConfigurationManager.AppSettings["MigPrefix"] ?? "";
    }
}
