using System.Configuration;

namespace BRARENEX.Workflow.Apis.Global
{
    /// <summary>The API's settings that the mail-contact routes read (appSettings).</summary>
    public static class AppConfig
    {
        /// <summary>Whether the routes write their trace lines (appSetting IsTrace, off when absent).</summary>
        public static bool IsTrace => bool.TryParse(ConfigurationManager.AppSettings["IsTrace"], out var trace) && trace;
    }

    /// <summary>The routes' trace lines, written through System.Diagnostics.Trace.</summary>
    public static class Trace
    {
        public static void WriteIf(bool condition, string message) => System.Diagnostics.Trace.WriteLineIf(condition, message);
    }

    /// <summary>The message of a refused API user.</summary>
    public static class HcApiUserConstants
    {
        public const string InsufficientPermissions = "Insufficient permissions";
    }

    /// <summary>The modules a right is checked in.</summary>
    public enum Modules
    {
        Exchange
    }

    /// <summary>The rights a route asks for in a module.</summary>
    public enum Permissions
    {
        View,
        Create,
        Edit,
        Delete
    }
}
