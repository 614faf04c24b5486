/*
 * Lists a directory's domain controllers by handing the server address, host and credentials to
 * ActiveDirectoryServiceClient.
 */
using BRARENEX.Web.Models.ActiveDirectory;

namespace BRARENEX.Web.Common.ServiceClients
{
    /// <summary>The Active Directory pages' call of this client: a directory's domain controllers.</summary>
    public partial class ServersServiceClient
    {
        public DomainControllerListModel GetActiveDirectoryDomainControllers(string serverIp, string serverType, string hostName, string userName, string userPassword)
        {
            // hostName is passed as the DomainController setting.
            return new ActiveDirectoryServiceClient().GetActiveDirectoryDomainControllers(new ActiveDirectorySettingsModel
            {
                ServerIp = serverIp,
                DomainController = hostName,
                ADAdmin = userName,
                ADAdminPassword = userPassword
            });
        }
    }
}
