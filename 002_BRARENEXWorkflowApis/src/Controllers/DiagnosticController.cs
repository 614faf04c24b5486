/*
 * Serves read-only diagnostic checks over HTTP GET under the "diagnostic" prefix. Each action asks
 * the diagnostic transaction for one check's items, either for the given server id or with no
 * argument, and hands them to Reply, which wraps them into a single-group list response. The
 * primary-server route reuses the general-info call with a fixed id of 0, which no numbered route
 * can reach.
 */
using System.Net.Http;
using System.Web.Http;
using BRARENEX.Common.Constants;
using BRARENEX.Workflow.Apis.Attributes.Filters;
using BRARENEX.Workflow.Apis.Models.Diagnostic;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;

namespace BRARENEX.Workflow.Apis.Controllers
{
    /// <summary>
    /// The rights filter sits on the class, so it runs for every action here, including any added
    /// later.
    /// </summary>
    [ValidateRights]
    [RoutePrefix("diagnostic")]
    public class DiagnosticController : BaseController
    {
        private readonly IDiagnosticTransaction _diagnosticTransaction;
        private readonly IServersTransaction _serversTransaction;

        /// <summary>
        /// Both transactions come from the dependency resolver; the actions use the diagnostic one.
        /// </summary>
        public DiagnosticController(IDiagnosticTransaction diagnosticTransaction,
            IServersTransaction serversTransaction)
        {
            _diagnosticTransaction = diagnosticTransaction;
            _serversTransaction = serversTransaction;
        }

        /// <summary>
        /// The min(1) constraint means a request such as /diagnostic/0/general-info or
        /// /diagnostic/-3/general-info matches no route, so id 0 is only reachable through
        /// primaryserver-info.
        /// </summary>
        [Route("{serverId:int:min(1)}/general-info")]
        [HttpGet]
        public HttpResponseMessage GetGeneralInfo(int serverId)
        {
            return Reply(_diagnosticTransaction.GetGeneralInfo(serverId));
        }

        [Route("database-info")]
        [HttpGet]
        public HttpResponseMessage GetDatabaseInfo()
        {
            return Reply(_diagnosticTransaction.GetDatabaseInfo());
        }

        [Route("portalandapi-info")]
        [HttpGet]
        public HttpResponseMessage GetPortalAndApiInfo()
        {
            return Reply(_diagnosticTransaction.GetHcPortalAndApiInfo());
        }

        [Route("primaryserver-info")]
        [HttpGet]
        public HttpResponseMessage GetPrimaryServerInfo()
        {
            // Same transaction call as general-info, but with the id the numbered routes exclude.
            return Reply(_diagnosticTransaction.GetGeneralInfo(PrimaryServer));
        }

        [Route("winservice-info")]
        [HttpGet]
        public HttpResponseMessage GetWinServicesInfo()
        {
            return Reply(_diagnosticTransaction.GetWindowsServicesDetails());
        }

        [Route("wcfservice-info")]
        [HttpGet]
        public HttpResponseMessage GetWcfServicesInfo()
        {
            return Reply(_diagnosticTransaction.GetWorkerServicesDetails());
        }

        [Route("hcport-info")]
        [HttpGet]
        public HttpResponseMessage GetHcPortInfo()
        {
            return Reply(_diagnosticTransaction.GetPortDetails());
        }

        [Route("hccom-info")]
        [HttpGet]
        public HttpResponseMessage GetHcComInfo()
        {
            return Reply(_diagnosticTransaction.GetComComponentsDetail());
        }

        /// <summary>
        /// This overloads the parameterless GetPrimaryServerInfo by name; attribute routing picks
        /// it by its taskscheduler-info template, and it returns task scheduler details for the
        /// given server.
        /// </summary>
        [Route("{serverId:int:min(1)}/taskscheduler-info")]
        [HttpGet]
        public HttpResponseMessage GetPrimaryServerInfo(int serverId)
        {
            return Reply(_diagnosticTransaction.GetTaskSchedulerDetails(serverId));
        }

        [Route("servers-info")]
        [HttpGet]
        public HttpResponseMessage GetServersInfo()
        {
            return Reply(_diagnosticTransaction.GetServerDetails());
        }

        /// <summary>
        /// The control server id that the routes' min(1) constraint never gives: the primary
        /// server, the machine the API runs on.
        /// </summary>
        private const int PrimaryServer = 0;

        /// <summary>
        /// One check's items, answered as the list of item groups that the web client reads, with
        /// the HTTP status the check's code names.
        /// </summary>
        private HttpResponseMessage Reply(DiagnosticItems items)
        {
            // The wrapper copies the check's Code, Success and Message, so the envelope reports
            // the same outcome as its one group; a null result from the transaction would throw
            // here before anything is added.
            var list = new ListDiagnosticItems { Code = items.Code, Success = items.Success, Message = items.Message };
            list.DiagnosticItems.Add(items);
            return CreateResponseMessage(list);
        }
    }
}
