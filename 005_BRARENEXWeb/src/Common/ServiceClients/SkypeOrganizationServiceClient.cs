/*
 * Wraps the backend's organization endpoints for the web layer: listing, adding, deleting and
 * reading one organization, reading and setting its general-profile defaults, and importing one.
 * Each method builds its route from a UrlConstants value, sends it through the ServiceClientBase
 * helpers or the HttpRequest client, and blocks until the reply arrives. A 500 reply leaves the
 * method's newly built, unfilled model as the result. Any other non-2xx status makes
 * EnsureSuccessStatusCode throw HttpRequestException, and only a success body is read into the
 * typed model. The class holds no fields of its own, so the methods may be called in any order.
 */
using BRARENEX.Web.Models.Exchange;
using BRARENEX.Web.Models.Shared;
using BRARENEX.Web.Models.Skype;
using Newtonsoft.Json;
using System.Net.Http;

namespace BRARENEX.Web.Common.ServiceClients
{
    public class SkypeOrganizationServiceClient : ServiceClientBase
    {

        //Method is used to get List of Organizations
        public SkypeOrganizationsModel GetAllSkypeOrganizations(SkypeOrganizationSearchModel orgSearch)
        {
            // This new, unfilled model is what the caller gets back when the API answers 500, so
            // the result is never null on that path.
            SkypeOrganizationsModel model = new SkypeOrganizationsModel();
            // The API lists them on a GET (a POST there adds one); the search model holds no field.
            HttpResponseMessage response = GetAsync(UrlConstants.URL_ORGANIZATIONS_LIST);

            // Only 500 passes through quietly; 404, 401 and every other failure still reach
            // EnsureSuccessStatusCode and throw.
            if (response.StatusCode != System.Net.HttpStatusCode.InternalServerError)
            {
                response.EnsureSuccessStatusCode();
                // ReadAsAsync is waited on with .Result, so a body that cannot be read as this
                // model throws, wrapped in an AggregateException.
                model = response.Content.ReadAsAsync<SkypeOrganizationsModel>().Result;
            }
            return model;
        }

        //Method is used to add organization
        public SkypeOrganizationModel AddOrganizations(SkypeOrganizationModel orgData)
        {
            SkypeOrganizationModel result = new SkypeOrganizationModel();
            // Posts the caller's model to the add route and returns the model the API sends back;
            // on 500 the caller gets a new empty model, not the one it passed in.
            HttpResponseMessage response = PostAsJsonAsync<SkypeOrganizationModel>(
                                                      UrlConstants.URL_ADD_ORGANIZATION, orgData);
            if (response.StatusCode != System.Net.HttpStatusCode.InternalServerError)
            {
                response.EnsureSuccessStatusCode();
                result = response.Content.ReadAsAsync<SkypeOrganizationModel>().Result;
            }
            return result;
        }

        //Method is used to delete organizations
        public StatusModel DeleteOrganization(int organizationId)
        {
            StatusModel result = new StatusModel();
            // The id goes into both the path and the query. For id 42 the route is
            // URL_DELETE_ORGANIZATION followed by
            // 42/skype?organizationId=42&optionalparammeter=none.
            HttpResponseMessage response = DeleteAsync(
                                                       UrlConstants.URL_DELETE_ORGANIZATION + organizationId + "/skype" +
                                                       "?organizationId=" + organizationId +
                                                       "&optionalparammeter=none");

            if (response.StatusCode != System.Net.HttpStatusCode.InternalServerError)
            {
                response.EnsureSuccessStatusCode();
                result = response.Content.ReadAsAsync<StatusModel>().Result;
            }
            return result;
        }

        // Method is used to get skype organization detail
        public SkypeOrganizationModel GetSkypeOrganizationsDetail(int organizationId)
        {
            SkypeOrganizationModel model = new SkypeOrganizationModel();
            // Same id-in-path-and-query shape as the delete, without the /skype segment: id 7
            // gives the constant followed by 7?organizationId=7&optionalparammeter=none.
            HttpResponseMessage response = GetAsync(
                                                    UrlConstants.URL_ORGANIZATION_DETAIL_GET + organizationId + "?organizationId=" + organizationId +
                                                   "&optionalparammeter=none");
            if (response.StatusCode != System.Net.HttpStatusCode.InternalServerError)
            {
                response.EnsureSuccessStatusCode();
                model = response.Content.ReadAsAsync<SkypeOrganizationModel>().Result;
            }
            return model;
        }

        // Method is used to assign organization profile defaults
        public ExgUserGeneralProfileModel AddOrgGenProfileDefaults(ProfileDefaultModel model)
        {
            ExgUserGeneralProfileModel result = new ExgUserGeneralProfileModel();
            // Sent with PUT, while the add above posts.
            HttpResponseMessage response = PutAsJsonAsync<ProfileDefaultModel>(
                                                       UrlConstants.URL_ORGSETDEFAULT_ADD, model);

            if (response.StatusCode != System.Net.HttpStatusCode.InternalServerError)
            {
                response.EnsureSuccessStatusCode();
                result = response.Content.ReadAsAsync<ExgUserGeneralProfileModel>().Result;
            }
            return result;
        }

        //Method to Get Organization General-profile values
        public ExgUserGeneralProfileModel GetOrgGenProfileDefaults(int organizationId)
        {
            ExgUserGeneralProfileModel result = new ExgUserGeneralProfileModel();
            // The organization id travels only in the query, with recordCount fixed at 0.
            HttpResponseMessage response = GetAsync(
                                                   UrlConstants.URL_ORGSETDEFAULT_GET + "?organizationId=" + organizationId + "&recordCount=0");
            if (response.StatusCode != System.Net.HttpStatusCode.InternalServerError)
            {
                response.EnsureSuccessStatusCode();
                result = response.Content.ReadAsAsync<ExgUserGeneralProfileModel>().Result;
            }
            return result;
        }

        // Method is used to import organization on wizard step-1
        public StatusModel ImportSkypeOrganization(ImportSkypeOrganizationModel input)
        {
            StatusModel statusModel = new StatusModel();
            // The wrapper below is not sent: the API takes the model bare, as the other calls post theirs.
            var request = new HttpRequestModel<ImportSkypeOrganizationModel>
            {
                InputModel = input
            };

            // Goes through HttpRequest directly and waits on the task with .Result, where the
            // other methods here use base helpers that already return the finished response.
            HttpResponseMessage response = HttpRequest.PostAsJsonAsync<ImportSkypeOrganizationModel>(
                                                   UrlConstants.URL_ORGANIZATION_IMPORT, input).Result;

            if (response.StatusCode != System.Net.HttpStatusCode.InternalServerError)
            {
                response.EnsureSuccessStatusCode();
                statusModel = response.Content.ReadAsAsync<StatusModel>().Result;
            }
            return statusModel;
        }
    }
}
