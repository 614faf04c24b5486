/*
 * Describes a user-to-instance pairing for a list or picker. Status fields come from StatusModel,
 * and two read-only labels are built from the server name, instance name and port.
 */
#region

using BRARENEX.Web.Models.Shared;

#endregion

namespace BRARENEX.Web.Models.Databases
{
    public class SqlInstanceToUserModel : StatusModel
    {
        public SqlInstanceToUserModel()
        {
        }

        public int SqlInstanceToUserId { get; set; }
        public int ServerId { get; set; }
        public int UserId { get; set; }
        public string UserName { get; set; }
        public string InstanceIpAddress { get; set; }

        public string InstanceName { get; set; }
        public int ServerRoleId { get; set; }
        /// <summary>Set when the user already has the instance.</summary>
        public bool IsAdded { get; set; }
        public string ServerName { get; set; }
        public string Port { get; set; }
        /// <summary>
        /// Computed on each read. With ServerName "db01" and Port "1433" it gives "db01 (1433)"; a
        /// null part becomes empty text.
        /// </summary>
        public string ServerDisplayName => $"{ServerName} ({Port})";
        /// <summary>
        /// Adds the instance name after an asterisk, for example "db01 * MAIN (1433)".
        /// </summary>
        public string InstanceNameIp => $"{ServerName} * {InstanceName} ({Port})";

    }
}
