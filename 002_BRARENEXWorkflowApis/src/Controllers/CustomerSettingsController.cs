/*
 * Exposes HTTP endpoints for reading and saving a customer's dedicated-server settings and load
 * balancer settings. Dedicated-server settings can be addressed by user or by server. Each
 * endpoint hands its work to the injected customer-setting transaction and returns the result in a
 * 200 response. Before saving, the two dedicated-server save actions compare a configured
 * ConditionalApiUserId string with the inherited ConditionalApiUserId value. The by-user save may
 * swap the route user for that value. The by-server save may overwrite the value with the server
 * owner's id.
 */
using BRARENEX.Common.Helpers;
using BRARENEX.Web.Models.CustomerSettings;
using BRARENEX.Workflow.Apis.Attributes.Filters;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;
using Newtonsoft.Json;
using System.Net;
using System.Net.Http;
using System.Web.Http;

namespace BRARENEX.Workflow.Apis.Controllers
{
    /// <summary>
    /// CRUD opertions on customer settings
    /// </summary>
    [ValidateRights]
    [RoutePrefix("customer-settings")]
    public class CustomerSettingsController : BaseController
    {
        /// <summary>
        /// Performs all reads and writes of the settings; every action delegates to it.
        /// </summary>
        private readonly ICustomerSettingTransaction _customerSettingTransaction;
        private readonly IUserPermissionsTransaction _userPermTransaction;
        /// <summary>
        /// Used only by the by-server save, to find the owner of the server.
        /// </summary>
        private readonly IServersTransaction _serversTransaction;


        /// <summary>
        /// The transactions are supplied from outside and kept for the lifetime of the controller
        /// instance.
        /// </summary>
        public CustomerSettingsController(ICustomerSettingTransaction customerSettingTransaction, IUserPermissionsTransaction userPermTransaction, IServersTransaction serversTransaction)
        {
            _serversTransaction = serversTransaction;
            _customerSettingTransaction = customerSettingTransaction;
            _userPermTransaction = userPermTransaction;
        }

        /// <summary>
        ///  Save dedicated server settings by user id
        /// </summary>
        /// <param name="userId"></param>
        /// <param name="input"></param>
        /// <returns></returns>
        [Route("{userId:int:min(1)}/dedicated-server/byuser")]
        [HttpPost]
        [ValidateModel]
        [Audit("CustomerSettings", "AddDedicatedServerSetting", "userId", "")]
        public HttpResponseMessage SaveDedicatedServerSettingByUser(int userId, DedicatedServerSettingsDto input)
        {
            var conditionalApiUserId = 0;
            // If the configured text is not a valid integer, TryParse leaves the local at 0, so
            // the comparison below runs against 0.
            int.TryParse(ConfigurationHelper.ConditionalApiUserId, out conditionalApiUserId);

            // If the configured value is "5" and ConditionalApiUserId is 7, the values differ and
            // the save runs for user 7 instead of the route id. If both are 5, the route id is
            // kept.
            if (conditionalApiUserId != ConditionalApiUserId)
            {
                userId = ConditionalApiUserId;
            }
            var data = _customerSettingTransaction.SaveDedicatedServerSettingByUser(userId, input);
            return Request.CreateResponse(HttpStatusCode.OK, data);
        }

        /// <summary>
        /// Save dedicated server settings by specific server
        /// </summary>
        /// <param name="serverId"></param>
        /// <param name="input"></param>
        /// <returns></returns>
        [Route("{serverId:int:min(1)}/dedicated-server/byserver")]
        [HttpPost]
        [ValidateModel]
        [Audit("CustomerSettings", "AddDedicatedServerSetting", "serverId", "")]
        public HttpResponseMessage SaveDedicatedServerSettingByServer(int serverId, DedicatedServerSettingsDto input)
        {
            var conditionalApiUserId = 0;
            int.TryParse(ConfigurationHelper.ConditionalApiUserId, out conditionalApiUserId);
            // This uses the same configured-value comparison as the by-user save. Here it adjusts
            // ConditionalApiUserId rather than a local id.
            if (conditionalApiUserId != ConditionalApiUserId)
            {
               // The server is looked up with the current ConditionalApiUserId, and its OwnerId is
               // taken from the result.
               int userId = _serversTransaction.GetServerById(serverId, ConditionalApiUserId).OwnerId;
                // An owner id of 0 leaves ConditionalApiUserId unchanged. An owner of 12 sets it
                // to 12.
                if(userId!= 0)
                {
                    ConditionalApiUserId = userId;
                }
            }
            // The save receives only the server id and the body.
            var data =  _customerSettingTransaction.SaveDedicatedServerSettingByServer(serverId, input);
            return Request.CreateResponse(HttpStatusCode.OK, data);
        }

        /// <summary>
        ///  Get dedicated server settings by user id
        /// </summary>
        /// <param name="userId"></param>
        /// <returns></returns>
        [Route("{userId:int:min(1)}/dedicated-server/byuser")]
        [HttpGet]
        public HttpResponseMessage GetDedicatedServerSettingsByUser(int userId)
        {
            // The route's min(1) constraint means ids below 1 never reach this action, and such a
            // request gets no match from the route.
            return Request.CreateResponse(HttpStatusCode.OK, _customerSettingTransaction.GetDedicatedServerSettingsByUser(userId));
        }

        /// <summary>
        /// Get dedicated server settings by specific server
        /// </summary>
        /// <param name="serverId"></param>
        /// <returns></returns>
        [Route("{serverId:int:min(1)}/dedicated-server/byserver")]
        [HttpGet]
        public HttpResponseMessage GetDedicatedServerSettingsByServer(int serverId)
        {
            return Request.CreateResponse(HttpStatusCode.OK, _customerSettingTransaction.GetDedicatedServerSettingsByServer(serverId));
        }

        /// <summary>
        /// Load balancer restrictions 
        ///  i.e. total number of instances are allowed for each instance type 
        /// </summary>
        /// <param name="userId"></param>
        /// <param name="input"></param>
        /// <returns></returns>
        [Route("{userId:int:min(1)}/load-balancer-settings")]
        [HttpPost]
        [ValidateModel]
        [Audit("CustomerSettings", "AddLoadBalancerSetting", "input.UserId", "")]
        public HttpResponseMessage SaveLoadBalancerSetting(int userId, LoadBalancerSettingDto input)
        {
            // Only the body is passed to the save. The audit attribute reads its key from
            // input.UserId, not from the route userId.
            return Request.CreateResponse(HttpStatusCode.OK, _customerSettingTransaction.SaveLoadBalancerSetting(input));
        }

        /// <summary>
        ///  Load balancer restrictions 
        /// i.e. total number of instances are allowed for each instance type
        /// </summary>
        /// <param name="userId"></param>
        /// <returns></returns>
        [Route("{userId}/load-balancer-settings")]
        [HttpGet]
        public HttpResponseMessage GetLoadBalancerSettings(int userId)
        {
            // This route has no int or min(1) constraint, so zero or negative ids reach the
            // transaction. A non-numeric segment cannot bind to the int parameter.
            return Request.CreateResponse(HttpStatusCode.OK, _customerSettingTransaction.GetLoadBalancerSettings(userId));
        }
    }
}
