using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;

namespace BRARENEX.Workflow.Apis.Helpers
{
    /// <summary>
    /// The machine the API runs on: its address, and its IIS websites through IIS's command line
    /// (appcmd). Where IIS is not installed (here the API is served by fastcgi-mono behind nginx)
    /// no website is found and none is deleted.
    /// </summary>
    public static class WebHelper
    {
        public static string GetWorkStationIp() =>
            Dns.GetHostAddresses(Dns.GetHostName()).FirstOrDefault(x => x.AddressFamily == AddressFamily.InterNetwork)?.ToString();

        public static bool IsWebsiteAlreadyExists(string siteName) =>
            !string.IsNullOrEmpty(siteName) && AppCmd("list site \"" + siteName + "\"").Trim().Length > 0;

        public static void DeleteWebsite(string siteName)
        {
            if (IsWebsiteAlreadyExists(siteName))
            {
                AppCmd("delete site \"" + siteName + "\"");
            }
        }

        public static void DeleteWebsite(int siteId) => DeleteWebsite(AppCmd("list site /id:" + siteId + " /text:name").Trim());

        /// <summary>The output of appcmd with the arguments; empty when IIS is not installed.</summary>
        private static string AppCmd(string arguments)
        {
            var appCmd = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.System), "inetsrv", "appcmd.exe");
            if (!File.Exists(appCmd))
            {
                return "";
            }
            using (var process = Process.Start(new ProcessStartInfo(appCmd, arguments) { UseShellExecute = false, RedirectStandardOutput = true }))
            {
                var output = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                return output;
            }
        }
    }
}
