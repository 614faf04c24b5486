/*
 * Serves the server-roles list and role statistics by passing query values to injected server
 * transactions and wrapping each result with the base controller's CreateResponseMessage.
 */
using BRARENEX.Workflow.Apis.Attributes.Filters;
using BRARENEX.Workflow.Apis.Models.Shared;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;
using System.Net.Http;
using System.Web.Http;

namespace BRARENEX.Workflow.Apis.Controllers
{
    /// <summary>
    /// Both actions sit under the Server-Roles prefix and carry the class-level ValidateRights
    /// filter.
    /// </summary>
    [RoutePrefix("Server-Roles")]
    [ValidateRights]
    public class RolesController : BaseController
    {
        private readonly IServersTransaction _serversTransaction;
        private readonly IServersTransaction _serverRolesTransaction;

        public RolesController(IServersTransaction rolesTransaction, IServersTransaction serverRolesTransaction)
        {
            _serversTransaction = rolesTransaction;
            _serverRolesTransaction = serverRolesTransaction;
        }

        /// <summary>
        /// This method is used to get Server Roles
        /// </summary>
        [Route("", Name = "GetRoles")]
        [HttpGet]
        public HttpResponseMessage GetRoles([FromUri]string rolesType = "", string roleName = "", bool clusterEnabled = false)
        {
            // Null query values become empty strings, so GetRolesNew never receives null;
            // clusterEnabled is false when omitted.
            return CreateResponseMessage(_serverRolesTransaction.GetRolesNew(rolesType ?? "", roleName ?? "", clusterEnabled));
        }

        /// <summary>
        /// This method is used to get Server Roles stats
        /// </summary>
        [ValidateModel]
        [Route("stats")]
        [HttpGet]
        public HttpResponseMessage GetAllStats()
        {
            // Stats are requested with a fresh StatsSearchDto, so no request values reach
            // ListStats.
            return CreateResponseMessage(_serversTransaction.ListStats(new StatsSearchDto()));
        }

    }
}
