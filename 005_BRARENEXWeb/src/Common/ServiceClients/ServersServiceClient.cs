using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using BRARENEX.Web.Models.Diagnostic;
using BRARENEX.Web.Models.Providers;
using BRARENEX.Web.Models.Servers;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace BRARENEX.Web.Common.ServiceClients
{
    /// <summary>
    /// Servers of the servers pages, through the API: a server is a control server (control-servers
    /// routes) and its roles are those of servers/{id}/roles; the combos read the roles configured on
    /// servers (Server-Roles). The activeDirectoryId arguments name the signed-in user, whom the API
    /// knows from the session's token.
    /// </summary>
    public partial class ServersServiceClient : ServiceClientBase
    {
        public const string NoUsageRoute = "The API has no route for a server's memory and processor usage";

        public T GetServerById<T>(int serverId) where T : ServerApiResponse, new()
        {
            var response = Call<T>(HttpMethod.Get, "control-servers/" + serverId, null, out var body);
            if (response.IsSuccess)
            {
                response.Model = ToModel(body);
                response.Model.ServerRoles = GetServerRoles(serverId);
            }
            return response;
        }

        /// <summary>The servers whose name and IP hold the search's, a page of them.</summary>
        public T GetServersByFilter<T>(ServersSearchModel server) where T : ServersApiResponse, new()
        {
            var response = Servers<T>("control-servers?SystemName=" + Uri.EscapeDataString(server.ServerName ?? "") + "&ServerIp=" + Uri.EscapeDataString(server.ServerIp ?? ""));
            response.TotalRecords = response.TotalRecordCount = response.Models.Count;
            if (server.PageSize > 0)
            {
                response.Models = response.Models.Skip(Math.Max(server.CurrentPage - 1, 0) * server.PageSize).Take(server.PageSize).ToList();
            }
            return response;
        }

        /// <summary>
        /// Records the server (adds it when its ServerId is 0, else updates it and its credential),
        /// then configures the roles it names.
        /// </summary>
        public T AddServerDetailApi<T>(ServerModel serverModel) where T : ServerApiResponse, new()
        {
            T response;
            JToken body;
            var server = new { SystemName = serverModel.ServerName, ServerIp = serverModel.ServerIp, Domain = serverModel.Domain, UserName = serverModel.UserName, Password = serverModel.Password };
            if (serverModel.ServerId == 0)
            {
                response = Call<T>(HttpMethod.Post, "control-servers", server, out body);
            }
            else
            {
                response = Call<T>(HttpMethod.Put, "control-servers/" + serverModel.ServerId, server, out body);
                if (response.IsSuccess && !string.IsNullOrEmpty(serverModel.UserName))
                {
                    response = Call<T>(HttpMethod.Put, "control-servers/" + serverModel.ServerId + "/credential", new { serverModel.UserName, serverModel.Password }, out _);
                }
                body = null;
            }
            response.Model = serverModel;
            if (!response.IsSuccess)
            {
                return response;
            }
            if (body != null)
            {
                serverModel.ServerId = (int)body["Id"];
            }
            if (serverModel.Roles != null && serverModel.Roles.Count > 0)
            {
                var roles = SaveAddServerRolesApi<T>(serverModel);
                roles.Model = serverModel;
                return roles;
            }
            return response;
        }

        /// <summary>
        /// Configures on the server each role the model names that it does not have yet (server role
        /// id 0; one it has keeps its settings); 206 with the failures when some fail.
        /// </summary>
        public T SaveAddServerRolesApi<T>(ServerModel serverModel) where T : ServerApiResponse, new()
        {
            var errors = new List<string>();
            foreach (var role in (serverModel.Roles ?? new List<KeyValuePair<int, int>>()).Where(x => x.Value == 0))
            {
                var added = Call<T>(HttpMethod.Post, "servers/" + serverModel.ServerId + "/roles/" + role.Key, new { Settings = "" }, out _);
                if (!added.IsSuccess)
                {
                    errors.Add("role " + role.Key + ": " + added.ErrorMessage);
                }
            }
            return new T
            {
                Model = serverModel,
                IsSuccess = errors.Count == 0,
                StatusCode = errors.Count == 0 ? HttpStatusCode.OK : HttpStatusCode.PartialContent,
                ErrorMessage = string.Join("; ", errors)
            };
        }

        /// <summary>How many servers have a name that begins with the one given.</summary>
        public int GetServerAutoGenearte(string osName)
        {
            return Servers<ServersApiResponse>("control-servers?SystemName=" + Uri.EscapeDataString(osName)).Models.Count(x => (x.ServerName ?? "").StartsWith(osName, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>What the agent of the recorded server of that IP tells of its machine.</summary>
        public T GetServerInfoApi<T>(int activeDirectoryId, string serverIp, string platform, string userName, string userPassword) where T : ServerApiResponse, new()
        {
            var response = Call<T>(HttpMethod.Get, "server-info?ServerIp=" + Uri.EscapeDataString(serverIp ?? ""), null, out var body);
            if (response.IsSuccess)
            {
                response.Model = new ServerModel
                {
                    ServerIp = serverIp,
                    ServerName = (string)body["MachineName"],
                    HostName = (string)body["MachineName"],
                    OsName = (string)body["OperatingSystem"],
                    OsType = platform,
                    UserName = userName,
                    ManageMethod = "MANUAL"
                };
            }
            else
            {
                response.StatusCode = HttpStatusCode.BadRequest;
            }
            return response;
        }

        /// <summary>The servers of the combo boxes: those of the provider (the servers with its role, e.g. Amazon), every recorded server for none.</summary>
        public T GetServerCombo<T>(int activeDirectoryId, bool configuredOnly, string platform, string roleType = "", Provider provider = Provider.Other,
            bool isConfiguredOnly = false, bool isRepo = false, int providerId = 0) where T : ServersApiResponse, new()
        {
            return provider == Provider.Other ? Servers<T>("control-servers") : GetAllServersCombo<T>(activeDirectoryId, provider.ToString(), true, provider.ToString(), configuredOnly);
        }

        /// <summary>The servers with a role whose name holds "Dns".</summary>
        public T GetDnsServerCombo<T>(int activeDirectoryId) where T : ServerApiResponse, new()
        {
            return RoleServers<T>("Dns");
        }

        /// <summary>The servers with a role whose name holds "Mail".</summary>
        public T GetMailServerCombo<T>(int activeDirectoryId) where T : ServerApiResponse, new()
        {
            return RoleServers<T>("Mail");
        }

        /// <summary>The servers the role of that name is configured on (every server when none is named).</summary>
        public T GetAllServersCombo<T>(int activeDirectoryId, string serverRole, bool isComboBox, string providerName, bool configuredOnly) where T : ServersApiResponse, new()
        {
            if (string.IsNullOrEmpty(serverRole))
            {
                return Servers<T>("control-servers");
            }
            var response = Call<T>(HttpMethod.Get, "Server-Roles?roleName=" + Uri.EscapeDataString(serverRole), null, out var body);
            response.Models = response.IsSuccess
                ? body["Roles"].GroupBy(x => (int)x["ServerId"]).Select(x => new ServerModel { ServerId = x.Key, ServerName = (string)x.First()["ServerName"], ProjectAssigned = "0" }).ToList()
                : new List<ServerModel>();
            response.TotalRecords = response.TotalRecordCount = response.Models.Count;
            return response;
        }

        /// <summary>The last check of the server's agent, as the diagnostic page makes it (null when the server is not listed).</summary>
        public T GetAuditInformation<T>(int userId, int serverId, int logType) where T : ServersApiResponse, new()
        {
            var server = GetServerById<ServerApiResponse>(serverId);
            var response = Call<T>(HttpMethod.Get, "diagnostic/servers-info", null, out var body);
            if (response.IsSuccess && server.IsSuccess)
            {
                var item = body.ToObject<ListDiagnosticItemsModel>().DiagnosticItems.SelectMany(x => x.Items).FirstOrDefault(x => x.ComponentName == server.Model.ServerName);
                if (item != null)
                {
                    var now = DateTime.Now;
                    response.Model = new ServerLogModel { OnLogged = now, ChkDatetime = now, ConnResultReason = item.Status == "Reachable" ? "OK" : item.Status, MSIMode = "Manual" };
                }
            }
            return response;
        }

        /// <summary>The API has no route for a server's memory and processor usage: a failed answer saying so.</summary>
        public T GetRamSummaryDetails<T>(int activeDirectoryId, int serverId) where T : ServerApiResponse, new()
        {
            return new T { IsSuccess = false, StatusCode = HttpStatusCode.NotImplemented, ErrorMessage = NoUsageRoute };
        }

        /// <summary>The servers whose licence has expired (control-servers/unlicensed).</summary>
        public T GetServerByCloudId<T>(int activeDirectoryId, ServersSearchModel server) where T : ServersApiResponse, new()
        {
            return Servers<T>("control-servers/unlicensed");
        }

        #region Helpers

        /// <summary>Calls the route and reads the answer's status and JSON body (null when it has none).</summary>
        protected T Call<T>(HttpMethod method, string route, object input, out JToken body) where T : ServersApiResponseBase, new()
        {
            var request = new HttpRequestMessage(method, route);
            if (input != null)
            {
                request.Content = new StringContent(JsonConvert.SerializeObject(input), Encoding.UTF8, "application/json");
            }
            using (var answer = HttpRequest.SendAsync(request).Result)
            {
                var text = answer.Content.ReadAsStringAsync().Result;
                body = Parse(text);
                var message = body is JObject ? (string)(body["Message"] ?? body["ErrorDesc"]) : null;
                return new T { StatusCode = answer.StatusCode, IsSuccess = answer.IsSuccessStatusCode, ErrorMessage = answer.IsSuccessStatusCode ? null : message ?? answer.ReasonPhrase };
            }
        }

        /// <summary>The JSON of an answer; null when it has none or is not JSON (a page of the web server).</summary>
        private static JToken Parse(string text)
        {
            try
            {
                return string.IsNullOrEmpty(text) ? null : JToken.Parse(text);
            }
            catch (JsonReaderException)
            {
                return null;
            }
        }

        private T Servers<T>(string route) where T : ServersApiResponse, new()
        {
            var response = Call<T>(HttpMethod.Get, route, null, out var body);
            response.Models = response.IsSuccess && body?["ControlServers"] != null ? body["ControlServers"].Select(ToModel).ToList() : new List<ServerModel>();
            response.TotalRecords = response.TotalRecordCount = response.Models.Count;
            return response;
        }

        private T RoleServers<T>(string roleName) where T : ServerApiResponse, new()
        {
            var response = Call<T>(HttpMethod.Get, "Server-Roles", null, out var body);
            response.ModelCombo = response.IsSuccess
                ? body["Roles"].Where(x => ((string)x["RoleName"] ?? "").IndexOf(roleName, StringComparison.OrdinalIgnoreCase) >= 0)
                    .GroupBy(x => (int)x["ServerId"]).Select(x => new ServerModel { ServerId = x.Key, ServerName = (string)x.First()["ServerName"] }).ToList()
                : new List<ServerModel>();
            return response;
        }

        /// <summary>Every server role, with the id under which it is configured on the server (0 when it is not).</summary>
        public List<ServerRoleItemModel> GetServerRoles(int serverId)
        {
            var roles = Call<ServerApiResponse>(HttpMethod.Get, "servers/" + serverId + "/roles", null, out var body);
            return roles.IsSuccess
                ? body["ServerRoles"].Select(x => new ServerRoleItemModel { RoleId = (int)x["RoleId"], RoleName = (string)x["RoleName"], ServerRoleId = (int)x["Id"] }).ToList()
                : new List<ServerRoleItemModel>();
        }

        private static ServerModel ToModel(JToken server)
        {
            return new ServerModel
            {
                ServerId = (int)server["Id"],
                ServerName = (string)server["SystemName"],
                ServerIp = (string)server["ServerIp"],
                HostName = (string)server["SystemName"],
                Domain = (string)server["Domain"],
                UserName = (string)server["UserName"],
                OnPremises = true,
                ProjectAssigned = "0"
            };
        }

        #endregion
    }
}
