/*
 * Calls the web API for repository listing, adding, deleting and detail, plus helpers used by the
 * servers page. The CRUD methods follow the shared pattern: get a client from CreateWebClient,
 * build a route from the controller and action constants, resolve it with GetFullWebApiServiceUri,
 * and parse the JSON reply with Json.NET. The generic helpers return response objects instead of
 * parsed bodies. One builds a result from a GET's status alone, one hands its work to
 * ServersServiceClient, and one returns a fixed failure without any request. The class keeps no
 * state of its own.
 */
using System;
using BRARENEX.Common;
using BRARENEX.Web.Models.Repositories;
using BRARENEX.Web.Models.Shared;
using Newtonsoft.Json;
using System.Net.Http;

namespace BRARENEX.Web.Common.ServiceClients
{
    public class RepositoriesServiceClient : ServiceClientBase
    {
        public RepositoriesModel GetAllRepositories(RepositorySearchModel repoSearch)
        {
            var webClient = CreateWebClient();
            var search = JsonConvert.SerializeObject(repoSearch);
            // Search criteria travel as a JSON body on a POST rather than in the query string.
            var uri = new Uri(GetFullWebApiServiceUri(ApiConstants.RepositoryController + ApiConstants.GetAllRepositories));
            var httpData = new StringContent(search, System.Text.Encoding.UTF8, "application/json");
            var response = webClient.PostAsync(uri, httpData).Result;

            return JsonConvert.DeserializeObject<RepositoriesModel>(response.Content.ReadAsStringAsync().Result);
        }

        public RepositoryModel AddRepository(RepositoryModel input)
        {
            var webClient = CreateWebClient();
            var userData = JsonConvert.SerializeObject(input);
            var uri = new Uri(GetFullWebApiServiceUri(ApiConstants.RepositoryController + ApiConstants.AddRepository));
            var httpData = new StringContent(userData, System.Text.Encoding.UTF8, "application/json");
            var response = webClient.PostAsync(uri, httpData).Result;

            return JsonConvert.DeserializeObject<RepositoryModel>(response.Content.ReadAsStringAsync().Result);
        }

        public StatusModel DeleteRepository(int repositoryId)
        {
            var webClient = CreateWebClient();
            // Example: repositoryId 15 gives the action constant followed by ?repositoryId=15,
            // sent with DELETE.
            var uri = new Uri(GetFullWebApiServiceUri(ApiConstants.RepositoryController + ApiConstants.DeleteRepository + "?repositoryId=" + repositoryId));
            var response = webClient.DeleteAsync(uri).Result;

            return JsonConvert.DeserializeObject<StatusModel>(response.Content.ReadAsStringAsync().Result);
        }

        public RepositoryModel GetRepositoryDetail(int repositoryId)
        {
            var webClient = CreateWebClient();
            var uri = new Uri(GetFullWebApiServiceUri(ApiConstants.RepositoryController + ApiConstants.GetRepositoryDetail + "?repositoryId=" + repositoryId));
            var response = webClient.GetAsync(uri).Result;

            return JsonConvert.DeserializeObject<RepositoryModel>(response.Content.ReadAsStringAsync().Result);
        }

        /// <summary>Whether the control service (the agent) of the server answers: its services are listed (server-info).</summary>
        public T CheckcontrolserviceExistsonRepo<T>(int activeDirectoryId, string server, string username, string password, string providerName)
            where T : BRARENEX.Web.Models.Security.FileTransferApiResponse, new()
        {
            var webClient = CreateWebClient();
            // This route is a literal rather than an ApiConstants value. The server name is
            // URL-encoded into one path segment, so "db 1" gives
            // server-info/db%201/system-services, and null gives an empty segment.
            var uri = new Uri(GetFullWebApiServiceUri("server-info/" + Uri.EscapeDataString(server ?? "") + "/system-services"));
            var response = webClient.GetAsync(uri).Result;

            // The body is never read. The answer rests only on the HTTP status, and ErrorMessage
            // holds the reason phrase on failure and null on success.
            return new T { StatusCode = response.StatusCode, IsSuccess = response.IsSuccessStatusCode, ErrorMessage = response.IsSuccessStatusCode ? null : response.ReasonPhrase };
        }

        /// <summary>What the agent of the server tells of its machine, as the servers page reads it.</summary>
        public T GetServerInfoApi<T>(int activeDirectoryId, string serverIp, string platform, string userName, string userPassword, string providerCode)
            where T : BRARENEX.Web.Models.Servers.ServerApiResponse, new()
        {
            // A new ServersServiceClient is created for each call, and its answer is returned
            // unchanged as the caller's T.
            return new ServersServiceClient().GetServerInfoApi<T>(activeDirectoryId, serverIp, platform, userName, userPassword);
        }

        /// <summary>The API has no route that restarts a server: a failed answer saying so.</summary>
        public T RebootServerApi<T>(int serverId) where T : BRARENEX.Web.Models.Servers.ServerApiResponse, new()
        {
            // No request is sent. The new() constraint lets the method create T directly and fill
            // in a NotImplemented status.
            return new T { StatusCode = System.Net.HttpStatusCode.NotImplemented, IsSuccess = false, ErrorMessage = "The API has no route that restarts a server" };
        }
    }
}
