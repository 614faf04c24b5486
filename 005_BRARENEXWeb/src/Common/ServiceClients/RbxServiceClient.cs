using System.Collections.Generic;
using System.Linq;
using BRARENEX.Web.Models.Diagnostic;

namespace BRARENEX.Web.Common.ServiceClients
{
    /// <summary>
    /// Servers for the server backup (Rbx) pages.
    /// </summary>
    public class RbxServiceClient : ServiceClientBase
    {
        /// <summary>
        /// The servers as the API lists them (GET diagnostic/servers-info): one item per server
        /// (name, status, address) in the answer's item groups.
        /// </summary>
        public List<DiagnosticItemDetailModel> ListRbxServers()
        {
            var servers = GetAsJsonAndDeserialize<ListDiagnosticItemsModel>("diagnostic/servers-info");
            return servers == null ? new List<DiagnosticItemDetailModel>() : servers.DiagnosticItems.SelectMany(g => g.Items).ToList();
        }
    }
}
