/*
 * Holds connection details for a database server (provider, server name, address, port, database
 * and admin credentials) plus status inherited from StatusModel, while ConnectivityModel reports
 * connection and availability-group flags.
 */
#region Using Directives

using BRARENEX.Web.Models.Shared;
using System.Web.Mvc;

#endregion Using Directives

namespace BRARENEX.Web.Models.Databases
{
    public class DatabaseBaseModel : StatusModel
    {
        public int ServerId { get; set; }

        public string Provider { get; set; }

        public string ServerName { get; set; }

        public string IpAddress { get; set; }

        public string Port { get; set; }

        public string DatabaseName { get; set; }

        public string AdminName { get; set; }

        /// <summary>
        /// AllowHtml lets MVC model binding accept a password containing markup-like characters
        /// such as '&lt;', which request validation would otherwise reject.
        /// </summary>
        [AllowHtml]
        public string AdminPassword { get; set; }

        public bool SkipUser { get; set; } = true;
        public string DevicePath;
    }

    public class ConnectivityModel : StatusModel
    {
        public bool IsConnected { get; set; } = true;
        public bool IsAvailabilityGroup { get; set; } = true;
    }
}
