/*
 * Keeps the Windows and Linux role names as single semicolon-separated strings, so callers split
 * on ';' to get the individual roles.
 */
namespace BRARENEX.Workflow.Apis.Helper.Enums
{
    public class RolesEnum
    {
        public static string WindowsRoles = "Active_Directory_Domain_Services;Application_Server;DHCP_Server;DNS_Server;Exchange_Server;Fax_Server;File_And_Storage_Services;HyperV;Network_Controller;Network_Policy_And_Access_Services;Print_And_Document_Services;Remote_Access;Remote_Desktop_Services;Web_Server_IIS";
        public static string LinuxRoles = "Remote;Streaming;WebServer";
    }
}
