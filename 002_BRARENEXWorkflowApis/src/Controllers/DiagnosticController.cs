using System.Net.Http;
using System.Web.Http;
using BRARENEX.Common.Constants;
using BRARENEX.Workflow.Apis.Attributes.Filters;
using BRARENEX.Workflow.Apis.Structure;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;

namespace BRARENEX.Workflow.Apis.Controllers
{
    /// <summary>
    /// ValidateRights applies to every action in this controller.
    /// </summary>
    [ValidateRights]
    [RoutePrefix("diagnostic")]
    public class DiagnosticController : BaseController
    {
        private readonly IDiagnosticTransaction _diagnosticTransaction;
        private readonly IServersTransaction _serversTransaction;

        /// <summary>
        /// Both transactions come from the dependency resolver; neither is used by any action yet.
        /// </summary>
        public DiagnosticController(IDiagnosticTransaction diagnosticTransaction,
            IServersTransaction serversTransaction)
        {
            _diagnosticTransaction = diagnosticTransaction;
            _serversTransaction = serversTransaction;
        }

        /// <summary>
        /// The int and min(1) constraints mean a zero, negative or non-numeric serverId matches no
        /// route, so this action never runs for such values.
        /// </summary>
        [Route("{serverId:int:min(1)}/general-info")]
        [HttpGet]
        public HttpResponseMessage GetGeneralInfo(int serverId)
        {
            // Returning null from an HttpResponseMessage action gives the client an empty
            // response.
            return null;
        }

        [Route("database-info")]
        [HttpGet]
        public HttpResponseMessage GetDatabaseInfo()
        {
            return null;
        }

        [Route("portalandapi-info")]
        [HttpGet]
        public HttpResponseMessage GetPortalAndApiInfo()
        {
            return null;
        }

        [Route("primaryserver-info")]
        [HttpGet]
        public HttpResponseMessage GetPrimaryServerInfo()
        {
            return null;
        }

        [Route("winservice-info")]
        [HttpGet]
        public HttpResponseMessage GetWinServicesInfo()
        {
            return null;
        }

        [Route("wcfservice-info")]
        [HttpGet]
        public HttpResponseMessage GetWcfServicesInfo()
        {
            return null;
        }

        [Route("hcport-info")]
        [HttpGet]
        public HttpResponseMessage GetHcPortInfo()
        {
            return null;
        }

        [Route("hccom-info")]
        [HttpGet]
        public HttpResponseMessage GetHcComInfo()
        {
            return null;
        }

        /// <summary>
        /// Route is taskscheduler-info, yet the method shares the name GetPrimaryServerInfo with
        /// the parameterless primaryserver-info action; the two coexist as overloads only because
        /// their parameters differ.
        /// </summary>
        [Route("{serverId:int:min(1)}/taskscheduler-info")]
        [HttpGet]
        public HttpResponseMessage GetPrimaryServerInfo(int serverId)
        {
            return null;
        }

        [Route("servers-info")]
        [HttpGet]
        public HttpResponseMessage GetServersInfo()
        {
            return null;
        }
    }
}
