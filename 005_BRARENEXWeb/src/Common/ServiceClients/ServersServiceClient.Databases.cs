using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using BRARENEX.Common.Constants;
using BRARENEX.Common.ErrorManager;
using BRARENEX.Web.Models.Databases;
using BRARENEX.Web.Models.Servers;
using Newtonsoft.Json.Linq;

namespace BRARENEX.Web.Common.ServiceClients
{
    /// <summary>The SQL server roles that the database page reads (the roles configured on servers, Server-Roles).</summary>
    public partial class ServersServiceClient
    {
        public const string NoServerUsersRoute = "The API has no route that lists a server's panel users with their SQL instances";

        public ServerRoleModel GetServerRole(int serverRoleId)
        {
            return SqlRoles().FirstOrDefault(x => x.Id == serverRoleId);
        }

        /// <summary>The first SQL server role (the API keeps no instance or provider on a role).</summary>
        public ServerRoleModel GetServerRoleByProviderName(string instanceName, string provider)
        {
            return SqlRoles().FirstOrDefault() ?? new ServerRoleModel();
        }

        public List<ServerRoleModel> GetDatabaseServers()
        {
            return SqlRoles();
        }

        /// <summary>A SQL server role when the panel has one, else null.</summary>
        public ServerRoleModel IsSqlServer(string instanceName)
        {
            return SqlRoles().FirstOrDefault();
        }

        public ServerModel GetServerRecord(int serverId)
        {
            return GetServerById<ServerApiResponse>(serverId).Model ?? new ServerModel { ServerId = serverId };
        }

        public ServerModel GetServerIdByProvider(int providerId, string instanceName)
        {
            var role = SqlRoles().FirstOrDefault();
            return role == null ? null : GetServerRecord(role.ServerId ?? 0);
        }

        /// <summary>The API has no such route: no users.</summary>
        public List<ServerUserInstancesModel> GetServerUsers(string serverName, string provider, int serverId)
        {
            return new List<ServerUserInstancesModel>();
        }

        /// <summary>Assigns the user the SQL instance of the role (POST databases/panel-users/{id}/assigned-instances).</summary>
        public bool AssignInstanceToUser(UserInstanceModel userInstance)
        {
            return Call<ServerApiResponse>(HttpMethod.Post, "databases/panel-users/" + userInstance.UserId + "/assigned-instances",
                new { userInstance.UserName, userInstance.ServerRoleId, InstanceName = userInstance.ServerName }, out _).IsSuccess;
        }

        private List<ServerRoleModel> SqlRoles()
        {
            var roles = Call<ServerApiResponse>(HttpMethod.Get, "Server-Roles", null, out var body);
            return roles.IsSuccess
                ? body["Roles"].Where(x => ((string)x["RoleName"] ?? "").IndexOf("SQL", StringComparison.OrdinalIgnoreCase) >= 0)
                    .Select(x => new ServerRoleModel { Id = (int)x["Id"], ServerId = (int)x["ServerId"], Provider = FGScriptDBTypes.MSSQL, InputType = InputTypes.Text }).ToList()
                : new List<ServerRoleModel>();
        }
    }
}
