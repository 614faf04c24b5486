/*
 * Serves HTTP endpoints under "servers" to list, read, add or update, and delete a server's roles,
 * to check database and shared-path connectivity, and to report whether any role of a given name
 * is configured. Most actions copy route values into a call on the roles transaction and pass its
 * result to the base class's CreateResponseMessage. The role-type endpoints all go through one
 * private helper, which reads the role by its server role id, answers 404 when its name has the
 * wrong prefix, and clears its settings. The shared-path check uses the local file system and
 * calls no transaction.
 */
namespace BRARENEX.Workflow.Apis.Controllers
{
    using Attributes.Filters;
    using Common.Constants;
    using BRARENEX.DAL;
    using Models.Databases;
    using Models.ServerRoles;
    using Models.ServerRoles.Dtos;
    using System.Net.Http;
    using System.Web.Http;
    using Transactions.Interfaces;

    [ValidateRights]
    [RoutePrefix("servers")]
    public class ServerRolesController : BaseController
    {
        /// <summary>
        /// Role reads and changes used by most actions here, including the private role-type
        /// helper.
        /// </summary>
        private readonly IServersTransaction _serverRolesTransaction;
        /// <summary>
        /// Used only by CheckConnectivity in this controller.
        /// </summary>
        private readonly IDatabasesTransaction _databasesTransaction;
        private readonly IVirtualizationServerTransaction _virtualizationServerTransaction;
        private readonly IServerResourcesReportTransaction _serverResourcesReportTransaction;
        private readonly IOrganizationTransaction _organizationTransaction;

        public ServerRolesController(IServersTransaction serverRolesTransaction,
                                         IDatabasesTransaction databasesTransaction,
                                         IVirtualizationServerTransaction virtualizationServerTransaction = null,
                                         IServerResourcesReportTransaction serverResourcesReportTransaction = null,
                                         IOrganizationTransaction organizationTransaction = null)
        {
            _serverRolesTransaction = serverRolesTransaction;
            _databasesTransaction = databasesTransaction;
            _virtualizationServerTransaction = virtualizationServerTransaction;
            _serverResourcesReportTransaction = serverResourcesReportTransaction;
            _organizationTransaction = organizationTransaction;
        }

        /// <summary>
        /// The int:min(1) constraint means a zero, negative or non-numeric id does not match this
        /// route at all, so the action is never reached for it.
        /// </summary>
        [Route("{serverId:int:min(1)}/roles", Name = "GetServerRoles"), HttpGet]
        public HttpResponseMessage GetServerRoles(int serverId)
        {
            return CreateResponseMessage(_serverRolesTransaction.GetAllServerRoles(serverId));
        }

        [Audit("ServerRoles", "DeleteServerRole", "roleId", "")]
        [Route("{serverId:int:min(1)}/roles/{roleId:int:min(1)}"), HttpDelete]
        public HttpResponseMessage DeleteServerRole(int serverId, int roleId)
        {
            // The caller's ApiUserId goes to the transaction along with both route ids.
            return CreateResponseMessage(_serverRolesTransaction.DeleteServerRole(serverId, roleId, ApiUserId));
        }

        [Route("{serverId:int:min(1)}/roles/{roleId:int:min(1)}", Name = "GetServerRoleDetails"), HttpGet]
        public HttpResponseMessage GetServerRoleDetails(int serverId, int roleId)
        {
            return CreateResponseMessage(_serverRolesTransaction.GetServerRoleDetails(serverId, roleId));
        }

        [Audit("ServerRoles", "AddUpdateServerRole", "", ""), ValidateModel]
        [Route("{serverId:int:min(1)}/roles/{roleId:int:min(1)}"), HttpPost]
        public HttpResponseMessage AddUpdateServerRole(int serverId, int roleId, Models.ServerRoles.ServerRoleDto input)
        {
            // The server id from the route replaces whatever ServerId the body carried, so a body
            // cannot direct the change at another server; roleId is passed separately and is not
            // copied into the DTO.
            input.ServerId = serverId;
            return CreateResponseMessage(_serverRolesTransaction.AddUpdateServerRole(input, roleId, input.RoleName));
        }

        [Route("{serverId:int:min(1)}/roles/Database/Connect"), HttpGet]
        public HttpResponseMessage CheckConnectivity(int serverId, [FromUri] DatabaseBaseDto databaseManager)
        {
            // With no matching query values, FromUri binding can leave the parameter null, so an
            // empty DTO is used and only the route's server id is filled in.
            databaseManager = databaseManager ?? new DatabaseBaseDto();
            databaseManager.ServerId = serverId;
            return CreateResponseMessage(_databasesTransaction.CheckConnectivity(databaseManager));
        }

