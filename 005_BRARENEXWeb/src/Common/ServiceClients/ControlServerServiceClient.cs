using System.Net.Http;
using System.Threading.Tasks;
using System.Runtime.Serialization.Json;
using System.Web.Configuration;
using BRARENEX.Web.Models.ControlServer;
using BRARENEX.Web.Models.Shared;

namespace BRARENEX.Web.Common.ServiceClients
{
    /// <summary>
    /// Each method calls one back-end route (verb and path from WebApiUrls) and blocks on the task's Result, so callers get a
    /// finished model and any failure surfaces as an AggregateException wrapping the inner error.
    /// </summary>
    public class ControlServerServiceClient : ServiceClientBase
    {

        /// <summary>
        /// Get All control servers list
        /// </summary>
        public ControlServersModel ListAllControlServers(ControlServerSearchModel model)
        {
            // The search model is sent as the query of a GET; the route comes from WebApiUrls, so
            // renaming a route there changes every caller.
            Task<ControlServersModel> response = CallPostAsJsonAsyncAndDeserialize<ControlServersModel, ControlServerSearchModel>(WebApiUrls.SearchControlServer, model);
            return response.Result;
        }

        /// <summary>
        /// Get All licensing control servers list
        /// </summary>
        public ControlServersModel ListAllLicensingControlServers()
        {
            // A null body is passed because this route takes no search filter; the type argument
            // object only satisfies the generic signature.
            Task<ControlServersModel> response = CallPostAsJsonAsyncAndDeserialize<ControlServersModel, object>(WebApiUrls.SearchLicensingControlServer, null);
            return response.Result;
        }

        /// <summary>
        /// Get All provisioning servers list
        /// </summary>
        public ControlServers2ProvisioningServersModel ListAllProvisioningServers(ControlServersConfiguredOperationSearchModel model)
        {
            // Uses the same search model type as the configured-operation search but a different
            // route, so the two results are not interchangeable.
            Task<ControlServers2ProvisioningServersModel> response = CallPostAsJsonAsyncAndDeserialize<ControlServers2ProvisioningServersModel, ControlServersConfiguredOperationSearchModel>(WebApiUrls.ConfiguredControlServers, model);
            return response.Result;
        }

        /// <summary>
        /// Add Control server to database
        /// </summary>
        public ControlServerModel AddControlServer(ControlServerModel controlServerDetail)
        {
            // The server returns the stored model, which the caller should use in place of the
            // input for any values the back end fills in.
            Task<ControlServerModel> response = CallPostAsJsonAsyncAndDeserialize<ControlServerModel, ControlServerModel>(WebApiUrls.AddControlServer, controlServerDetail);
            return response.Result;
        }

        /// <summary>
        /// Update Control server to database
        /// </summary>
        public ControlServerModel UpdateControlServer(ControlServerUpdateModel controlServerDetail)
        {
            // The update model is a separate type from the add model, yet the reply comes back as
            // a full ControlServerModel.
            Task<ControlServerModel> response = CallPostAsJsonAsyncAndDeserialize<ControlServerModel, ControlServerUpdateModel>(string.Format(WebApiUrls.UpdateControlServer, controlServerDetail.ControlServerId), controlServerDetail);
            return response.Result;
        }

        /// <summary>
        /// Delete a control server
        /// </summary>
        public StatusModel DeleteControlServer(int controlServerId)
        {
            // The API has no route that deletes a control server: WebApiUrls names none.
            Task<StatusModel> response = CallPostAsJsonAsyncAndDeserialize<StatusModel, int>(WebApiUrls.DeleteControlServer, controlServerId);
            return response.Result;
        }

        /// <summary>
        /// Get Control server detail
        /// </summary>
        public ControlServerModel GetControlServerDetail(int controlServerId)
        {
            // Detail is fetched with a GET, the id a segment of the route.
            Task<ControlServerModel> response = CallPostAsJsonAsyncAndDeserialize<ControlServerModel, int>(WebApiUrls.DetailControlServer, controlServerId);
            return response.Result;
        }

