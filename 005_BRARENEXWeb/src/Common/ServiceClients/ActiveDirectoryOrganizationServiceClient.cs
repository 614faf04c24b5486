/*
 * Wraps the web API's Active Directory organization routes in blocking calls: list with search and
 * paging, add, add a sub-organization, import, fetch one, and delete. Each method gets a client
 * from CreateWebClient and builds a route from the controller constant plus an action constant or
 * an organization id. It resolves that route with GetFullWebApiServiceUri and sends a GET, POST or
 * DELETE. Posted models go out as UTF-8 JSON, and each response body is parsed by Json.NET into
 * the return type. No fields are kept, so the calls share no state and need no order.
 */
using System;
using System.Net.Http;
using BRARENEX.Common;
using BRARENEX.Web.Models;
using BRARENEX.Web.Models.Organizations;
using Newtonsoft.Json;
using BRARENEX.Web.Models.ActiveDirectory;
using BRARENEX.Web.Models.Shared;



namespace BRARENEX.Web.Common.ServiceClients
{
    public class ActiveDirectoryOrganizationServiceClient:ServiceClientBase
    {
        public ActiveDirectoryOrganizationsModel GetAllOrganizations(ActiveDirectoryOrganizationSearchModel orgSearch)
        {
            var webClient = CreateWebClient();
            // The route is the controller constant followed directly by the action constant, so
            // one of them must supply the separating slash.
            // The API lists them on a GET with the search in the query (a POST there adds one).
            var uri = new Uri(GetFullWebApiServiceUri(ApiConstants.ActiveDirectoryOrganizationController + ApiConstants.GetAllActiveDirectoryOrganizations
                + "?searchTerm=" + Uri.EscapeDataString(orgSearch.SearchTerm ?? "") + "&pageNumber=" + orgSearch.PageNo + "&pageSize=" + orgSearch.PageSize));
            // Example: SearchTerm "a b", PageNo 2 and PageSize 10 give
            // ?searchTerm=a%20b&pageNumber=2&pageSize=10, and a null SearchTerm goes out as an
            // empty value. Result blocks the calling thread until the reply arrives, and a failed
            // send surfaces as an AggregateException.
            var response = webClient.GetAsync(uri).Result;

            // The status code is not checked here, so an error reply's body is parsed as the model
            // in the same way as a success.
            return JsonConvert.DeserializeObject<ActiveDirectoryOrganizationsModel>(response.Content.ReadAsStringAsync().Result);
        }
        public ActiveDirectoryOrganizationModel AddOrganizations(ActiveDirectoryOrganizationModel orgData)
        {
            var webClient = CreateWebClient();
            var userData = JsonConvert.SerializeObject(orgData);
            var uri = new Uri(GetFullWebApiServiceUri(ApiConstants.ActiveDirectoryOrganizationController + ApiConstants.AddOrganization));
            var httpData = new StringContent(userData, System.Text.Encoding.UTF8, "application/json");
            var response = webClient.PostAsync(uri, httpData).Result;

            return JsonConvert.DeserializeObject<ActiveDirectoryOrganizationModel>(response.Content.ReadAsStringAsync().Result);
        }
        /// <summary>
        /// The id is a segment of the route (organizations/{id}/active-directory).
        /// </summary>
        public StatusModel DeleteOrganization(int organizationId)
        {
            var webClient = CreateWebClient();
            // The id sits between the two constants, so for id 7 the route is the controller
            // constant, then "7", then the action constant. Any slashes around the id have to come
            // from the constants.
            var uri = new Uri(GetFullWebApiServiceUri(ApiConstants.ActiveDirectoryOrganizationController + organizationId + ApiConstants.DeleteOrganization));
            var response = webClient.DeleteAsync(uri).Result;

            return JsonConvert.DeserializeObject<StatusModel>(response.Content.ReadAsStringAsync().Result);
        }
        public ActiveDirectoryOrganizationModel GetOrganizationsDetail(int organizationId)
        {
            var webClient = CreateWebClient();
            // This is the same controller-plus-id route as the delete call but without the
            // trailing action constant. Only the HTTP verb and that suffix tell the two requests
            // apart.
            var uri = new Uri(GetFullWebApiServiceUri(ApiConstants.ActiveDirectoryOrganizationController + organizationId));
            var response = webClient.GetAsync(uri).Result;

            return JsonConvert.DeserializeObject<ActiveDirectoryOrganizationModel>(response.Content.ReadAsStringAsync().Result);
        }
        public ActiveDirectoryOrganizationModel AddSubOrganizations(ActiveDirectorySubOuModel orgData)
        {
            var webClient = CreateWebClient();
            var userData = JsonConvert.SerializeObject(orgData);
            // The body is an ActiveDirectorySubOuModel, but the reply is read as a full
            // ActiveDirectoryOrganizationModel.
            var uri = new Uri(GetFullWebApiServiceUri(ApiConstants.ActiveDirectoryOrganizationController + ApiConstants.AddSubOrganization));
            var httpData = new StringContent(userData, System.Text.Encoding.UTF8, "application/json");
            var response = webClient.PostAsync(uri, httpData).Result;

            return JsonConvert.DeserializeObject<ActiveDirectoryOrganizationModel>(response.Content.ReadAsStringAsync().Result);
        }
        public StatusModel ImportActiveDirectoryOrganizations(ImportADOrganizationModel orgData)
        {
            var webClient = CreateWebClient();
            var userData = JsonConvert.SerializeObject(orgData);
            var uri = new Uri(GetFullWebApiServiceUri(ApiConstants.ActiveDirectoryOrganizationController + ApiConstants.ImportActiveDirectoryOrganizations));
            var httpData = new StringContent(userData, System.Text.Encoding.UTF8, "application/json");
            // The import reports only a StatusModel, so callers get no list of the created
            // organizations from this call.
            var response = webClient.PostAsync(uri, httpData).Result;

            return JsonConvert.DeserializeObject<StatusModel>(response.Content.ReadAsStringAsync().Result);
        }
    }
}
