/*
 * Exposes HTTP endpoints for virtualization servers and failover clusters. Each action passes its
 * bound input to an injected transaction object and returns that object's HttpResponseMessage
 * unchanged. Virtualization-server actions use the virtualization-server transaction, and
 * failover-cluster actions use the failover-cluster transaction. This controller makes only two
 * kinds of checks itself: the ServerId guard on the two listing actions and the integer route
 * constraints on ids.
 */
using BRARENEX.Workflow.Apis.Attributes.Filters;
using BRARENEX.Workflow.Apis.Models.FailoverCluster;
using BRARENEX.Workflow.Apis.Models.VirtualizationServer;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;
using BRARENEX.Workflow.Apis.Utilities;
using System.Net;
using System.Net.Http;
using System.Web.Http;

namespace BRARENEX.Workflow.Apis.Controllers
{
    /// <summary>
    /// Every action in this class runs the rights filter. All routes sit under this prefix except
    /// the inspect-disk route, which opts out with "~/".
    /// </summary>
    [RoutePrefix("virtualization-server")]
    [ValidateRights]
    public class VirtualizationServerController : BaseController
    {
        private readonly IVirtualizationServerTransaction _webServerTransaction;
        private readonly IServersTransaction _serversTransaction;
        private readonly IServerInfoTransaction _serverInfoTransaction;
        private readonly IEndpointsTransaction _endpointTransaction;
        private readonly IFailoverClusterTransaction _failoverClusterTransaction;

        public VirtualizationServerController(IVirtualizationServerTransaction webServerTransaction,
            IServersTransaction serversTransaction, IServerInfoTransaction serverInfoTransaction, 
            IEndpointsTransaction endpointTransaction,
             IFailoverClusterTransaction failoverClusterTransaction)
        {
            _webServerTransaction = webServerTransaction;
            _serversTransaction = serversTransaction;
            _serverInfoTransaction = serverInfoTransaction;
            _endpointTransaction = endpointTransaction;
            _failoverClusterTransaction = failoverClusterTransaction;

        }

        /// <summary>
        /// The model is validated before the transaction is called. The audit attribute is given
        /// the path to the submitted ServerAddress.
        /// </summary>
        [ValidateModel]
        [Audit("VirtualizationServer", "CheckConnection", "", "virtualizationServerDto.ServerAddress")]
        [HttpPost]
        [Route("Connect")]
        public HttpResponseMessage CheckConnection(VirtualizationServerDto virtualizationServerDto)
        {
            return _webServerTransaction.CheckConnection(virtualizationServerDto);
        }

        /// <summary>
        /// The DTO is bound from the query string because of [FromUri].
        /// </summary>
        [Route("virtual-switches", Name = "ListVirtualSwitches")]
        [HttpGet]
        public HttpResponseMessage ListVirtualSwitches([FromUri] VirtualizationServerDto virtualizationServerDto)
        {
            // Rejects a ServerId of zero or below with 400 before any transaction work. For
            // example, a query that sets other fields but omits serverId leaves it at its default
            // of 0 and stops here.
            if (virtualizationServerDto.ServerId <= 0)
                return ErrorResponse.GenerateErrorResponse(HttpStatusCode.BadRequest, "Bad request", Request);

            return _webServerTransaction.ListVirtualSwitches(virtualizationServerDto);
        }

        [Route("data-stores", Name = "ListDataStores")]
        [HttpGet]
        public HttpResponseMessage ListDataStores([FromUri] VirtualizationServerDto virtualizationServerDto)
        {
            // Uses the same guard as the virtual-switch listing, so both list calls need a
            // positive ServerId.
            if (virtualizationServerDto.ServerId <= 0)
                return ErrorResponse.GenerateErrorResponse(HttpStatusCode.BadRequest, "Bad request", Request);
            return _webServerTransaction.ListDataStores(virtualizationServerDto);
        }

        /// <summary>
        /// The leading "~/" drops the class prefix, so this action is served at
        /// virtualization/os-templates/{id}/inpect-disk. The min(1) constraint means an id of 0 or
        /// below does not match this route at all.
        /// </summary>
        [Route("~/virtualization/os-templates/{osTemplateId:int:min(1)}/inpect-disk", Name = "GetInspectDisk")]
        [HttpGet]
        public HttpResponseMessage GetInspectDisk(int osTemplateId)
        {
            return _webServerTransaction.GetInspectDisk(osTemplateId);
        }

        [Route("failover-clusters")]
        [HttpGet]
        public HttpResponseMessage GetAllFailoverCluster([FromUri] FailoverCluterSearchDto searchDto)
        {
            return _failoverClusterTransaction.GetAllFailoverCluster(searchDto);

        }


        /// <summary>
        /// The min(1) constraint keeps non-positive ids from reaching the transaction.
        /// </summary>
        [Route("failover-cluster/{failoverClusterId:int:min(1)}")]
        [HttpGet]
        public HttpResponseMessage GetFailoverServerDeatils(int failoverClusterId)
        {
            return _failoverClusterTransaction.GetFailoverServerDeatils(failoverClusterId);
        }

        [ValidateModel]
        [Audit("VirtualizationServer", "AddFailoverCluster", "", "input.DisplayName")]
        [HttpPost]
        [Route("failover-cluster")]
        public HttpResponseMessage AddFailoverCluster(FailoverCluterDto input)
        {
            return _failoverClusterTransaction.AddFailoverCluster(input);
        }

        [ValidateModel]
        [Audit("VirtualizationServer", "DeleteFailoverCluster", "", "failoverClsuterId")]
        [HttpDelete]
        [Route("failover-cluster/{failoverClsuterId:int:min(1)}")]
        public HttpResponseMessage DeleteFailoverCluster(int failoverClsuterId)
        {

            return _failoverClusterTransaction.DeleteFailoverCluster(failoverClsuterId);
        }


        [ValidateModel]
        [Audit("VirtualizationServer", "CheckFailoverConnection", "", "input.CluserIp")]
        [HttpPost]
        [Route("failover-cluster/connect")]
        public HttpResponseMessage CheckFailoverConnection(FailoverClusterCredsDto input)
        {
            return _failoverClusterTransaction.CheckFailoverConnection(input);
        }


    }
}
