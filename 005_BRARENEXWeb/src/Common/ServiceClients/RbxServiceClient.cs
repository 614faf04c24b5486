using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace BRARENEX.Web.Common.ServiceClients
{
    /// <summary>
    /// Servers for the server backup (Rbx) pages.
    /// </summary>
    public class RbxServiceClient : ServiceClientBase
    {
        /// <summary>
        /// The servers as the API lists them (GET diagnostic/servers-info), one object of fields each.
        /// </summary>
        public List<JObject> ListRbxServers()
        {
            return GetAsJsonAndDeserialize<List<JObject>>("diagnostic/servers-info") ?? new List<JObject>();
        }
    }
}