        /// <summary>
        /// This route segment is a server role id, not a server id, even though it shares the
        /// "servers" prefix; the helper looks the role up by that id alone.
        /// </summary>
        [Route("{serverRoleId:int:min(1)}/weblimitedrole", Name = "GetWebServerLimitedRoleProperties"), HttpGet]
        public HttpResponseMessage GetWebServerLimitedRoleProperties(int serverRoleId)
        {
            return LimitedRoleProperties(serverRoleId, "Web");
        }

        [Route("{serverRoleId:int:min(1)}/office365role", Name = "GetOffice365ServerLimitedRoleProperties"), HttpGet]
        public HttpResponseMessage GetOffice365ServerLimitedRoleProperties(int serverRoleId)
        {
            return LimitedRoleProperties(serverRoleId, "Office365");
        }

        [Route("{serverRoleId:int:min(1)}/sharepointrole", Name = "GetSharePointServerLimitedRoleProperties"), HttpGet]
        public HttpResponseMessage GetSharePointServerLimitedRoleProperties(int serverRoleId)
        {
            return LimitedRoleProperties(serverRoleId, ServerRoleNames.SharePoint);
        }

        [Route("{serverRoleId:int:min(1)}/exchangerole", Name = "GetExchangeServerLimitedRoleProperties"), HttpGet]
        public HttpResponseMessage GetExchangeServerLimitedRoleProperties(int serverRoleId)
        {
            return LimitedRoleProperties(serverRoleId, ServerRoleNames.Exchange);
        }


        /// <summary>
        /// A null model or an empty path gives 409 Conflict without touching the disk;
        /// Directory.Exists also returns false when the path exists but cannot be read, so that
        /// case gets 409 too.
        /// </summary>
        [Route("exchangerole/uncconnection", Name = "CheckSahredNetworkPathConnectivity"), HttpGet]
        public HttpResponseMessage CheckSahredNetworkPathConnectivity([FromUri] UncModel model)
        {
            // The share is looked for from this server, as the panel itself reaches it.
            return !string.IsNullOrEmpty(model?.SharedNetworkPath) && System.IO.Directory.Exists(model.SharedNetworkPath)
                ? CreateStatusResponse(System.Net.HttpStatusCode.OK, "connected")
                : CreateStatusResponse(System.Net.HttpStatusCode.Conflict, "the shared network path cannot be reached");
        }

        [Route("{serverRoleId:int:min(1)}/skyperole", Name = "GetSkypeServerLimitedRoleProperties"), HttpGet]
        public HttpResponseMessage GetSkypeServerLimitedRoleProperties(int serverRoleId)
        {
            return LimitedRoleProperties(serverRoleId, ServerRoleNames.Lync);
        }

        [Route("{serverRoleId:int:min(1)}/activedirectoryrole", Name = "GetActiveDirectoryLimitedRoleProperties"), HttpGet]
        public HttpResponseMessage GetActiveDirectoryLimitedRoleProperties(int serverRoleId)
        {
            return LimitedRoleProperties(serverRoleId, ServerRoleNames.ActiveDirectory);
        }

        [Route("{serverRoleId:int:min(1)}/virtualizationrole", Name = "GetVirtualizationLimitedRoleProperties"), HttpGet]
        public HttpResponseMessage GetVirtualizationLimitedRoleProperties(int serverRoleId)
        {
            return LimitedRoleProperties(serverRoleId, ServerRoleNames.HyperV);
        }

        [Route("roles/{roleName}/configured", Name = "IsRoleConfigured"), HttpGet]
        public HttpResponseMessage IsRoleConfigured(string roleName)
        {
            // The first argument is left empty so the lookup is by role name alone.
            var roles = _serverRolesTransaction.GetRolesNew("", roleName);
            // On success the body is just true or false, true when at least one role came back; a
            // failed lookup is returned as the transaction produced it.
            return roles.Success ? CreateHttpResponse(System.Net.HttpStatusCode.OK, roles.Roles.Count > 0) : CreateResponseMessage(roles);
        }

        /// <summary>
        /// The role of a server (by its server role id) when it is of the type named (a role name
        /// beginning so), without its settings; 404 otherwise.
        /// </summary>
        private HttpResponseMessage LimitedRoleProperties(int serverRoleId, string roleType)
        {
            // The one-argument overload takes the server role id with no server id.
            var role = _serverRolesTransaction.GetServerRoleDetails(serverRoleId);
            // The prefix test runs only on success, so a failed lookup falls through and is
            // returned as is. A null RoleName becomes "", which fails any non-empty prefix and
            // gives 404. For example, roleType "Web" accepts "WebServer" and "webfarm", because
            // the match ignores case, but rejects "IIS Web".
            if (role.Success && !(role.RoleName ?? "").StartsWith(roleType, System.StringComparison.OrdinalIgnoreCase))
            {
                return CreateStatusResponse(System.Net.HttpStatusCode.NotFound, roleType + " server role not found");
            }
            // Settings are cleared on every path that reaches here, including a failed lookup, so
            // these endpoints never return them.
            role.Settings = null;
            return CreateResponseMessage(role);
        }
    }
}
