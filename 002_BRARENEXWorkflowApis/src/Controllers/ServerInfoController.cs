/*
 * Exposes server and Windows service operations over ASP.NET Web API by forwarding each request to
 * one of two injected transactions and turning the result, or any exception, into an HTTP
 * response. GetServerInfo first looks up an RDP server record through the servers transaction. It
 * copies that record's address and credentials, plus the caller's paging values, into a
 * SessionInformation, then asks the server-info transaction for session data. Each service action
 * has two routes, with and without a server address segment; without it, serverIp stays an empty
 * string and is passed on unchanged. Every transaction call except GetSystemInformation carries
 * ClientInfo.CacheToken.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Web.Http;
using Autofac;
using Autofac.Integration.WebApi;
using BRARENEX.Workflow.Apis.Attributes.Filters;
using BRARENEX.Workflow.Apis.Models.ServerInfo;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;

namespace BRARENEX.Workflow.Apis.Controllers
{
    /// <summary>
    /// These attributes apply to every action in the class; GetSystemInformation also carries
    /// AllowAnonymous.
    /// </summary>
    [RoutePrefix("server-info")]
    [ValidateRights]
    public class ServerInfoController : BaseController
    {
        #region Constructor(s)

        private readonly IServerInfoTransaction _serverInfoTransaction;
        private readonly IServersTransaction _serversTransaction;

        /// <summary>
        /// Stores both transactions exactly as supplied; no action creates its own.
        /// </summary>
        public ServerInfoController(IServerInfoTransaction serverInfoTransaction, IServersTransaction serversTransaction)
        {
            _serverInfoTransaction = serverInfoTransaction;
            _serversTransaction = serversTransaction;
        }

        #endregion

        /// <summary>
        /// The empty template maps this action to GET on the bare server-info prefix, and FromUri
        /// binds the query string into ServerInfoDto.
        /// </summary>
        [Route("", Name = "GetServerInfo")]
        [HttpGet]
        public HttpResponseMessage GetServerInfo([FromUri] ServerInfoDto serverInfo)
        {
            try
            {
                // The server is resolved from the address the client sent, and the record's own
                // ServerIp, not the raw input, is used below.
                var server = _serversTransaction.GetRdpServer(ClientInfo.CacheToken, serverInfo.ServerIp);

                // Credentials come only from the stored server record, while Limit and Offset come
                // from the request, so the client supplies paging but never RDP credentials.
                var sessionInformation = new SessionInformation()
                {
                    ServerIp = server.ServerIp,
                    UsernameRdp = server.UsernameRdp,
                    PasswordRdp = server.PasswordRdp,
                    Limit = serverInfo.Limit,
                    Offset = serverInfo.Offset
                };

                var dto = _serverInfoTransaction.GetServerSessionInformation(ClientInfo.CacheToken, sessionInformation);
                // The object overload of CreateResponse answers 200 with a content-negotiated
                // body.
                return ControllerContext.Request.CreateResponse(dto);
            }
            catch (Exception exception)
            {
                // Any failure, including a failed server lookup above, is turned into a response
                // by the base class instead of escaping the action.
                return HandleException(exception);
            }
        }

        /// <summary>
        /// The leading tilde makes this route ignore the class prefix, so it is served at
        /// /system-info.
        /// </summary>
        [AllowAnonymous]
        [Route("~/system-info", Name = "GetSystemInformation")]
        [HttpGet]
        public HttpResponseMessage GetSystemInformation()
        {
            try
            {
                // No cache token is passed, so this call does not use the caller's client
                // information.
                var response = _serverInfoTransaction.GetSystemInformation();
                return ControllerContext.Request.CreateResponse(response);
            }
            catch (Exception exception)
            {
                return HandleException(exception);
            }
        }

        /// <summary>
        /// A request to system-services with no address segment binds serverIp to its default empty
        /// string, and that value reaches the transaction unchanged.
        /// </summary>
        [Route("{serverIp}/system-services")]
        [Route("system-services")]
        [HttpGet]
        public HttpResponseMessage GetAllSystemServices(string serverIp = "")
        {
            try
            {
                var dto = _serverInfoTransaction.GetAllSystemServices(ClientInfo.CacheToken, serverIp);
                // The list result goes through CreateListResponse rather than the plain
                // CreateResponse used for single objects.
                return ControllerContext.Request.CreateListResponse(dto);
            }
            catch (Exception exception)
            {
                return HandleException(exception);
            }
        }

        /// <summary>
        /// The last Audit argument, serviceInfo.ServiceName, is a string that spells this action's
        /// parameter name, so renaming the parameter leaves that string out of step.
        /// </summary>
        [Route("system-services/start")]
        [Route("{serverIp}/system-services/start")]
        [Audit("ServerInfo", nameof(StartSystemService), "", "serviceInfo.ServiceName")]
        [HttpPut]
        [ValidateModel]
        public HttpResponseMessage StartSystemService(UpdateSystemServiceDto serviceInfo, string serverIp = "")
        {
            try
            {
                // Start, stop, pause, continue and restart receive the whole DTO, while the
                // start-type setters below receive only its ServiceName.
                _serverInfoTransaction.StartSystemService(ClientInfo.CacheToken, serverIp, serviceInfo);
                // Success answers 200 with no body; nothing from the transaction is returned.
                return ControllerContext.Request.CreateResponse(HttpStatusCode.OK);
            }
            catch (Exception exception)
            {
                return HandleException(exception);
            }
        }

        /// <summary>
        /// The two route templates are listed in the opposite order from the other actions.
        /// </summary>
        [Route("{serverIp}/system-services/stop")]
        [Route("system-services/stop")]
        [Audit("ServerInfo", nameof(StopSystemService), "", "serviceInfo.ServiceName")]
        [HttpPut]
        [ValidateModel]
        public HttpResponseMessage StopSystemService(UpdateSystemServiceDto serviceInfo, string serverIp = "")
        {
            try
            {
                // Stops the named service, or whatever the transaction does with it, on the server
                // picked by serverIp.
                _serverInfoTransaction.StopSystemService(ClientInfo.CacheToken, serverIp, serviceInfo);
                return ControllerContext.Request.CreateResponse(HttpStatusCode.OK);
            }
            catch (Exception exception)
            {
                return HandleException(exception);
            }
        }

        [Route("system-services/pause")]
        [Route("{serverIp}/system-services/pause")]
        [Audit("ServerInfo", nameof(PauseSystemService), "", "serviceInfo.ServiceName")]
        [HttpPut]
        [ValidateModel]
        public HttpResponseMessage PauseSystemService(UpdateSystemServiceDto serviceInfo, string serverIp = "")
        {
            try
            {
                // Pause and continue follow the same two-route, audit and validation pattern as
                // start and stop.
                _serverInfoTransaction.PauseSystemService(ClientInfo.CacheToken, serverIp, serviceInfo);
                return ControllerContext.Request.CreateResponse(HttpStatusCode.OK);
            }
            catch (Exception exception)
            {
                return HandleException(exception);
            }
        }

        [Route("system-services/continue")]
        [Route("{serverIp}/system-services/continue")]
        [Audit("ServerInfo", nameof(ContinueSystemService), "", "serviceInfo.ServiceName")]
        [HttpPut]
        [ValidateModel]
        public HttpResponseMessage ContinueSystemService(UpdateSystemServiceDto serviceInfo, string serverIp = "")
        {
            try
            {
                _serverInfoTransaction.ContinueSystemService(ClientInfo.CacheToken, serverIp, serviceInfo);
                return ControllerContext.Request.CreateResponse(HttpStatusCode.OK);
            }
            catch (Exception exception)
            {
                return HandleException(exception);
            }
        }

        [Route("system-services/restart")]
        [Route("{serverIp}/system-services/restart")]
        [Audit("ServerInfo", nameof(RestartSystemService), "", "serviceInfo.ServiceName")]
        [HttpPut]
        [ValidateModel]
        public HttpResponseMessage RestartSystemService(UpdateSystemServiceDto serviceInfo, string serverIp = "")
        {
            try
            {
                // A restart is a single transaction call, so the controller does not order a stop
                // and a start itself.
                _serverInfoTransaction.RestartSystemService(ClientInfo.CacheToken, serverIp, serviceInfo);
                return ControllerContext.Request.CreateResponse(HttpStatusCode.OK);
            }
            catch (Exception exception)
            {
                return HandleException(exception);
            }
        }

        [Route("system-services/manual")]
        [Route("{serverIp}/system-services/manual")]
        [Audit("ServerInfo", nameof(SetServiceStatusManual), "", "serviceInfo.ServiceName")]
        [HttpPut]
        [ValidateModel]
        public HttpResponseMessage SetServiceStatusManual(UpdateSystemServiceDto serviceInfo, string serverIp = "")
        {
            try
            {
                // Only ServiceName is forwarded, so any other fields bound into the DTO are
                // ignored by this action.
                _serverInfoTransaction.SetServiceStatusManual(ClientInfo.CacheToken, serverIp, serviceInfo.ServiceName);
                return ControllerContext.Request.CreateResponse(HttpStatusCode.OK);
            }
            catch (Exception exception)
            {
                return HandleException(exception);
            }
        }

        [Route("system-services/automatic")]
        [Route("{serverIp}/system-services/automatic")]
        [Audit("ServerInfo", nameof(SetServiceStatusAutomatic), "", "serviceInfo.ServiceName")]
        [HttpPut]
        [ValidateModel]
        public HttpResponseMessage SetServiceStatusAutomatic(UpdateSystemServiceDto serviceInfo, string serverIp = "")
        {
            try
            {
                // As with the manual setting, only ServiceName reaches the transaction.
                _serverInfoTransaction.SetServiceStatusAutomatic(ClientInfo.CacheToken, serverIp, serviceInfo.ServiceName);
                return ControllerContext.Request.CreateResponse(HttpStatusCode.OK);
            }
            catch (Exception exception)
            {
                return HandleException(exception);
            }
        }

        [Route("system-services/disable")]
        [Route("{serverIp}/system-services/disable")]
        [Audit("ServerInfo", nameof(SetServiceStatusDisable), "", "serviceInfo.ServiceName")]
        [HttpPut]
        [ValidateModel]
        public HttpResponseMessage SetServiceStatusDisable(UpdateSystemServiceDto serviceInfo, string serverIp = "")
        {
            try
            {
                // The disabled setting follows the same single-name call and empty-body 200
                // response as the other two setters.
                _serverInfoTransaction.SetServiceStatusDisable(ClientInfo.CacheToken, serverIp, serviceInfo.ServiceName);
                return ControllerContext.Request.CreateResponse(HttpStatusCode.OK);
            }
            catch (Exception exception)
            {
                return HandleException(exception);
            }
        }
    }
}
