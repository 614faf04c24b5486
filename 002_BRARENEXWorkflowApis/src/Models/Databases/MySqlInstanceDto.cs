/*
 * Describes one database server instance by host name, install path, address, port, administrator
 * name and server role.
 */
using BRARENEX.Workflow.Apis.Attributes.Validation;

namespace BRARENEX.Workflow.Apis.Models.Databases
{
    public class MySqlInstanceDto
    {
        public string ServerName { get; set; }

        public string InstallPath { get; set; }

        [IPAddress]
        public string IpAddress { get; set; }

        public string Port { get; set; }

        public string AdministratorName { get; set; }

        public int ServerRoleId { get; set; }

        /// <summary>
        /// Defaults to true, so a new instance counts as selected unless set to false.
        /// </summary>
        public bool IsSelected { get; set; } = true;
    }
}
