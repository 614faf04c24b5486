/*
 * Exposes HTTP endpoints under "control-servers" for adding, reading, listing and updating control
 * servers and their credentials, and for listing unlicensed and provisioning servers. Each action
 * hands its input to the control servers transaction and turns the returned result into a response
 * through GetHttpResponseMessageFromResult from BaseController. The class-level ValidateRights
 * filter covers every action, while the add and update actions also carry ValidateModel and Audit.
 * Only the full listing rewrites its input, setting the company id from the current user before
 * searching.
 */
using System.Net.Http;
using System.Web.Http;
using BRARENEX.Workflow.Apis.Attributes.Filters;
using BRARENEX.Workflow.Apis.Models.ControlServers;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;

namespace BRARENEX.Workflow.Apis.Controllers
{
    [RoutePrefix("control-servers")]
    [ValidateRights]
    public class ControlServersController : BaseController
    {
        private readonly IControlServersTransaction _controlserversTransaction;
        private readonly IServerResourcesReportTransaction _serverresourceTransaction;
        private readonly IUserPermissionsTransaction _userPermTransaction;
        private readonly IEndpointsTransaction _endpointTransaction;
        
        /// <summary>
        /// Receives the transactions by injection and stores three of them in the readonly fields.
        /// </summary>
        public ControlServersController(IControlServersTransaction controlserversTransaction, 
                                IUserPermissionsTransaction userPermTransaction,IEndpointsTransaction endpointTransaction)
        {
            _controlserversTransaction = controlserversTransaction;
            _userPermTransaction = userPermTransaction;
            _endpointTransaction = endpointTransaction;
        }

        [ValidateModel]
        [HttpPost]
        [Route("")]
        [Audit("ControlServers", "AddControlServer", "", "input.SystemName")]
        public HttpResponseMessage AddControlServer(ControlServerDto input)
        {
            // Both outcomes of the ProductCode check make the same AddControlServer call, so the
            // DTO reaches the transaction unchanged.
            return string.IsNullOrEmpty(input.ProductCode) ? GetHttpResponseMessageFromResult(_controlserversTransaction.AddControlServer(input)) : GetHttpResponseMessageFromResult(_controlserversTransaction.AddControlServer(input));
            
        }

        /// <summary>
        /// The int:min(1) constraint means ids of zero or below never match this route.
        /// </summary>
        [HttpGet]
        [Route("{controlserverId:int:min(1)}", Name = "GetControlServerDetails")]
        public HttpResponseMessage GetControlServerDetails(int controlserverId)
        {
            return GetHttpResponseMessageFromResult(_controlserversTransaction.GetControlServerDetails(controlserverId));
        }

        [HttpGet]
        [Route("", Name = "GetAllControlServers")]
        public HttpResponseMessage GetAllControlServers([FromUri]ControlServersSearchDto searchDto)
        {
            
            // When no query string values bind, searchDto can arrive null, so an empty search
            // object is used instead.
            searchDto = searchDto ?? new ControlServersSearchDto();
            // Any CompanyId sent by the client is replaced with the caller's company, so the
            // listing is limited to that company.
            searchDto.CompanyId = HCUser.CompanyId;
           return GetHttpResponseMessageFromResult(_controlserversTransaction.GetAllControlServers(searchDto)); 
            
        }

        /// <summary>
        /// The literal "unlicensed" segment cannot be taken for the int-constrained id route.
        /// </summary>
        [Route("unlicensed", Name = "GetAllLicensingControlServers")]
        [HttpGet]
        public HttpResponseMessage GetAllLicensingControlServers()
        {

            return GetHttpResponseMessageFromResult(_controlserversTransaction.GetAllLicensingControlServers());            
        }

        /// <summary>
        /// Credentials are updated on their own sub-route, separate from the general update at the
        /// bare id route.
        /// </summary>
        [Route("{controlserverId:int:min(1)}/credential")]
        [ValidateModel]        
        [HttpPut]
        [Audit("ControlServers", "UpdateControlServerCredentials", "controlserverId", "")]
        public HttpResponseMessage UpdateControlServerCredentials(int controlserverId, ControlServerCredentialsUpdateDto credentialsUpdate)
        {
            return GetHttpResponseMessageFromResult(_controlserversTransaction.ControlServerCredentialsUpate(controlserverId, credentialsUpdate));
        }
        
        [Route("{controlserverId:int:min(1)}")]
        [HttpPut]
        [Audit("ControlServers", "UpdateControlServer", "controlserverId", "controlserverUpdate.SystemName")]
        [ValidateModel]
        public HttpResponseMessage UpdateControlServer(int controlserverId, ControlServerUpdateDto controlserverUpdate)
        {
            return GetHttpResponseMessageFromResult(_controlserversTransaction.UpdateControlServer(controlserverId, controlserverUpdate));
        }


        [HttpGet]
        [Route("provisioning-servers", Name = "GetProvisioningServers")]
        public HttpResponseMessage GetProvisioningServers([FromUri]ProvisioningServersSearchDto serversSearch)
        {
            // The bound search object is passed on exactly as received.
            return GetHttpResponseMessageFromResult(_controlserversTransaction.GetProvisioningServers(serversSearch));
        }
    }
}
