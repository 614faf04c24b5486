/*
 * Serves one read-only endpoint that lists cluster configurations for a server role taken from the
 * route, optionally narrowed by a platform from the query string. The constructor stores injected
 * transaction objects. The action builds a search DTO for the cluster transaction and returns its
 * result with status 200.
 */
using System.Net;
using System.Net.Http;
using System.Web;
using System.Web.Http;
using BRARENEX.Workflow.Apis.Attributes.Filters;
using BRARENEX.Workflow.Apis.Models.ClusterConfigurations;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;

namespace BRARENEX.Workflow.Apis.Controllers
{
    [RoutePrefix("panel-configuration")]
    [ValidateRights]
    public class PanelConfigurationController : BaseController
    {
        private readonly IHcConfigurationsTransaction _hcConfigurationsTransecation;
        private readonly IClusterConfigurationsTransaction _clusterConfigurationTransaction;

        public PanelConfigurationController(IHcConfigurationsTransaction hcConfigurationsTransection,
            IClusterConfigurationsTransaction clusterConfigurationTransaction,
            IServersTransaction serversTransection)
        {
            _hcConfigurationsTransecation = hcConfigurationsTransection;
            _clusterConfigurationTransaction = clusterConfigurationTransaction;
        }

        [HttpGet]
        [Route("{serverRoleType}", Name = "GetPanelConfigurations")]
        public HttpResponseMessage GetPanelConfigurations(string serverRoleType, string platform = "")
        {
            // An omitted or empty platform becomes null rather than an empty string, so the search
            // gets no platform filter. For example, GET panel-configuration/web gives RoleName web
            // and PlatformName null.
            var configurations = _clusterConfigurationTransaction.ListCluterConfigurations(new ClusterConfigurationSearchDto { RoleName = serverRoleType, PlatformName = string.IsNullOrEmpty(platform) ? null : platform });
            return Request.CreateResponse(HttpStatusCode.OK, configurations);
        }
    }
}