        /// <summary>
        /// Change Password
        /// </summary>
        public StatusModel ChangePassword(ControlServerCredentialsUpdateModel controlServerDetail)
        {
            // Credentials go in the request body as JSON; the reply is only a status, not the
            // updated server.
            Task<StatusModel> response = CallPostAsJsonAsyncAndDeserialize<StatusModel, ControlServerCredentialsUpdateModel>(string.Format(WebApiUrls.UpdateControlServerPassword, controlServerDetail.ControlServerId), controlServerDetail);
            return response.Result;
        }

        /// <summary>
        /// Gets control servers configured operation list
        /// </summary>
        public ControlServersConfiguredOperationsModel GetAllControlServersConfiguredOperation(ControlServersConfiguredOperationSearchModel model)
        {
            Task<ControlServersConfiguredOperationsModel> response = CallPostAsJsonAsyncAndDeserialize<ControlServersConfiguredOperationsModel, ControlServersConfiguredOperationSearchModel>(WebApiUrls.SearchControlServerConfiguredOperation, model);
            return response.Result;
        }

        /// <summary>
        /// Saves all Control server operations
        /// </summary>
        public SaveControlServersModel SaveControlServerSettings(SaveControlServersModel controlServerDetail)
        {
            // Sends and receives the same model type, so the reply may carry values set by the
            // back end.
            Task<SaveControlServersModel> response = CallPostAsJsonAsyncAndDeserialize<SaveControlServersModel, SaveControlServersModel>(WebApiUrls.SaveControlServer, controlServerDetail);
            return response.Result;
        }

        /// <summary>
        /// Do all operations
        /// </summary>
        public StatusModel UpdateControlServerAllConfiguredOperation(ControlServerModel controlServerDetail)
        {
            // Sends the whole control server model; only a status is returned, so the caller must
            // reload data to see the effect.
            Task<StatusModel> response = CallPostAsJsonAsyncAndDeserialize<StatusModel, ControlServerModel>(string.Format(WebApiUrls.ControlServerAllOperation, controlServerDetail.ControlServerId), controlServerDetail);
            return response.Result;
        }

        /// <summary>
        /// Do Control server settings
        /// </summary>
        public SaveControlServersModel UpdateGeneralOperationSettings(SaveControlServersModel controlServerDetail)
        {
            // Same model type as SaveControlServerSettings but a different route; keep them apart
            // when changing either.
            Task<SaveControlServersModel> response = CallPostAsJsonAsyncAndDeserialize<SaveControlServersModel, SaveControlServersModel>(WebApiUrls.ControlServerSettings, controlServerDetail);
            return response.Result;
        }

        /// <summary>
        /// Get provisioning servers connected with control server
        /// </summary>
        public ProvisioningServersModel GetProvisioningServers(ProvisioningServersSearchModel searchModel)
        {
            Task<ProvisioningServersModel> response = CallPostAsJsonAsyncAndDeserialize<ProvisioningServersModel, ProvisioningServersSearchModel>(WebApiUrls.ProvisioningServers, searchModel);
            return response.Result;
        }

        /// <summary>
        /// Delete a provisioning server configured with control server
        /// </summary>
        public StatusModel DeleteConfiguredControlServer(int controlServerId, int proviningServerId)
        {
            // Both ids are placed into the route with string.Format, so the WebApiUrls entry must
            // hold placeholders {0} for the control server and {1} for the provisioning server, in
            // that order; the body is null.
            Task<StatusModel> response = CallPostAsJsonAsyncAndDeserialize<StatusModel, object>(string.Format(WebApiUrls.DeleteConfiguredControlServer, controlServerId, proviningServerId), null);
            return response.Result;
        }

        /// <summary>
        /// Get detail of a provisioning server connected with control server
        /// </summary>
        public ControlServers2ProvisioningServerModel GetProvisioningServerDetail(int controlServerId, int proviningServerId)
        {
            // Uses the same two-placeholder route pattern as the delete above, control server id
            // first, with a null body.
            Task<ControlServers2ProvisioningServerModel> response = CallPostAsJsonAsyncAndDeserialize<ControlServers2ProvisioningServerModel, object>(string.Format(WebApiUrls.GetProvisioningServerDetail, controlServerId, proviningServerId), null);
            return response.Result;
        }
    }
}
