using System.Configuration;

namespace BRARENEX.Web.Common.Configuration
{
    /// <summary>The file-transfer servers that hold exported PST files (appSettings; empty is this machine).</summary>
    public static class Settings
    {
        public static string FileTransferServerPublic => ConfigurationManager.AppSettings["FileTransferServerPublic"];
        public static string FileTransferServerPrivate => ConfigurationManager.AppSettings["FileTransferServerPrivate"];
    }
}
