using System.Collections.Generic;
using System.Linq;
using BRARENEX.Web.Models.Databases;
using BRARENEX.Web.Models.Servers;
using Newtonsoft.Json.Linq;

namespace BRARENEX.Web.Common.ServiceClients
{
    /// <summary>Databases and their SQL instances (databases routes).</summary>
    public class DatabaseServiceClient : ServiceClientBase
    {
        /// <summary>
        /// The SQL instances assigned to the user (databases/panel-users/{id}/assigned-instances)
        /// on the server role named, as servers.
        /// </summary>
        public T GetAdDbInstanceByConnectedServerId<T>(int studioId, int serverRoleId, int orchTypeId, string providerCode) where T : DatabaseApiResponse, new()
        {
            using (var response = HttpRequest.GetAsync("databases/panel-users/" + studioId + "/assigned-instances").Result)
            {
                var result = new T { StatusCode = response.StatusCode, Models = new List<ServerModel>() };
                if (response.IsSuccessStatusCode)
                {
                    result.Models = (JObject.Parse(response.Content.ReadAsStringAsync().Result)["SqlInstancesToUsers"] ?? new JArray())
                        .Where(x => serverRoleId == 0 || (int)x["ServerRoleId"] == serverRoleId)
                        .Select(x => new ServerModel { ServerId = (int)x["ServerId"], ServerName = (string)x["ServerName"] }).ToList();
                }
                return result;
            }
        }
    }
}
