/*
 * Wraps the backend's unified-communications endpoints, from connectivity checks to line URIs,
 * federated domains, policies and policy profiles, in two sets of methods. The first set builds
 * each route by concatenating a query string or by string.Format on a UrlConstants pattern and
 * maps the reply to a typed model. The second, used by the server pages, mostly goes through the
 * private Get and Send helpers: Get escapes each route value, Send serializes the body to JSON,
 * and the raw reply is handed back. Several of these reshape the caller's input first, so the JSON
 * the API sees differs from the page's model.
 */
using BRARENEX.Common.Constants;
using Newtonsoft.Json.Linq;
using System.Linq;
using System;
using BRARENEX.Web.Models.Shared;
using BRARENEX.Web.Models.Skype;
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Web;

namespace BRARENEX.Web.Common.ServiceClients
{
    /// <summary>
    /// Client for the unified-communications backend API. Every call blocks on the HTTP task with
    /// .Result, so callers wait on the calling thread until the response arrives. Every method
    /// follows the same result contract. A 500 response returns the freshly constructed empty model
    /// without throwing. Any other non-2xx status throws HttpRequestException from
    /// EnsureSuccessStatusCode. Only 2xx bodies are deserialized.
    /// The methods of the Skype server pages (SkypeServerController) return the API's answer itself,
    /// whatever its status.
    /// </summary>
    public class SkypeServerServiceClient : ServiceClientBase
    {
        #region Skype Integration

        //Method is used to Check Skype Connectivty
        public StatusModel CheckSkypeConnectivity(SkypeSettingsModel settingsModel)
        {
            StatusModel statusModel = new StatusModel();
            // The settings go inside an HttpRequestModel wrapper under InputModel.
            // TestSkypeServerConnection posts to this same constant with a bare settings object
            // instead, so the two calls send differently shaped JSON.
            var request = new HttpRequestModel<SkypeSettingsModel>
            {
                InputModel = settingsModel
            };
            HttpResponseMessage response = HttpRequest.PostAsJsonAsync<HttpRequestModel<SkypeSettingsModel>>(
                                                        UrlConstants.URL_SKYPE_CONNECTIVITY_CHECK, request).Result;

            if (response.StatusCode != System.Net.HttpStatusCode.InternalServerError)
            {
                response.EnsureSuccessStatusCode();
                statusModel = response.Content.ReadAsAsync<StatusModel>().Result;
            }
            return statusModel;
        }

        //Method is used to get Skype Registrar Pools
        public SkypeRegistrarPoolListModel GetRegistrarPools(SkypeSettingsModel settingsModel)
        {
            // The default model is kept when the API answers 500.
            SkypeRegistrarPoolListModel exchangePools = new SkypeRegistrarPoolListModel();
            // Same wrapped-settings body as the connectivity check. GetRegistrarPoolsOfSkypeServer
            // posts the unwrapped Settings object to this constant.
            var request = new HttpRequestModel<SkypeSettingsModel>
            {
                InputModel = settingsModel
            };
            HttpResponseMessage response = HttpRequest.PostAsJsonAsync<HttpRequestModel<SkypeSettingsModel>>(
                                                      UrlConstants.URL_SKYPE_REGISTRAR_POOLS_GET, request).Result;

            if (response.StatusCode != System.Net.HttpStatusCode.InternalServerError)
            {
                response.EnsureSuccessStatusCode();
                exchangePools = response.Content.ReadAsAsync<SkypeRegistrarPoolListModel>().Result;
            }
            return exchangePools;
        }

        //Method is used to get Skype Pool Site
        public SkypeRegistrarPoolSiteModel GetRegistrarPoolSite(int serverRoleId)
        {
            SkypeRegistrarPoolSiteModel skypeRegistrarPoolSiteModel = new SkypeRegistrarPoolSiteModel();
            // The route is the constant plus a query: role 3 gives
            // ?serverRoleId=3&optionalparammeter=none. Most single-id reads below follow this
            // shape.
            HttpResponseMessage response = HttpRequest.GetAsync(
                                                        UrlConstants.URL_SKYPE_REGISTRAR_POOL_SITE_GET +
                                                          "?serverRoleId=" + serverRoleId + "&optionalparammeter=none").Result;

            if (response.StatusCode != System.Net.HttpStatusCode.InternalServerError)
            {
                response.EnsureSuccessStatusCode();
                skypeRegistrarPoolSiteModel = response.Content.ReadAsAsync<SkypeRegistrarPoolSiteModel>().Result;
            }
            return skypeRegistrarPoolSiteModel;
        }

        //Method is used to get Application Services
        public SkypeApplicationServiceListModel GetApplicationServices(SkypeSettingsModel settingsModel)
        {
            SkypeApplicationServiceListModel skypeApplicationServiceListModel = new SkypeApplicationServiceListModel();
            // Wrapped settings again. GetApplicationServicesOfSkypeServer is the unwrapped
            // counterpart on the same constant.
            var request = new HttpRequestModel<SkypeSettingsModel>
            {
                InputModel = settingsModel
            };
            HttpResponseMessage response = HttpRequest.PostAsJsonAsync<HttpRequestModel<SkypeSettingsModel>>(
                                                      UrlConstants.URL_SKYPE_APPLICATIONSERVICES_GET, request).Result;

            if (response.StatusCode != System.Net.HttpStatusCode.InternalServerError)
            {
                response.EnsureSuccessStatusCode();
                skypeApplicationServiceListModel = response.Content.ReadAsAsync<SkypeApplicationServiceListModel>().Result;
            }
            return skypeApplicationServiceListModel;
        }

        //Method is used to get the List Of All Skype LineURI
        public LineUriListModel ListAllLineUri(LineUriSearchModel searchModel)
        {
            LineUriListModel lineUrisList = new LineUriListModel();

            // The search model is turned into JSON text here, so the value handed to the base
            // helper is a string rather than the model. The pages read line URIs from this same
            // constant with a GET (GetLineURIList).
            HttpResponseMessage response = PostAsJsonAsync<string>(UrlConstants.URL_SEARCH_LINEURI,
                                                                  JsonConvert.SerializeObject(searchModel));

            if (response.StatusCode != System.Net.HttpStatusCode.InternalServerError)
            {
                response.EnsureSuccessStatusCode();
                lineUrisList = response.Content.ReadAsAsync<LineUriListModel>().Result;
            }
            return lineUrisList;
        }

        //Method is used to add LineURIS 
        public HttpResponseMessage AddLineURI(LineUriModel input)
        {
            // Returns the response with no status check: a 4xx or 500 comes back as a response,
            // not as an exception or an empty model, so the caller must read IsSuccessStatusCode
            // itself.
            HttpResponseMessage response = HttpRequest.PostAsJsonAsync<LineUriModel>(
                                                       UrlConstants.URL_SKYPE_LINEURI_ADD, input).Result;
            return response;
        }

        //Method is used to Get LineURI Detail
        public LineUriModel GetLineURIDetail(int lineUriId)
        {
            LineUriModel lineUriModel = new LineUriModel();
            // The line URI id is sent in the query (?lineUriId=N&optionalparammeter=none), not in
            // the path.
            HttpResponseMessage response = HttpRequest.GetAsync(
                                                       UrlConstants.URL_SKYPE_LINEURI_DETAIL_GET + "?lineUriId=" + lineUriId + "&optionalparammeter=none").Result;

            if (response.StatusCode != System.Net.HttpStatusCode.InternalServerError)
            {
                response.EnsureSuccessStatusCode();
                lineUriModel = response.Content.ReadAsAsync<LineUriModel>().Result;
            }
            return lineUriModel;
        }

        //Method is used to assign LineURI To User
        public StatusModel AssignLineURI2User(AssignSkypeLineURIsModel input)
        {
            StatusModel statusModel = new StatusModel();
            // Posts the model as it is to the assign constant, used unformatted.
            // AssignSkypeLineURIs2User formats the user id into the same constant and reshapes the
            // body.
            HttpResponseMessage response = HttpRequest.PostAsJsonAsync<AssignSkypeLineURIsModel>(
                                                       UrlConstants.URL_SKYPE_LINEURI_ASSIGN, input).Result;
            if (response.StatusCode != System.Net.HttpStatusCode.InternalServerError)
            {
                response.EnsureSuccessStatusCode();
                statusModel = response.Content.ReadAsAsync<StatusModel>().Result;
            }
            return statusModel;
        }

        //Method is used to Delete Skype LineURI
        public HttpResponseMessage DeleteLineURI(int lineUriId)
        {
            // The id is placed into the route pattern with string.Format. Like the other
            // raw-response deletes, any status goes back to the caller.
            HttpResponseMessage response = HttpRequest.DeleteAsync(
                                                      string.Format(UrlConstants.URL_SKYPE_LINEURI_DELETE, lineUriId)
                                                      ).Result;
            return response;
        }

        //Method is used to Get Skype Application Service
        public HttpResponseMessage GetSkypeApplicationServices(int serverRoleId)
        {
            // Formats the server role id into the route and returns the raw reply with no model
            // mapping. GetUsersApplicationServices reaches the same constant through the escaping
            // Get helper.
            HttpResponseMessage response = HttpRequest.GetAsync(string.Format(UrlConstants.URL_SKYPE_SERVERAPPLICATIONSERVICES_GET, serverRoleId)).Result;
            return response;
        }

        //Method is used to Get Skype Application User Services
        public SkypeApplicationServicesListModel GetUserAssignedApplicationServices(int serverRoleId, int userId)
        {
            SkypeApplicationServicesListModel skypeApplicationServicesListModel = new SkypeApplicationServicesListModel();
            // Both ids travel in the query: role 3 and user 8 give
            // ?serverRoleId=3&userId=8&optionalparammeter=none.
            HttpResponseMessage response = HttpRequest.GetAsync(UrlConstants.URL_SKYPE_USERAPPLICATIONSERVICES_GET + "?serverRoleId=" + serverRoleId + "&userId=" + userId + "&optionalparammeter=none"
                                                      ).Result;
            if (response.StatusCode != System.Net.HttpStatusCode.InternalServerError)
            {
                response.EnsureSuccessStatusCode();
                skypeApplicationServicesListModel =
                   response.Content.ReadAsAsync<SkypeApplicationServicesListModel>().Result;
            }
            return skypeApplicationServicesListModel;
        }

        //Method is used to Assign  Application Services To User
        public StatusModel AssignServerApplicationServices2User(AssignSkypeServerApplicationServicesListModel input)
        {
            StatusModel statusModel = new StatusModel();
            // Posts the model to the assign constant without formatting a user id into it.
            // AssignSkypeServerApplicationServices2User formats input.UserId in and sends a
            // one-item ApplicationServices list instead.
            HttpResponseMessage response = HttpRequest.PostAsJsonAsync<AssignSkypeServerApplicationServicesListModel>(
                                                       UrlConstants.URL_SKYPE_SERVERAPPLICATIONSERVICES_ASSIGN, input).Result;
            if (response.StatusCode != System.Net.HttpStatusCode.InternalServerError)
            {
                response.EnsureSuccessStatusCode();
                statusModel = response.Content.ReadAsAsync<StatusModel>().Result;
            }
            return statusModel;
        }

        //Method is used to Get Server Registrar Pools.
        public SkypeRegistrarPoolsListModel GetSkypeServerPools(int serverRoleId)
        {
            SkypeRegistrarPoolsListModel skypeRegistrarPoolsListModel = new SkypeRegistrarPoolsListModel();
            // The server's pools are read by role id in the query. GetSkypePoolsList and
            // GetUsersSkypeServerPool reach the same constant through Get.
            HttpResponseMessage response = HttpRequest.GetAsync(
                                                         UrlConstants.URL_SKYPE_SERVERREGISTRARPOOLS_GET + "?serverRoleId=" + serverRoleId + "&optionalparammeter=none"
                                                       ).Result;
            if (response.StatusCode != System.Net.HttpStatusCode.InternalServerError)
            {
                response.EnsureSuccessStatusCode();
                skypeRegistrarPoolsListModel = response.Content.ReadAsAsync<SkypeRegistrarPoolsListModel>().Result;
            }
            return skypeRegistrarPoolsListModel;
        }

        //Method is used to Get  User Registrar Pools.
        public SkypeRegistrarPoolsListModel GetUserAssignedServerPools(int serverRoleId, int userId)
        {
            SkypeRegistrarPoolsListModel skypeRegistrarPoolsListModel = new SkypeRegistrarPoolsListModel();
            // Per-user pools use the same query shape, with userId added between the role id and
            // the optionalparammeter tail.
            HttpResponseMessage response = HttpRequest.GetAsync(
                                                       UrlConstants.URL_SKYPE_USERREGISTRARPOOLS_GET + "?serverRoleId=" + serverRoleId + "&userId=" + userId + "&optionalparammeter=none"
                                                     ).Result;
            if (response.StatusCode != System.Net.HttpStatusCode.InternalServerError)
            {
                response.EnsureSuccessStatusCode();
                skypeRegistrarPoolsListModel = response.Content.ReadAsAsync<SkypeRegistrarPoolsListModel>().Result;
            }
            return skypeRegistrarPoolsListModel;
        }

        //Method is used to Assign  Pools To User
        public StatusModel AssignServerPools2User(AssignSkypeServerPoolListModel input)
        {
            StatusModel statusModel = new StatusModel();
            // Sends the model as it stands. The page variant AssignSkypeServerPool2User instead
            // splits the comma-separated SkypePool text into pool ids.
            HttpResponseMessage response = HttpRequest.PostAsJsonAsync<AssignSkypeServerPoolListModel>(
                                                       UrlConstants.URL_SKYPE_SERVERREGISTRARPOOLS_ASSIGN, input).Result;
            if (response.StatusCode != System.Net.HttpStatusCode.InternalServerError)
            {
                response.EnsureSuccessStatusCode();
                statusModel = response.Content.ReadAsAsync<StatusModel>().Result;
            }
            return statusModel;
        }

        //Method is used to List Skype Federated Domains
        public SkypeFederatedDomainListModel ListFederatedDomains(int serverRoleId)
        {
            SkypeFederatedDomainListModel skypeFederatedDomainListModel = new SkypeFederatedDomainListModel();
            // Domains are listed per server role, and the role id is the only filter sent.
            HttpResponseMessage response = HttpRequest.GetAsync(
                                                   UrlConstants.URL_SKYPE_FEDERATEDDOMAIN_LIST_GET +
                                                   "?serverRoleId=" + serverRoleId + "&optionalparammeter=none").Result;

            if (response.StatusCode != System.Net.HttpStatusCode.InternalServerError)
            {
                response.EnsureSuccessStatusCode();
                skypeFederatedDomainListModel =
                   response.Content.ReadAsAsync<SkypeFederatedDomainListModel>().Result;
            }
            return skypeFederatedDomainListModel;
        }

        //Method is used to Add Skype Federated Domains
        public HttpResponseMessage AddFederatedDomain(SkypeFederatedDomainModel inputModel)
        {
            // The server role is taken from the model and formatted into the route, while the
            // whole model still travels as the body.
            HttpResponseMessage response = HttpRequest.PostAsJsonAsync<SkypeFederatedDomainModel>
               (string.Format(UrlConstants.URL_SKYPE_FEDERATEDDOMAIN_ADD, inputModel.ServerRoleId), inputModel).Result;
            // The page hands the answer on as it is; the request sent is no part of it.
            response.RequestMessage = null;
            return response;
        }

        //Method is used to Delete Skype Federated Domains
        public HttpResponseMessage DeleteFederatedDomain(int serverRoleId, string domainName, string domainType)
        {
            // serverRoleId fills {0} and domainName fills {1}. The name is inserted unescaped, so
            // spaces or reserved characters reach the URL as typed.
            HttpResponseMessage response = HttpRequest.DeleteAsync(
                                                  string.Format(UrlConstants.URL_SKYPE_FEDERATEDDOMAIN_DELETE, serverRoleId, domainName)).Result;

            return response;
        }

        //Method is used to Get Skype User Policies
        public SkypeUserPoliciesListModel GetSkypeUserPolicies(int serverRoleId)
        {
            SkypeUserPoliciesListModel skypeUserPoliciesListModel = new SkypeUserPoliciesListModel();
            // Without a user id the query carries only the role. The overload below adds userId to
            // read one user's policies; both use URL_SKYPE_USERPOLICIES_GET.
            HttpResponseMessage response = HttpRequest.GetAsync(
                                                     UrlConstants.URL_SKYPE_USERPOLICIES_GET +
                                                      "?serverRoleId=" + serverRoleId + "&optionalparammeter=none"
                                          ).Result;
            if (response.StatusCode != System.Net.HttpStatusCode.InternalServerError)
            {
                response.EnsureSuccessStatusCode();
                skypeUserPoliciesListModel = response.Content.ReadAsAsync<SkypeUserPoliciesListModel>().Result;
            }
            return skypeUserPoliciesListModel;
        }

        //Method is used to Get SKype User Policies
        public SkypeUserPoliciesListModel GetSkypeUserPolicies(int serverRoleId, int userId)
        {
            SkypeUserPoliciesListModel skypeUserPoliciesListModel = new SkypeUserPoliciesListModel();
            // Chosen over the one-argument overload by arity: role 3 and user 8 give
            // ?serverRoleId=3&userId=8&optionalparammeter=none.
            HttpResponseMessage response = HttpRequest.GetAsync(
                                                     UrlConstants.URL_SKYPE_USERPOLICIES_GET + "?serverRoleId=" + serverRoleId +
                                                      "&userId=" + userId + "&optionalparammeter=none").Result;
            if (response.StatusCode != System.Net.HttpStatusCode.InternalServerError)
            {
                response.EnsureSuccessStatusCode();
                skypeUserPoliciesListModel = response.Content.ReadAsAsync<SkypeUserPoliciesListModel>().Result;
            }
            return skypeUserPoliciesListModel;
        }

        //Method is used to Assign Skype User Policies To User
        public StatusModel AssignSkypeUserPolicies(SkypeUserPoliciesModel input)
        {
            StatusModel statusModel = new StatusModel();
            // Posts to the assign constant unformatted. AssignedSkypeUserPolicies2User formats the
            // user id into it and sends only policy ids.
            HttpResponseMessage response = HttpRequest.PostAsJsonAsync<SkypeUserPoliciesModel>(
                                   UrlConstants.URL_SKYPE_USERPOLICIES_ASSIGN, input).Result;
            if (response.StatusCode != System.Net.HttpStatusCode.InternalServerError)
            {
                response.EnsureSuccessStatusCode();
                statusModel = response.Content.ReadAsAsync<StatusModel>().Result;
            }
            return statusModel;
        }

        //Method is used to get List Of Server Time Zones
        public SkypeTimeZoneListModel GetServerTimeZones(int serverRoleId)
        {
            SkypeTimeZoneListModel skypeTimeZoneListModel = new SkypeTimeZoneListModel();
            // Time zones are read per server role from the query string. GetServerRelatedTimeZones
            // is the raw-response counterpart.
            HttpResponseMessage response = HttpRequest.GetAsync(UrlConstants.URL_SKYPE_SERVERTIMEZONES_LIST_GET +
                                                                "?serverRoleId=" + serverRoleId + "&optionalparammeter=none").Result;

            if (response.StatusCode != System.Net.HttpStatusCode.InternalServerError)
            {
                response.EnsureSuccessStatusCode();
                skypeTimeZoneListModel = response.Content.ReadAsAsync<SkypeTimeZoneListModel>().Result;
            }
            return skypeTimeZoneListModel;
        }

        #region Skype Policy Profile

        //Method is used to Add SKype Policy Profile
        public SkypePolicyProfileModel AddPolicyProfile(SkypePolicyProfileModel model)
        {
            SkypePolicyProfileModel skypePolicyProfileModel = new SkypePolicyProfileModel();
            // Creates a profile and returns whatever model the API sends back.
            // CreateSkypePolicyProfile posts the same model to the same constant but returns the
            // raw reply.
            HttpResponseMessage response = HttpRequest.PostAsJsonAsync<SkypePolicyProfileModel>
               (UrlConstants.URL_SKYPE_POLICYPROFILE_ADD, model).Result;

            if (response.StatusCode != System.Net.HttpStatusCode.InternalServerError)
            {
                response.EnsureSuccessStatusCode();
                skypePolicyProfileModel = response.Content.ReadAsAsync<SkypePolicyProfileModel>().Result;
            }
            return skypePolicyProfileModel;
        }

        //Method is used to get Policy Profile Detail
        public SkypePolicyProfileModel GetPolicyProfileDetail(int policyProfileId)
        {
            SkypePolicyProfileModel skypePolicyProfileModel = new SkypePolicyProfileModel();
            // The profile id goes in the query here. GetSkypePolicyProfileDetail formats the id
            // into the same constant through Get instead.
            HttpResponseMessage response = HttpRequest.GetAsync(
                                                       UrlConstants.URL_SKYPE_POLICYPROFILE_DETAIL_GET + "?policyProfileId=" + policyProfileId + "&optionalparammeter=none").Result;

            if (response.StatusCode != System.Net.HttpStatusCode.InternalServerError)
            {
                response.EnsureSuccessStatusCode();
                skypePolicyProfileModel = response.Content.ReadAsAsync<SkypePolicyProfileModel>().Result;
            }
            return skypePolicyProfileModel;
        }

        //Method is used to get the List Of All Skype Policy Profile
        public SkypePolicyProfileListModel ListAllSkypePolicyProfilesUri(SkypePolicyProfileSearchModel searchModel)
        {
            SkypePolicyProfileListModel skypePolicyProfilesList = new SkypePolicyProfileListModel();
            // The search model is serialized to a JSON string before posting, as in
            // ListAllLineUri. The page reads on this constant use GET, with IsPaged and SearchTerm
            // in the query.
            HttpResponseMessage response = PostAsJsonAsync<string>(UrlConstants.URL_SEARCH_POLICYPROFILE,
                                                                  JsonConvert.SerializeObject(searchModel));

            if (response.StatusCode != System.Net.HttpStatusCode.InternalServerError)
            {
                response.EnsureSuccessStatusCode();
                skypePolicyProfilesList = response.Content.ReadAsAsync<SkypePolicyProfileListModel>().Result;
            }
            return skypePolicyProfilesList;
        }

        //Method is used to Delete Skype Policy Profile
        public StatusModel DeletePolicyProfile(int policyProfileId)
        {
            StatusModel statusModel = new StatusModel();
            // The profile id goes in the query here, while DeleteSkypePolicyProfile formats it
            // into the same constant with string.Format.
            HttpResponseMessage response = HttpRequest.DeleteAsync(
                                                      UrlConstants.URL_SKYPE_POLICYPROFILE_DELETE + "?policyProfileId=" + policyProfileId +
                                                                                                  "&optionalparammeter=none"
                                                      ).Result;
            if (response.StatusCode != System.Net.HttpStatusCode.InternalServerError)
            {
                response.EnsureSuccessStatusCode();
                statusModel = response.Content.ReadAsAsync<StatusModel>().Result;
            }
            return statusModel;
        }

        #endregion Skype Policy Profile

        #region Policy Profile Assignment

        //Method is used to assign Policy To User
        public SkypePolicyProfile2UsersModel AddPolicyProfile2User(SkypePolicyProfile2UsersModel model)
        {
            SkypePolicyProfile2UsersModel skypePolicyProfile2UsersModel = new SkypePolicyProfile2UsersModel();
            // Posts the profile-to-user link model and returns the model the API sends back.
            HttpResponseMessage response = HttpRequest.PostAsJsonAsync<SkypePolicyProfile2UsersModel>(
                                                       UrlConstants.URL_SKYPE_POLICYPROFILE2USERS_ADD, model).Result;

            if (response.StatusCode != System.Net.HttpStatusCode.InternalServerError)
            {
                response.EnsureSuccessStatusCode();
                skypePolicyProfile2UsersModel = response.Content.ReadAsAsync<SkypePolicyProfile2UsersModel>().Result;
            }
            return skypePolicyProfile2UsersModel;
        }

        //Method is used to Assigned Policy List To User
        public SkypePolicyProfileModel GetPolicyProfile2UsersList(int policyProfileId)
        {
            SkypePolicyProfileModel skypePolicyProfile2UsersModel = new SkypePolicyProfileModel();
            // Reads the profile-user list with a GET and maps it into a SkypePolicyProfileModel
            // rather than a list model. ListAllSkypePolicyProfiles2User posts to this same
            // constant.
            HttpResponseMessage response = HttpRequest.GetAsync(UrlConstants.URL_SKYPE_POLICYPROFILE2USERS_LIST_GET + "?policyProfileId=" + policyProfileId + "&optionalparammeter=none").Result;

            if (response.StatusCode != System.Net.HttpStatusCode.InternalServerError)
            {
                response.EnsureSuccessStatusCode();
                skypePolicyProfile2UsersModel = response.Content.ReadAsAsync<SkypePolicyProfileModel>().Result;
            }
            return skypePolicyProfile2UsersModel;
        }

        //Method is used to get List Of Skype User Assigned To Policy
        public SkypePolicyProfile2UsersListModel ListAllSkypePolicyProfiles2User(SkypePolicyProfile2UsersSearchModel searchModel)
        {
            SkypePolicyProfile2UsersListModel skypeUserPolicyProfileList = new SkypePolicyProfile2UsersListModel();
            // This is a POST, with the search model pre-serialized to a string, to the same
            // constant that is read by GET just above.
            HttpResponseMessage response = PostAsJsonAsync<string>(UrlConstants.URL_SKYPE_POLICYPROFILE2USERS_LIST_GET,
                                                                  JsonConvert.SerializeObject(searchModel));

            if (response.StatusCode != System.Net.HttpStatusCode.InternalServerError)
            {
                response.EnsureSuccessStatusCode();
                skypeUserPolicyProfileList = response.Content.ReadAsAsync<SkypePolicyProfile2UsersListModel>().Result;
            }
            return skypeUserPolicyProfileList;
        }

        //Method is used to Delete Skype Policy Profile
        public StatusModel DeletePolicyProfile2User(int policyProfileId, int userId)
        {
            StatusModel statusModel = new StatusModel();
            // Both ids go in the query: profile 5 and user 8 give
            // ?policyProfileId=5&userId=8&optionalparammeter=none.
            HttpResponseMessage response = HttpRequest.DeleteAsync(
                                         UrlConstants.URL_SKYPE_USERPOLICYPROFILE_DELETE + "?policyProfileId=" + policyProfileId +
                                                                                         "&userId=" + userId +
                                                                                         "&optionalparammeter=none"
                                         ).Result;
            if (response.StatusCode != System.Net.HttpStatusCode.InternalServerError)
            {
                response.EnsureSuccessStatusCode();
                statusModel = response.Content.ReadAsAsync<StatusModel>().Result;
            }
            return statusModel;
        }

        #endregion Policy Profile Assignment

        #region SkypeXmppFederatePartner Domain

        //Method is used to Add Xmpp Federated Partner
        public SkypeXmppFederatedPartnersModel AddXmppFederatedPartner(SkypeXmppFederatedPartnersModel model)
        {
            SkypeXmppFederatedPartnersModel resultModel = new SkypeXmppFederatedPartnersModel();
            // Adds one XMPP partner. CreateSkypeXmppFederatedPartners posts to the same constant
            // once per partner.
            HttpResponseMessage response = HttpRequest.PostAsJsonAsync<SkypeXmppFederatedPartnersModel>
               (UrlConstants.URL_SKYPE_XMPP_FEDERATED_PARTNER_ADD, model).Result;

            if (response.StatusCode != System.Net.HttpStatusCode.InternalServerError)
            {
                response.EnsureSuccessStatusCode();
                resultModel = response.Content.ReadAsAsync<SkypeXmppFederatedPartnersModel>().Result;
            }
            return resultModel;
        }

        //Method is used to Update Xmpp Federated Partner
        public SkypeXmppFederatedPartnersModel UpdateXmppFederatedPartner(SkypeXmppFederatedPartnersModel model)
        {
            SkypeXmppFederatedPartnersModel resultModel = new SkypeXmppFederatedPartnersModel();
            // The update is a POST here. EditSkypeXmppFederatedPartners sends PUT to the same
            // constant.
            HttpResponseMessage response = HttpRequest.PostAsJsonAsync<SkypeXmppFederatedPartnersModel>
               (UrlConstants.URL_SKYPE_XMPP_FEDERATED_PARTNER_UPDATE, model).Result;

            if (response.StatusCode != System.Net.HttpStatusCode.InternalServerError)
            {
                response.EnsureSuccessStatusCode();
                resultModel = response.Content.ReadAsAsync<SkypeXmppFederatedPartnersModel>().Result;
            }
            return resultModel;
        }

        //Method is used to List Xmpp Federated Partner
        public SkypeXmppFederatedPartnersListModel ListXmppFederatedPartner(int serverRoleId)
        {
            SkypeXmppFederatedPartnersListModel resultModel = new SkypeXmppFederatedPartnersListModel();
            // Partners are listed per server role. GetSkypeXmppFederatedPartnersList and
            // GetSkypeXmppFederatedPartnersForGrid reach this constant through Get.
            HttpResponseMessage response = HttpRequest.GetAsync(UrlConstants.URL_SKYPE_XMPP_FEDERATED_PARTNER_LIST_GET + "?serverRoleId=" + serverRoleId + "&optionalparammeter=none").Result;

            if (response.StatusCode != System.Net.HttpStatusCode.InternalServerError)
            {
                response.EnsureSuccessStatusCode();
                resultModel = response.Content.ReadAsAsync<SkypeXmppFederatedPartnersListModel>().Result;
            }
            return resultModel;
        }

        //Method is used to Delete Xmpp Federated Partner
        public StatusModel DeleteXmppFederatedPartner(int serverRoleId, string domainName)
        {
            StatusModel statusModel = new StatusModel();
            // domainName is concatenated into the query unescaped, so a value holding & or #
            // changes the query. DeleteSkypeXmppFederatedPartners escapes the name and formats it
            // into the same constant instead.
            HttpResponseMessage response = HttpRequest.DeleteAsync(
                                                  UrlConstants.URL_SKYPE_XMPP_FEDERATED_PARTNER_DELETE + "?serverRoleId=" + serverRoleId +
                                                                                                  "&domainName=" + domainName +
                                                                                                  "&optionalparammeter=none").Result;

            if (response.StatusCode != System.Net.HttpStatusCode.InternalServerError)
            {
                response.EnsureSuccessStatusCode();
                statusModel = response.Content.ReadAsAsync<StatusModel>().Result;
            }
            return statusModel;
        }

        #endregion SkypeXmppFederatePartner Domain

        #region SkypeDialPlanPolicy

        //Method is used to Add Skype Dial Plan Policy
        public SkypeDialPlanPolicyModel AddSkypeDialPlanPolicy(SkypeDialPlanPolicyModel model)
        {
            SkypeDialPlanPolicyModel resultModel = new SkypeDialPlanPolicyModel();
            // Returns the model the API sends back after adding. CreateSkypeDialPlanPolicy is the
            // raw-reply counterpart.
            HttpResponseMessage response = HttpRequest.PostAsJsonAsync<SkypeDialPlanPolicyModel>
               (UrlConstants.URL_SKYPE_DAILPLANPOLICIES_ADD, model).Result;

            if (response.StatusCode != System.Net.HttpStatusCode.InternalServerError)
            {
                response.EnsureSuccessStatusCode();
                resultModel = response.Content.ReadAsAsync<SkypeDialPlanPolicyModel>().Result;
            }
            return resultModel;
        }

        //Method is used to LIst Skype Dial Plan Policies
        public SkypeDialPlanPolicyListModel ListSkypeDialPlanPolicies(int serverRoleId)
        {
            SkypeDialPlanPolicyListModel resultModel = new SkypeDialPlanPolicyListModel();
            // Reads all dial plan policies of the role. GetSkypeDialPlanPolicyList and
            // GetSkypeDialPlanPolicyListWithDetail use the same constant.
            HttpResponseMessage response = HttpRequest.GetAsync(UrlConstants.URL_SKYPE_DAILPLANPOLICIES_GET +
                                                                          "?serverRoleId=" + serverRoleId + "&optionalparammeter=none").Result;

            if (response.StatusCode != System.Net.HttpStatusCode.InternalServerError)
            {
                response.EnsureSuccessStatusCode();
                resultModel = response.Content.ReadAsAsync<SkypeDialPlanPolicyListModel>().Result;
            }
            return resultModel;
        }

        //Method is used to Update Skype Plan Policy
        public SkypeDialPlanPolicyModel UpdateSkypeDialPlanPolicy(SkypeDialPlanPolicyModel model)
        {
            SkypeDialPlanPolicyModel resultModel = new SkypeDialPlanPolicyModel();
            // POST to the update constant. EditSkypeDialPlanPolicy uses PUT on it, after
            // optionally swapping in new normalization rules.
            HttpResponseMessage response = HttpRequest.PostAsJsonAsync<SkypeDialPlanPolicyModel>
               (UrlConstants.URL_SKYPE_DAILPLANPOLICIES_UPDATE, model).Result;

            if (response.StatusCode != System.Net.HttpStatusCode.InternalServerError)
            {
                response.EnsureSuccessStatusCode();
                resultModel = response.Content.ReadAsAsync<SkypeDialPlanPolicyModel>().Result;
            }
            return resultModel;
        }

        //Method is used to Delete skype Dial Plan Policies
        public HttpResponseMessage DeleteSkypeDialPlanPolicy(int serverRoleId, string policyName)
        {
            // The policy is identified by name within the server role, with policyName inserted
            HttpResponseMessage response = HttpRequest.DeleteAsync(
                                                     string.Format(UrlConstants.URL_SKYPE_DAILPLANPOLICIES_DELETE, serverRoleId, policyName)).Result;

            // The reply is passed back unchecked, as in the other format-based policy deletes
            // below, so the caller must notice a 404 or 500 itself.
            return response;
        }

        #endregion SkypeDialPlanPolicy

        #region SkypeVoicePolicyModel

        //Method is used to Add Skype Voice Policies
        public VoicePolicyModel AddSkypeVoicePolicy(VoicePolicyModel model)
        {
            // Adds the voice policy as given. CreateSkypeVoicePolicy first merges the chosen and
            // custom PSTN usages into PstnUsages.
            VoicePolicyModel resultModel = new VoicePolicyModel();
            HttpResponseMessage response = HttpRequest.PostAsJsonAsync<VoicePolicyModel>
               (UrlConstants.URL_SKYPE_VOICEPOLICIES_ADD, model).Result;

            if (response.StatusCode != System.Net.HttpStatusCode.InternalServerError)
            {
                response.EnsureSuccessStatusCode();
                resultModel = response.Content.ReadAsAsync<VoicePolicyModel>().Result;
            }
            return resultModel;
        }

        //Method is used to List Skype Voice Policies
        public VoicePolicyListModel ListSkypeVoicePolicies(int serverRoleId)
        {
            VoicePolicyListModel resultModel = new VoicePolicyListModel();
            // The role id goes in the query, in the same shape as the other policy lists.
            HttpResponseMessage response = HttpRequest.GetAsync(UrlConstants.URL_SKYPE_VOICEPOLICIES_GET +
                                                                          "?serverRoleId=" + serverRoleId + "&optionalparammeter=none").Result;

            if (response.StatusCode != System.Net.HttpStatusCode.InternalServerError)
            {
                response.EnsureSuccessStatusCode();
                resultModel = response.Content.ReadAsAsync<VoicePolicyListModel>().Result;
            }
            return resultModel;
        }

        //Method is used to Update Skype Voice Policy
        public VoicePolicyModel UpdateSkypeVoicePolicy(VoicePolicyModel model)
        {
            VoicePolicyModel resultModel = new VoicePolicyModel();
            // POST here, while EditSkypeVoicePolicy sends PUT to the same constant.
            HttpResponseMessage response = HttpRequest.PostAsJsonAsync<VoicePolicyModel>
               (UrlConstants.URL_SKYPE_VOICEPOLICIES_UPDATE, model).Result;

            if (response.StatusCode != System.Net.HttpStatusCode.InternalServerError)
            {
                response.EnsureSuccessStatusCode();
                resultModel = response.Content.ReadAsAsync<VoicePolicyModel>().Result;
            }
            return resultModel;
        }

        //Method is used to Delete  Skype Voice Policies
        public HttpResponseMessage DeleteSkypeVoicePolicy(int serverRoleId, string policyName)
        {
            // serverRoleId fills {0} and policyName fills {1}, with the name unescaped, as in the
            // other format-based policy deletes.
            HttpResponseMessage response = HttpRequest.DeleteAsync(
                                                     string.Format(UrlConstants.URL_SKYPE_VOICEPOLICIES_DELETE, serverRoleId, policyName)).Result;

            return response;
        }

        //Method is used to List Pstn Usage
        public PstnUsageListModel ListPstnUsage(int serverRoleId)
        {
            PstnUsageListModel resultModel = new PstnUsageListModel();
            // PSTN usages are read per server role, in the same query shape as the policy lists.
            HttpResponseMessage response = HttpRequest.GetAsync(UrlConstants.URL_SKYPE_PSTNUSAGES_GET +
                                                                          "?serverRoleId=" + serverRoleId + "&optionalparammeter=none").Result;

            if (response.StatusCode != System.Net.HttpStatusCode.InternalServerError)
            {
                response.EnsureSuccessStatusCode();
                resultModel = response.Content.ReadAsAsync<PstnUsageListModel>().Result;
            }
            return resultModel;
        }

        #endregion SkypeVoicePolicyModel

        #region PersistentChatPolicy

        //Method to Add Skype Persistant Chat Policy
        public PersistentChatPolicyModel AddSkypePersistantChatPolicy(PersistentChatPolicyModel model)
        {
            PersistentChatPolicyModel resultModel = new PersistentChatPolicyModel();
            // Adds a persistent chat policy and returns the model the API sends back.
            HttpResponseMessage response = HttpRequest.PostAsJsonAsync<PersistentChatPolicyModel>
               (UrlConstants.URL_SKYPE_CHATPOLICIES_ADD, model).Result;

            if (response.StatusCode != System.Net.HttpStatusCode.InternalServerError)
            {
                response.EnsureSuccessStatusCode();
                resultModel = response.Content.ReadAsAsync<PersistentChatPolicyModel>().Result;
            }
            return resultModel;
        }

        //Method to List Skype Persistant Chat Policies
        public PersistentChatPolicyListModel ListSkypePersistantChatPolicies(int serverRoleId)
        {
            PersistentChatPolicyListModel resultModel = new PersistentChatPolicyListModel();
            // GetSkypePersistentChatPoliciesList reads this constant through Get and returns the
            // raw reply.
            HttpResponseMessage response = HttpRequest.GetAsync(UrlConstants.URL_SKYPE_CHATPOLICIES_GET +
                                                                          "?serverRoleId=" + serverRoleId + "&optionalparammeter=none").Result;

            if (response.StatusCode != System.Net.HttpStatusCode.InternalServerError)
            {
                response.EnsureSuccessStatusCode();
                resultModel = response.Content.ReadAsAsync<PersistentChatPolicyListModel>().Result;
            }
            return resultModel;
        }

        //Method to Update Skype Persistant Chat Policies
        public PersistentChatPolicyModel UpdateSkypePersistantChatPolicy(PersistentChatPolicyModel model)
        {
            PersistentChatPolicyModel resultModel = new PersistentChatPolicyModel();
            // POST update. EditSkypePersistantChatPolicy sends PUT to this constant.
            HttpResponseMessage response = HttpRequest.PostAsJsonAsync<PersistentChatPolicyModel>
               (UrlConstants.URL_SKYPE_CHATPOLICIES_UPDATE, model).Result;

            if (response.StatusCode != System.Net.HttpStatusCode.InternalServerError)
            {
                response.EnsureSuccessStatusCode();
                resultModel = response.Content.ReadAsAsync<PersistentChatPolicyModel>().Result;
            }
            return resultModel;
        }

        //Method to Delete Skype Persistant Chat Policies
        public StatusModel DeleteSkypePersistantChatPolicy(int serverRoleId, string policyName)
        {
            StatusModel statusModel = new StatusModel();
            // Unlike the format-based policy deletes, this one puts serverRoleId and policyName in
            // the query string, with the name unescaped. DeleteSkypePersistentChatPolicy formats
            // both into the same constant and escapes the name.
            HttpResponseMessage response = HttpRequest.DeleteAsync(
                                                     UrlConstants.URL_SKYPE_CHATPOLICIES_DELETE + "?serverRoleId=" + serverRoleId +
                                                                                                       "&policyName=" + policyName +
                                                                                                       "&optionalparammeter=none").Result;

            if (response.StatusCode != System.Net.HttpStatusCode.InternalServerError)
            {
                response.EnsureSuccessStatusCode();
                statusModel = response.Content.ReadAsAsync<StatusModel>().Result;
            }
            return statusModel;
        }

        #endregion PersistentChatPolicy

        #region PinPolicy

        //Method to Add Skype Pin Policy
        public PinPolicyModel AddSkypePinPolicy(PinPolicyModel model)
        {
            PinPolicyModel resultModel = new PinPolicyModel();
            // Pin policies use the CLIENTPOLICIES constants for all four operations.
            HttpResponseMessage response = HttpRequest.PostAsJsonAsync<PinPolicyModel>
               (UrlConstants.URL_SKYPE_CLIENTPOLICIES_ADD, model).Result;

            if (response.StatusCode != System.Net.HttpStatusCode.InternalServerError)
            {
                response.EnsureSuccessStatusCode();
                resultModel = response.Content.ReadAsAsync<PinPolicyModel>().Result;
            }
            return resultModel;
        }

        //Method to List Skype Pin Policies
        public PinPolicyListModel ListSkypePinPolicies(int serverRoleId)
        {
            PinPolicyListModel resultModel = new PinPolicyListModel();
            // Reads the role's pin policies from the CLIENTPOLICIES list constant.
            // GetSkypePinPoliciesList is the raw-reply counterpart.
            HttpResponseMessage response = HttpRequest.GetAsync(UrlConstants.URL_SKYPE_CLIENTPOLICIES_GET +
                                                                          "?serverRoleId=" + serverRoleId + "&optionalparammeter=none").Result;

            if (response.StatusCode != System.Net.HttpStatusCode.InternalServerError)
            {
                response.EnsureSuccessStatusCode();
                resultModel = response.Content.ReadAsAsync<PinPolicyListModel>().Result;
            }
            return resultModel;
        }

        //Method to Update Skype Pin Policy
        public PinPolicyModel UpdateSkypePinPolicy(PinPolicyModel model)
        {
            PinPolicyModel resultModel = new PinPolicyModel();
            // POST update. EditSkypePinPolicy uses PUT on the same constant.
            HttpResponseMessage response = HttpRequest.PostAsJsonAsync<PinPolicyModel>
               (UrlConstants.URL_SKYPE_CLIENTPOLICIES_UPDATE, model).Result;

            if (response.StatusCode != System.Net.HttpStatusCode.InternalServerError)
            {
                response.EnsureSuccessStatusCode();
                resultModel = response.Content.ReadAsAsync<PinPolicyModel>().Result;
            }
            return resultModel;
        }

        //Method to Delete Skype Pin Policy
        public HttpResponseMessage DeleteSkypePinPolicy(int serverRoleId, string policyName)
        {
            // The name is formatted in unescaped, and the reply is returned whatever its status.
            HttpResponseMessage response = HttpRequest.DeleteAsync(
                                                     string.Format(UrlConstants.URL_SKYPE_CLIENTPOLICIES_DELETE, serverRoleId, policyName)).Result;

            return response;
        }

        #endregion PinPolicy

        #region LocationPolicy

        //Method to Add Skype Location Policy
        public LocationPolicyModel AddSkypeLocationPolicy(LocationPolicyModel model)
        {
            LocationPolicyModel resultModel = new LocationPolicyModel();
            // Adds a location policy and returns the model the API sends back.
            // CreateSkypeLocationPolicy posts to the same constant.
            HttpResponseMessage response = HttpRequest.PostAsJsonAsync<LocationPolicyModel>
               (UrlConstants.URL_SKYPE_LOCATIONPOLICIES_ADD, model).Result;

            if (response.StatusCode != System.Net.HttpStatusCode.InternalServerError)
            {
                response.EnsureSuccessStatusCode();
                resultModel = response.Content.ReadAsAsync<LocationPolicyModel>().Result;
            }
            return resultModel;
        }

        //Method to List Skype Location Policies
        public LocationPolicyListModel ListSkypeLocationPolicies(int serverRoleId)
        {
            LocationPolicyListModel resultModel = new LocationPolicyListModel();
            // Three page methods (GetSkypeLocationPolicyDetailList, GetSkypeLocationPoliciesList,
            // GetSkypeLocationPolicyList) read this same constant with the same argument.
            HttpResponseMessage response = HttpRequest.GetAsync(UrlConstants.URL_SKYPE_LOCATIONPOLICIES_GET +
                                                                          "?serverRoleId=" + serverRoleId + "&optionalparammeter=none").Result;

            if (response.StatusCode != System.Net.HttpStatusCode.InternalServerError)
            {
                response.EnsureSuccessStatusCode();
                resultModel = response.Content.ReadAsAsync<LocationPolicyListModel>().Result;
            }
            return resultModel;
        }

        //Method to Update Skype Location Policy
        public LocationPolicyModel UpdateSkypeLocationPolicy(LocationPolicyModel model)
        {
            LocationPolicyModel resultModel = new LocationPolicyModel();
            // POST update. EditSkypeLocationPolicy sends PUT to the same constant.
            HttpResponseMessage response = HttpRequest.PostAsJsonAsync<LocationPolicyModel>
               (UrlConstants.URL_SKYPE_LOCATIONPOLICIES_UPDATE, model).Result;

            if (response.StatusCode != System.Net.HttpStatusCode.InternalServerError)
            {
                response.EnsureSuccessStatusCode();
                resultModel = response.Content.ReadAsAsync<LocationPolicyModel>().Result;
            }
            return resultModel;
        }

        //Method to Delete Skype Location Policy
        public HttpResponseMessage DeleteSkypeLocationPolicy(int serverRoleId, string policyName)
        {
            // The role and name are formatted into the pattern, the name unescaped, and the raw
            // reply is returned.
            HttpResponseMessage response = HttpRequest.DeleteAsync(
                                                     string.Format(UrlConstants.URL_SKYPE_LOCATIONPOLICIES_DELETE, serverRoleId, policyName)).Result;

            return response;
        }

        #endregion LocationPolicy

        #region ArchivingPolicy

        //Method to Add Skype Archiving Policy
        public ArchivingPolicyModel AddSkypeArchivingPolicy(ArchivingPolicyModel model)
        {
            ArchivingPolicyModel resultModel = new ArchivingPolicyModel();
            // Adds an archiving policy. CreateSkypeArchivingPolicy posts to the same constant and
            // keeps the raw reply.
            HttpResponseMessage response = HttpRequest.PostAsJsonAsync<ArchivingPolicyModel>
               (UrlConstants.URL_SKYPE_ARCHIVINGPOLICIES_ADD, model).Result;

            if (response.StatusCode != System.Net.HttpStatusCode.InternalServerError)
            {
                response.EnsureSuccessStatusCode();
                resultModel = response.Content.ReadAsAsync<ArchivingPolicyModel>().Result;
            }
            return resultModel;
        }

        //Method to List Skype Archiving Policies
        public ArchivingPolicyListModel ListSkypeArchivingPolicies(int serverRoleId)
        {
            ArchivingPolicyListModel resultModel = new ArchivingPolicyListModel();
            // The query carries the role id, and GetSkypeArchivingPoliciesList reads the same
            // constant through Get.
            HttpResponseMessage response = HttpRequest.GetAsync(UrlConstants.URL_SKYPE_ARCHIVINGPOLICIES_GET +
                                                                           "?serverRoleId=" + serverRoleId + "&optionalparammeter=none").Result;

            if (response.StatusCode != System.Net.HttpStatusCode.InternalServerError)
            {
                response.EnsureSuccessStatusCode();
                resultModel = response.Content.ReadAsAsync<ArchivingPolicyListModel>().Result;
            }
            return resultModel;
        }

        //Method to Update Skype Archiving Policies
        public ArchivingPolicyModel UpdateSkypeArchivingPolicy(ArchivingPolicyModel model)
        {
            ArchivingPolicyModel resultModel = new ArchivingPolicyModel();
            // POST update. EditSkypeArchivingPolicy uses PUT on this constant.
            HttpResponseMessage response = HttpRequest.PostAsJsonAsync<ArchivingPolicyModel>
               (UrlConstants.URL_SKYPE_ARCHIVINGPOLICIES_UPDATE, model).Result;

            if (response.StatusCode != System.Net.HttpStatusCode.InternalServerError)
            {
                response.EnsureSuccessStatusCode();
                resultModel = response.Content.ReadAsAsync<ArchivingPolicyModel>().Result;
            }
            return resultModel;
        }

        //Method to Delete Skype Archiving Policies
        public HttpResponseMessage DeleteSkypeArchivingPolicy(int serverRoleId, string policyName)
        {
            // Role then name go into the pattern, the name unescaped. Any status comes back to the
            // caller.
            HttpResponseMessage response = HttpRequest.DeleteAsync(
                                                     string.Format(UrlConstants.URL_SKYPE_ARCHIVINGPOLICIES_DELETE, serverRoleId, policyName)).Result;

            return response;
        }

        #endregion ArchivingPolicy

        #region ConferencingPolicy

        //Method to Add Skype Conferencing Policy
        public ConferencingPolicyModel AddSkypeConferencingPolicy(ConferencingPolicyModel model)
        {
            ConferencingPolicyModel resultModel = new ConferencingPolicyModel();
            // Adds a conferencing policy and returns the model the API sends back.
            HttpResponseMessage response = HttpRequest.PostAsJsonAsync<ConferencingPolicyModel>
               (UrlConstants.URL_SKYPE_CONFERENCINGPOLICIES_ADD, model).Result;

            if (response.StatusCode != System.Net.HttpStatusCode.InternalServerError)
            {
                response.EnsureSuccessStatusCode();
                resultModel = response.Content.ReadAsAsync<ConferencingPolicyModel>().Result;
            }
            return resultModel;
        }

        //Method to List Skype Conferencing Policies
        public ConferencingPolicyListModel ListSkypeConferencingPolicies(int serverRoleId)
        {
            ConferencingPolicyListModel resultModel = new ConferencingPolicyListModel();
            // The role id goes in the query. GetSkypeConferencingPoliciesList reads this constant
            // through Get.
            HttpResponseMessage response = HttpRequest.GetAsync(UrlConstants.URL_SKYPE_CONFERENCINGPOLICIES_GET +
                                                                          "?serverRoleId=" + serverRoleId + "&optionalparammeter=none").Result;

            if (response.StatusCode != System.Net.HttpStatusCode.InternalServerError)
            {
                response.EnsureSuccessStatusCode();
                resultModel = response.Content.ReadAsAsync<ConferencingPolicyListModel>().Result;
            }
            return resultModel;
        }

        //Method to Update Skype Conferencing Policies
        public ConferencingPolicyModel UpdateSkypeConferencingPolicy(ConferencingPolicyModel model)
        {
            ConferencingPolicyModel resultModel = new ConferencingPolicyModel();
            // POST update. EditSkypeConferencingPolicy sends PUT to this constant.
            HttpResponseMessage response = HttpRequest.PostAsJsonAsync<ConferencingPolicyModel>
               (UrlConstants.URL_SKYPE_CONFERENCINGPOLICIES_UPDATE, model).Result;

            if (response.StatusCode != System.Net.HttpStatusCode.InternalServerError)
            {
                response.EnsureSuccessStatusCode();
                resultModel = response.Content.ReadAsAsync<ConferencingPolicyModel>().Result;
            }
            return resultModel;
        }

        //Method to Delete Skype Conferencing Policies
        public HttpResponseMessage DeleteSkypeConferencingPolicy(int serverRoleId, string policyName)
        {
            // Role and unescaped name are formatted into the delete pattern, and the reply is
            // returned unchecked.
            HttpResponseMessage response = HttpRequest.DeleteAsync(
                                                     string.Format(UrlConstants.URL_SKYPE_CONFERENCINGPOLICIES_DELETE, serverRoleId, policyName)).Result;

            return response;
        }

        #endregion ConferencingPolicy

        #region ExternalAccessPolicy

        //Method to Add Skype External Access Policy
        public ExternalAccessPolicyModel AddSkypeExternalAccessPolicy(ExternalAccessPolicyModel model)
        {
            ExternalAccessPolicyModel resultModel = new ExternalAccessPolicyModel();
            // Adds an external access policy. CreateSkypeExternalAccessPolicy posts to the same
            // constant.
            HttpResponseMessage response = HttpRequest.PostAsJsonAsync<ExternalAccessPolicyModel>
               (UrlConstants.URL_SKYPE_EXTERNALACCESSPOLICIES_ADD, model).Result;

            if (response.StatusCode != System.Net.HttpStatusCode.InternalServerError)
            {
                response.EnsureSuccessStatusCode();
                resultModel = response.Content.ReadAsAsync<ExternalAccessPolicyModel>().Result;
            }
            return resultModel;
        }

        //Method to List Skype External Access Policies
        public ExternalAccessPolicyListModel ListSkypeExternalAccessPolicies(int serverRoleId)
        {
            ExternalAccessPolicyListModel resultModel = new ExternalAccessPolicyListModel();
            // Lists per role through the query. GetSkypeExternalAccessPoliciesList is the
            // raw-reply reader of this constant.
            HttpResponseMessage response = HttpRequest.GetAsync(UrlConstants.URL_SKYPE_EXTERNALACCESSPOLICIES_GET +
                                                                          "?serverRoleId=" + serverRoleId + "&optionalparammeter=none").Result;

            if (response.StatusCode != System.Net.HttpStatusCode.InternalServerError)
            {
                response.EnsureSuccessStatusCode();
                resultModel = response.Content.ReadAsAsync<ExternalAccessPolicyListModel>().Result;
            }
            return resultModel;
        }

        //Method to Update Skype External Access Policies
        public ExternalAccessPolicyModel UpdateSkypeExternalAccessPolicy(ExternalAccessPolicyModel model)
        {
            ExternalAccessPolicyModel resultModel = new ExternalAccessPolicyModel();
            // POST update. EditSkypeExternalAccessPolicy uses PUT here.
            HttpResponseMessage response = HttpRequest.PostAsJsonAsync<ExternalAccessPolicyModel>
               (UrlConstants.URL_SKYPE_EXTERNALACCESSPOLICIES_UPDATE, model).Result;

            if (response.StatusCode != System.Net.HttpStatusCode.InternalServerError)
            {
                response.EnsureSuccessStatusCode();
                resultModel = response.Content.ReadAsAsync<ExternalAccessPolicyModel>().Result;
            }
            return resultModel;
        }

        //Method to Delete Skype External Access Policies
        public HttpResponseMessage DeleteSkypeExternalAccessPolicy(int serverRoleId, string policyName)
        {
            // Role and unescaped name are formatted in, and the reply is returned whatever its
            // status.
            HttpResponseMessage response = HttpRequest.DeleteAsync(
                                                     string.Format(UrlConstants.URL_SKYPE_EXTERNALACCESSPOLICIES_DELETE, serverRoleId, policyName)).Result;

            return response;
        }

        #endregion ExternalAccessPolicy

        #region MobilityPolicy

        //Method to Add Skype Mobility Policy
        public MobilityPolicyModel AddSkypeMobilityPolicy(MobilityPolicyModel model)
        {
            MobilityPolicyModel resultModel = new MobilityPolicyModel();
            // Adds a mobility policy and returns the model the API sends back.
            HttpResponseMessage response = HttpRequest.PostAsJsonAsync<MobilityPolicyModel>
               (UrlConstants.URL_SKYPE_MOBILITYPOLICIES_ADD, model).Result;

            if (response.StatusCode != System.Net.HttpStatusCode.InternalServerError)
            {
                response.EnsureSuccessStatusCode();
                resultModel = response.Content.ReadAsAsync<MobilityPolicyModel>().Result;
            }
            return resultModel;
        }

        //Method to List Skype Mobility Policy
        public MobilityPolicyListModel ListSkypeMobilityPolicies(int serverRoleId)
        {
            MobilityPolicyListModel resultModel = new MobilityPolicyListModel();
            // The role id goes in the query. GetSkypeMobilityPoliciesList reads the same constant
            // through Get.
            HttpResponseMessage response = HttpRequest.GetAsync(UrlConstants.URL_SKYPE_MOBILITYPOLICIES_GET +
                                                                          "?serverRoleId=" + serverRoleId + "&optionalparammeter=none").Result;

            if (response.StatusCode != System.Net.HttpStatusCode.InternalServerError)
            {
                response.EnsureSuccessStatusCode();
                resultModel = response.Content.ReadAsAsync<MobilityPolicyListModel>().Result;
            }
            return resultModel;
        }

        //Method to Update Skype Mobility Policy
        public MobilityPolicyModel UpdateSkypeMobilityPolicy(MobilityPolicyModel model)
        {
            MobilityPolicyModel resultModel = new MobilityPolicyModel();
            // POST update. EditSkypeMobilityPolicy sends PUT to this constant.
            HttpResponseMessage response = HttpRequest.PostAsJsonAsync<MobilityPolicyModel>
               (UrlConstants.URL_SKYPE_MOBILITYPOLICIES_UPDATE, model).Result;

            if (response.StatusCode != System.Net.HttpStatusCode.InternalServerError)
            {
                response.EnsureSuccessStatusCode();
                resultModel = response.Content.ReadAsAsync<MobilityPolicyModel>().Result;
            }
            return resultModel;
        }

        //Method to Delete Skype Mobility Policy
        public HttpResponseMessage DeleteSkypeMobilityPolicy(int serverRoleId, string policyName)
        {
            // Role and unescaped name are formatted into the delete pattern, and the raw reply is
            // returned.
            HttpResponseMessage response = HttpRequest.DeleteAsync(
                                                     string.Format(UrlConstants.URL_SKYPE_MOBILITYPOLICIES_DELETE, serverRoleId, policyName)).Result;

            return response;
        }

        #endregion Skype MobilityPolicy

        #region Skype MeetingConfiguration

        //Method to Add Skype Meeting Configuration
        public MeetingConfigurationModel AddSkypeMeetingConfiguration(MeetingConfigurationModel model)
        {
            MeetingConfigurationModel resultModel = new MeetingConfigurationModel();
            // Adds a meeting configuration. CreateSkypeMeetingConfiguration posts to the same
            // constant.
            HttpResponseMessage response = HttpRequest.PostAsJsonAsync<MeetingConfigurationModel>
               (UrlConstants.URL_SKYPE_MEETINGCONFIGURATION_ADD, model).Result;

            if (response.StatusCode != System.Net.HttpStatusCode.InternalServerError)
            {
                response.EnsureSuccessStatusCode();
                resultModel = response.Content.ReadAsAsync<MeetingConfigurationModel>().Result;
            }
            return resultModel;
        }

        //Method to List Skype Meeting Configuration
        public MeetingConfigurationListModel ListSkypeMeetingConfiguration(int serverRoleId)
        {
            MeetingConfigurationListModel resultModel = new MeetingConfigurationListModel();
            // Configurations are listed per role through the query.
            // GetSkypeMeetingConfigurationList is the raw-reply counterpart.
            HttpResponseMessage response = HttpRequest.GetAsync(UrlConstants.URL_SKYPE_MEETINGCONFIGURATION_GET +
                                                                          "?serverRoleId=" + serverRoleId + "&optionalparammeter=none").Result;

            if (response.StatusCode != System.Net.HttpStatusCode.InternalServerError)
            {
                response.EnsureSuccessStatusCode();
                resultModel = response.Content.ReadAsAsync<MeetingConfigurationListModel>().Result;
            }
            return resultModel;
        }

        //Method to Update Skype Meeting Configuration
        public MeetingConfigurationModel UpdateSkypeMeetingConfiguration(MeetingConfigurationModel model)
        {
            MeetingConfigurationModel resultModel = new MeetingConfigurationModel();
            // POST update. EditSkypeMeetingConfiguration uses PUT on this constant.
            HttpResponseMessage response = HttpRequest.PostAsJsonAsync<MeetingConfigurationModel>
               (UrlConstants.URL_SKYPE_MEETINGCONFIGURATION_UPDATE, model).Result;

            if (response.StatusCode != System.Net.HttpStatusCode.InternalServerError)
            {
                response.EnsureSuccessStatusCode();
                resultModel = response.Content.ReadAsAsync<MeetingConfigurationModel>().Result;
            }
            return resultModel;
        }

        //Method to Delete Skype Meeting Configuration
        public HttpResponseMessage DeleteSkypeMeetingConfiguration(int serverRoleId, string name)
        {
            // parameter used by the policy deletes.
            HttpResponseMessage response = HttpRequest.DeleteAsync(
                                                     string.Format(UrlConstants.URL_SKYPE_MEETINGCONFIGURATION_DELETE, serverRoleId, name)).Result;

            // The configuration name fills {1}, unescaped, after the role id, and the reply is
            // returned unchecked.
            return response;
        }

        #endregion

        #endregion

            #region Skype server pages (SkypeServerController): the API's answer itself

        /// <summary>
        /// Turns each value into text with Convert.ToString and escapes it with
        /// Uri.EscapeDataString before string.Format puts it into the pattern. The values 3 and "a
        /// b&amp;c" become "3" and "a%20b%26c", and a null becomes an empty string. string.Format
        /// ignores values the pattern has no placeholder for. The method waits with .Result and
        /// returns the reply whatever its status.
        /// </summary>
        private HttpResponseMessage Get(string route, params object[] values)
        {
            return HttpRequest.GetAsync(string.Format(route, values.Select(v => (object)Uri.EscapeDataString(Convert.ToString(v))).ToArray())).Result;
        }

        /// <summary>
        /// Builds the request by hand so that POST or PUT alike can carry a JSON body. The input is
        /// serialized with Newtonsoft's default settings into a UTF-8 application/json string. The
        /// route is used as given, with nothing escaped.
        /// </summary>
        private HttpResponseMessage Send(HttpMethod method, string route, object input)
        {
            return HttpRequest.SendAsync(new HttpRequestMessage(method, route) { Content = new StringContent(JsonConvert.SerializeObject(input), System.Text.Encoding.UTF8, "application/json") }).Result;
        }

        /// <summary>
        /// Builds the anonymous body that the connectivity, pool and application-service page calls
        /// post. The parameter order differs from the property order: serverType, the second
        /// argument, lands in SkypeServerType, and userName and userPassword become AdminUserName
        /// and AdminUserPassword.
        /// </summary>
        private static object Settings(string serverIp, string serverType, string hostName, string userName, string userPassword)
        {
            return new { ServerIp = serverIp, HostName = hostName, AdminUserName = userName, AdminUserPassword = userPassword, SkypeServerType = serverType };
        }

        /// <summary>The Skype for Business servers: the server roles named Lync (their id and server name).</summary>
        public List<AyncComboboxDataOptionModel> GetSkypeServers()
        {
            // The role name is concatenated before Get, so it is not escaped and no values are
            // formatted in. A body without a Roles key yields an empty array, and a body that is
            // not a JSON object makes JObject.Parse throw.
            var roles = JObject.Parse(Get("Server-Roles?roleName=" + ServerRoleNames.Lync).Content.ReadAsStringAsync().Result)["Roles"] ?? new JArray();
            // Each role becomes an option built from RoleId and ServerName, read as strings. A
            // role that lacks either key gives null in that place.
            return roles.Select(x => new AyncComboboxDataOptionModel((string)x["RoleId"], (string)x["ServerName"])).ToList();
        }

        /// <summary>
        /// Posts the unwrapped Settings body to the connectivity-check constant and hands back the
        /// reply as it came.
        /// </summary>
        public HttpResponseMessage TestSkypeServerConnection(string serverIp, string serverType, string hostName, string userName, string userPassword) => Send(HttpMethod.Post, UrlConstants.URL_SKYPE_CONNECTIVITY_CHECK, Settings(serverIp, serverType, hostName, userName, userPassword));

        /// <summary>
        /// Same Settings body, posted to the registrar pool constant. The caller reads the pools
        /// out of the raw reply.
        /// </summary>
        public HttpResponseMessage GetRegistrarPoolsOfSkypeServer(string serverIp, string serverType, string hostName, string userName, string userPassword) => Send(HttpMethod.Post, UrlConstants.URL_SKYPE_REGISTRAR_POOLS_GET, Settings(serverIp, serverType, hostName, userName, userPassword));

        /// <summary>
        /// Same Settings body, posted to the application-services constant.
        /// </summary>
        public HttpResponseMessage GetApplicationServicesOfSkypeServer(string serverIp, string serverType, string hostName, string userName, string userPassword) => Send(HttpMethod.Post, UrlConstants.URL_SKYPE_APPLICATIONSERVICES_GET, Settings(serverIp, serverType, hostName, userName, userPassword));

        /// <summary>A page of the line URIs (top of them after skip; all when top is 0) holding the search phrase.</summary>
        public HttpResponseMessage GetLineURIList(int serverRoleId, int top, int skip, string sortBy, string sortOrder, string searchPhrase)
        {
            // IsPaged is sent as True or False, the text Convert.ToString gives a bool. top 25
            // with skip 50 sends PageSize 25 and PageNumber 50/25+1 = 3. skip 60 with top 25 also
            // gives page 3, because integer division rounds down. top 0 sends IsPaged False,
            // PageSize 10 and page 1. A null search phrase becomes an empty SearchTerm.
            return Get(UrlConstants.URL_SEARCH_LINEURI + "?IsPaged={0}&PageSize={1}&PageNumber={2}&SearchTerm={3}", top > 0, top > 0 ? top : 10, top > 0 ? skip / top + 1 : 1, searchPhrase ?? "");
        }

        /// <summary>The line URIs the user (a login name) holds.</summary>
        public HttpResponseMessage GetAssignedSkypeUsersLineUri(string userName) => Get(UrlConstants.URL_SEARCH_LINEURI + "?IsPaged=false&SearchTerm={0}", userName);

        /// <summary>
        /// The user id is formatted into the route, and Send does not escape it. The body is
        /// reshaped: for AssignedLineUriId 12 it reads
        /// {"IsClosureAllowed":false,"LineUrisList":[{"LineUriId":12}]}, one line URI per call.
        /// </summary>
        public HttpResponseMessage AssignSkypeLineURIs2User(AssignSkypeLineURIsModel input) => Send(HttpMethod.Post, string.Format(UrlConstants.URL_SKYPE_LINEURI_ASSIGN, input.UserId), new { IsClosureAllowed = false, LineUrisList = new[] { new { LineUriId = input.AssignedLineUriId } } });

        /// <summary>
        /// Formats serverRoleId into the federated-domain list constant through Get, so the value
        /// is escaped.
        /// </summary>
        public HttpResponseMessage GetFederatedDomainsBySearchString(int serverRoleId, string searchString) => Get(UrlConstants.URL_SKYPE_FEDERATEDDOMAIN_LIST_GET, serverRoleId);

        /// <summary>
        /// The pool list is read by server role alone, formatted into
        /// URL_SKYPE_SERVERREGISTRARPOOLS_GET.
        /// </summary>
        public HttpResponseMessage GetUsersSkypeServerPool(string userName, int serverRoleId) => Get(UrlConstants.URL_SKYPE_SERVERREGISTRARPOOLS_GET, serverRoleId);

        /// <summary>
        /// SkypePool "3,7," splits into "3", "7" and "", the empty piece is dropped, and
        /// ServerPools becomes [{ServerPoolId:3},{ServerPoolId:7}]; a null SkypePool sends an empty
        /// array. The Select is lazy and runs while Send serializes, so a piece such as "x" makes
        /// int.Parse throw FormatException there, before any request goes out.
        /// </summary>
        public HttpResponseMessage AssignSkypeServerPool2User(AssignSkypeServerPoolListModel input) => Send(HttpMethod.Post, string.Format(UrlConstants.URL_SKYPE_SERVERREGISTRARPOOLS_ASSIGN, input.UserId), new { input.UserId, input.ServerRoleId, ServerPools = (input.SkypePool ?? "").Split(',').Where(x => x != "").Select(x => new { ServerPoolId = int.Parse(x) }) });

        /// <summary>
        /// Reads the role's application services from the same constant as
        /// GetSkypeApplicationServices, through the escaping Get.
        /// </summary>
        public HttpResponseMessage GetUsersApplicationServices(string userName, int serverRoleId) => Get(UrlConstants.URL_SKYPE_SERVERAPPLICATIONSERVICES_GET, serverRoleId);

        /// <summary>
        /// The body holds UserId, ServerRoleId and an ApplicationServices array with exactly one
        /// entry, { Id = input.Id }, so each call assigns one service.
        /// </summary>
        public HttpResponseMessage AssignSkypeServerApplicationServices2User(AssignSkypeServerApplicationServicesListModel input) => Send(HttpMethod.Post, string.Format(UrlConstants.URL_SKYPE_SERVERAPPLICATIONSERVICES_ASSIGN, input.UserId), new { input.UserId, input.ServerRoleId, ApplicationServices = new[] { new { input.Id } } });

        /// <summary>The policy profiles holding the search's filter; ErrorMessage is the API's message when it says it failed.</summary>
        public SkypeResponseMessage GetSkypePolicyProfileList(SkypePolicyProfileSearchModel searchModel) => new SkypeResponseMessage(Get(UrlConstants.URL_SEARCH_POLICYPROFILE + "?IsPaged=false&SearchTerm={0}", searchModel.Filter ?? ""));

        /// <summary>
        /// Formats serverRoleId as {0} and 0 as {1}. GetUsersSkypeUserPolicies also sends "0" there
        /// when it has no user name, so in that case both calls build the same route.
        /// </summary>
        public HttpResponseMessage GetSkypeUserPoliciesDetail(int serverRoleId) => Get(UrlConstants.URL_SKYPE_USERPOLICIES_GET, serverRoleId, 0);

        /// <summary>
        /// The profile id fills the route pattern, while the typed GetPolicyProfileDetail sends it
        /// in the query instead.
        /// </summary>
        public HttpResponseMessage GetSkypePolicyProfileDetail(int profileId) => Get(UrlConstants.URL_SKYPE_POLICYPROFILE_DETAIL_GET, profileId);

        /// <summary>
        /// Posts the profile model unchanged and returns the raw reply.
        /// </summary>
        public HttpResponseMessage CreateSkypePolicyProfile(SkypePolicyProfileModel model) => Send(HttpMethod.Post, UrlConstants.URL_SKYPE_POLICYPROFILE_ADD, model);

        /// <summary>
        /// Calls HttpRequest.DeleteAsync directly rather than Get, so the id is formatted in by
        /// plain string.Format; an int needs no escaping.
        /// </summary>
        public HttpResponseMessage DeleteSkypePolicyProfile(int skypePolicyProfileId) => HttpRequest.DeleteAsync(string.Format(UrlConstants.URL_SKYPE_POLICYPROFILE_DELETE, skypePolicyProfileId)).Result;

        /// <summary>
        /// A null user name becomes "0"; any other name is escaped by Get before it fills {1}.
        /// </summary>
        public HttpResponseMessage GetUsersSkypeUserPolicies(string userName, int serverRoleId) => Get(UrlConstants.URL_SKYPE_USERPOLICIES_GET, serverRoleId, userName ?? "0");

        /// <summary>The user's policies by their ids (the API keeps a policy of each type by id): each policy field holds its id.</summary>
        public HttpResponseMessage AssignedSkypeUserPolicies2User(SkypeUserPoliciesListModel input) => Send(HttpMethod.Post, string.Format(UrlConstants.URL_SKYPE_USERPOLICIES_ASSIGN, input.UserId), new
        {
            input.ServerRoleId,
            Policies = new { APId = PolicyId(input.ArchivingPolicy), CFPId = PolicyId(input.ConferencingPolicy), LPId = PolicyId(input.LocationPolicy), MPId = PolicyId(input.MobilityPolicy), PPId = PolicyId(input.PINPolicy), VPId = PolicyId(input.VoicePolicy) }
        });

        /// <summary>
        /// Policy fields hold ids as text: "12" becomes 12, while null, an empty string or a
        /// non-numeric name becomes null, which the default serializer writes as JSON null.
        /// </summary>
        private static int? PolicyId(string policy) => int.TryParse(policy, out var id) ? id : (int?)null;

        /// <summary>
        /// Reads the role's XMPP partners through Get and returns the raw reply.
        /// </summary>
        public HttpResponseMessage GetSkypeXmppFederatedPartnersList(int serverRoleId) => Get(UrlConstants.URL_SKYPE_XMPP_FEDERATED_PARTNER_LIST_GET, serverRoleId);

        /// <summary>
        /// Sends exactly the same request as GetSkypeXmppFederatedPartnersList.
        /// </summary>
        public HttpResponseMessage GetSkypeXmppFederatedPartnersForGrid(int serverRoleId) => Get(UrlConstants.URL_SKYPE_XMPP_FEDERATED_PARTNER_LIST_GET, serverRoleId);

        /// <summary>Adds each partner; the answer is the first refusal, else the last addition's.</summary>
        public HttpResponseMessage CreateSkypeXmppFederatedPartners(List<SkypeXmppFederatedPartnersModel> partners)
        {
            // Starts as null, so an empty partner list sends no request and returns null. Callers
            // must check for that before reading the reply.
            HttpResponseMessage response = null;
            foreach (var partner in partners)
            {
                // Each partner is posted on its own, in list order, and each call waits for its
                // reply before the next starts.
                response = Send(HttpMethod.Post, UrlConstants.URL_SKYPE_XMPP_FEDERATED_PARTNER_ADD, partner);
                // Stops at the first non-success reply, so later partners are not sent. Partners
                // posted before it have already gone out, and nothing here undoes them.
                if (!response.IsSuccessStatusCode) break;
            }
            return response;
        }

        /// <summary>
        /// PUT to the update constant, which the typed UpdateXmppFederatedPartner uses with POST.
        /// </summary>
        public HttpResponseMessage EditSkypeXmppFederatedPartners(SkypeXmppFederatedPartnersModel model) => Send(HttpMethod.Put, UrlConstants.URL_SKYPE_XMPP_FEDERATED_PARTNER_UPDATE, model);

        /// <summary>
        /// The domain name is escaped here, with null becoming empty, and formatted in after
        /// serverRoleId. The typed delete sends both in the query instead.
        /// </summary>
        public HttpResponseMessage DeleteSkypeXmppFederatedPartners(int serverRoleId, string domainName) => HttpRequest.DeleteAsync(string.Format(UrlConstants.URL_SKYPE_XMPP_FEDERATED_PARTNER_DELETE, serverRoleId, Uri.EscapeDataString(domainName ?? ""))).Result;

        /// <summary>
        /// Sends the same request as GetSkypeDialPlanPolicyList.
        /// </summary>
        public HttpResponseMessage GetSkypeDialPlanPolicyListWithDetail(int serverRoleId) => Get(UrlConstants.URL_SKYPE_DAILPLANPOLICIES_GET, serverRoleId);

        public HttpResponseMessage GetSkypeDialPlanPolicyList(int serverRoleId) => Get(UrlConstants.URL_SKYPE_DAILPLANPOLICIES_GET, serverRoleId);

        /// <summary>
        /// Posts the dial plan model unchanged and returns the raw reply.
        /// </summary>
        public HttpResponseMessage CreateSkypeDialPlanPolicy(SkypeDialPlanPolicyModel model) => Send(HttpMethod.Post, UrlConstants.URL_SKYPE_DAILPLANPOLICIES_ADD, model);

        public HttpResponseMessage EditSkypeDialPlanPolicy(SkypeDialPlanPolicyModel model, IEnumerable<NormalizationRulesModel> normalizationRules)
        {
            // A null rules sequence keeps the model's own rules, while any non-null one, even an
            // empty one, replaces them. The caller's model object is changed in place before it is
            // sent.
            model.NormalizationRules = normalizationRules?.ToList() ?? model.NormalizationRules;
            return Send(HttpMethod.Put, UrlConstants.URL_SKYPE_DAILPLANPOLICIES_UPDATE, model);
        }

        /// <summary>
        /// Sends the same request as GetSkypeVoicePoliciesList.
        /// </summary>
        public HttpResponseMessage GetSkypeVoicePoliciesListWithGridBind(int serverRoleId) => Get(UrlConstants.URL_SKYPE_VOICEPOLICIES_GET, serverRoleId);

        public HttpResponseMessage GetSkypeVoicePoliciesList(int serverRoleId) => Get(UrlConstants.URL_SKYPE_VOICEPOLICIES_GET, serverRoleId);

        /// <summary>Adds the voice policy with the PSTN usages chosen, then the custom ones (PstnUsage, ';' between them).</summary>
        public HttpResponseMessage CreateSkypeVoicePolicy(VoicePolicyModel model, string[] selectedPstn) => Send(HttpMethod.Post, UrlConstants.URL_SKYPE_VOICEPOLICIES_ADD, WithUsages(model, selectedPstn));

        /// <summary>
        /// Same PSTN merge as CreateSkypeVoicePolicy, sent as PUT to the update constant.
        /// </summary>
        public HttpResponseMessage EditSkypeVoicePolicy(VoicePolicyModel model, string[] selectedPstn) => Send(HttpMethod.Put, UrlConstants.URL_SKYPE_VOICEPOLICIES_UPDATE, WithUsages(model, selectedPstn));

        private static VoicePolicyModel WithUsages(VoicePolicyModel model, string[] selectedPstn)
        {
            // The chosen usages come first, then PstnUsage split on ';' with empty pieces dropped,
            // and exact, case-sensitive repeats are removed. For selected ["Local","Intl"] and
            // PstnUsage "Intl;Custom;;" the list is ["Local","Intl","Custom"]. A null array or
            // null text counts as empty.
            model.PstnUsages = (selectedPstn ?? new string[0]).Concat((model.PstnUsage ?? "").Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries)).Distinct().ToList();
            // Returns the object it changed, so the caller's model also carries the merged list
            // afterwards.
            return model;
        }

        /// <summary>
        /// Reads chat policies by role through Get.
        /// </summary>
        public HttpResponseMessage GetSkypePersistentChatPoliciesList(int serverRoleId) => Get(UrlConstants.URL_SKYPE_CHATPOLICIES_GET, serverRoleId);

        /// <summary>
        /// Posts the chat policy model unchanged.
        /// </summary>
        public HttpResponseMessage CreateSkypePersistantChatPolicy(PersistentChatPolicyModel model) => Send(HttpMethod.Post, UrlConstants.URL_SKYPE_CHATPOLICIES_ADD, model);

        /// <summary>
        /// PUT, while the typed UpdateSkypePersistantChatPolicy posts to the same constant.
        /// </summary>
        public HttpResponseMessage EditSkypePersistantChatPolicy(PersistentChatPolicyModel model) => Send(HttpMethod.Put, UrlConstants.URL_SKYPE_CHATPOLICIES_UPDATE, model);

        /// <summary>
        /// The policy name is escaped, with null becoming empty, before string.Format puts it after
        /// the role id.
        /// </summary>
        public HttpResponseMessage DeleteSkypePersistentChatPolicy(int serverRoleId, string policyName) => HttpRequest.DeleteAsync(string.Format(UrlConstants.URL_SKYPE_CHATPOLICIES_DELETE, serverRoleId, Uri.EscapeDataString(policyName ?? ""))).Result;

        public HttpResponseMessage GetSkypeArchivingPoliciesList(int serverRoleId) => Get(UrlConstants.URL_SKYPE_ARCHIVINGPOLICIES_GET, serverRoleId);

        /// <summary>
        /// Posts the archiving model unchanged and returns the raw reply.
        /// </summary>
        public HttpResponseMessage CreateSkypeArchivingPolicy(ArchivingPolicyModel model) => Send(HttpMethod.Post, UrlConstants.URL_SKYPE_ARCHIVINGPOLICIES_ADD, model);

        /// <summary>
        /// PUT to the archiving update constant.
        /// </summary>
        public HttpResponseMessage EditSkypeArchivingPolicy(ArchivingPolicyModel model) => Send(HttpMethod.Put, UrlConstants.URL_SKYPE_ARCHIVINGPOLICIES_UPDATE, model);

        public HttpResponseMessage GetSkypeMobilityPoliciesList(int serverRoleId) => Get(UrlConstants.URL_SKYPE_MOBILITYPOLICIES_GET, serverRoleId);

        /// <summary>
        /// Posts the mobility model unchanged.
        /// </summary>
        public HttpResponseMessage CreateSkypeMobilityPolicy(MobilityPolicyModel model) => Send(HttpMethod.Post, UrlConstants.URL_SKYPE_MOBILITYPOLICIES_ADD, model);

        /// <summary>
        /// PUT to the mobility update constant.
        /// </summary>
        public HttpResponseMessage EditSkypeMobilityPolicy(MobilityPolicyModel model) => Send(HttpMethod.Put, UrlConstants.URL_SKYPE_MOBILITYPOLICIES_UPDATE, model);

        public HttpResponseMessage GetSkypeExternalAccessPoliciesList(int serverRoleId) => Get(UrlConstants.URL_SKYPE_EXTERNALACCESSPOLICIES_GET, serverRoleId);

        /// <summary>
        /// Posts the external access model unchanged.
        /// </summary>
        public HttpResponseMessage CreateSkypeExternalAccessPolicy(ExternalAccessPolicyModel model) => Send(HttpMethod.Post, UrlConstants.URL_SKYPE_EXTERNALACCESSPOLICIES_ADD, model);

        /// <summary>
        /// PUT to the external access update constant.
        /// </summary>
        public HttpResponseMessage EditSkypeExternalAccessPolicy(ExternalAccessPolicyModel model) => Send(HttpMethod.Put, UrlConstants.URL_SKYPE_EXTERNALACCESSPOLICIES_UPDATE, model);

        public HttpResponseMessage GetSkypeConferencingPoliciesList(int serverRoleId) => Get(UrlConstants.URL_SKYPE_CONFERENCINGPOLICIES_GET, serverRoleId);

        /// <summary>
        /// Posts the conferencing model unchanged.
        /// </summary>
        public HttpResponseMessage CreateSkypeConferencingPolicy(ConferencingPolicyModel model) => Send(HttpMethod.Post, UrlConstants.URL_SKYPE_CONFERENCINGPOLICIES_ADD, model);

        /// <summary>
        /// PUT to the conferencing update constant.
        /// </summary>
        public HttpResponseMessage EditSkypeConferencingPolicy(ConferencingPolicyModel model) => Send(HttpMethod.Put, UrlConstants.URL_SKYPE_CONFERENCINGPOLICIES_UPDATE, model);

        public HttpResponseMessage GetSkypePinPoliciesList(int serverRoleId) => Get(UrlConstants.URL_SKYPE_CLIENTPOLICIES_GET, serverRoleId);

        /// <summary>
        /// Posts to the CLIENTPOLICIES add constant, as the typed AddSkypePinPolicy does.
        /// </summary>
        public HttpResponseMessage CreateSkypePinPolicy(PinPolicyModel model) => Send(HttpMethod.Post, UrlConstants.URL_SKYPE_CLIENTPOLICIES_ADD, model);

        /// <summary>
        /// PUT to the CLIENTPOLICIES update constant.
        /// </summary>
        public HttpResponseMessage EditSkypePinPolicy(PinPolicyModel model) => Send(HttpMethod.Put, UrlConstants.URL_SKYPE_CLIENTPOLICIES_UPDATE, model);

        /// <summary>
        /// All three location list reads send this same request.
        /// </summary>
        public HttpResponseMessage GetSkypeLocationPolicyDetailList(int serverRoleId) => Get(UrlConstants.URL_SKYPE_LOCATIONPOLICIES_GET, serverRoleId);

        public HttpResponseMessage GetSkypeLocationPoliciesList(int serverRoleId) => Get(UrlConstants.URL_SKYPE_LOCATIONPOLICIES_GET, serverRoleId);

        public HttpResponseMessage GetSkypeLocationPolicyList(int serverRoleId) => Get(UrlConstants.URL_SKYPE_LOCATIONPOLICIES_GET, serverRoleId);

        /// <summary>
        /// Posts the location model unchanged.
        /// </summary>
        public HttpResponseMessage CreateSkypeLocationPolicy(LocationPolicyModel model) => Send(HttpMethod.Post, UrlConstants.URL_SKYPE_LOCATIONPOLICIES_ADD, model);

        /// <summary>
        /// PUT to the location update constant.
        /// </summary>
        public HttpResponseMessage EditSkypeLocationPolicy(LocationPolicyModel model) => Send(HttpMethod.Put, UrlConstants.URL_SKYPE_LOCATIONPOLICIES_UPDATE, model);

        public HttpResponseMessage GetSkypeMeetingConfigurationList(int serverRoleId) => Get(UrlConstants.URL_SKYPE_MEETINGCONFIGURATION_GET, serverRoleId);

        /// <summary>
        /// Posts the meeting configuration unchanged.
        /// </summary>
        public HttpResponseMessage CreateSkypeMeetingConfiguration(MeetingConfigurationModel model) => Send(HttpMethod.Post, UrlConstants.URL_SKYPE_MEETINGCONFIGURATION_ADD, model);

        /// <summary>
        /// PUT to the meeting configuration update constant.
        /// </summary>
        public HttpResponseMessage EditSkypeMeetingConfiguration(MeetingConfigurationModel model) => Send(HttpMethod.Put, UrlConstants.URL_SKYPE_MEETINGCONFIGURATION_UPDATE, model);

        /// <summary>
        /// Same request as GetUsersSkypeServerPool: the role's pools, formatted by role id.
        /// </summary>
        public HttpResponseMessage GetSkypePoolsList(int serverRoleId) => Get(UrlConstants.URL_SKYPE_SERVERREGISTRARPOOLS_GET, serverRoleId);

        /// <summary>
        /// serverRoleId fills {0} and userId fills {1}, the reverse of the parameter order.
        /// </summary>
        public HttpResponseMessage GetAssignedSkypeUsersServerPools(int userId, int serverRoleId) => Get(UrlConstants.URL_SKYPE_USERREGISTRARPOOLS_GET, serverRoleId, userId);

        /// <summary>
        /// As with the pools, the role id fills {0} and the user id fills {1}.
        /// </summary>
        public HttpResponseMessage GetAssignedSkypeUsersApplicationServices(int userId, int serverRoleId) => Get(UrlConstants.URL_SKYPE_USERAPPLICATIONSERVICES_GET, serverRoleId, userId);

        /// <summary>
        /// Reads the role's time zones through Get and returns the raw reply.
        /// </summary>
        public HttpResponseMessage GetServerRelatedTimeZones(int serverRoleId) => Get(UrlConstants.URL_SKYPE_SERVERTIMEZONES_LIST_GET, serverRoleId);

        /// <summary>The server's policy profiles, each with the users it is given to (the users pages).</summary>
        public List<SkypePolicyProfileModel> GetSkypePolicyProfiles(int serverRoleId)
        {
            // Reads all policy profiles unpaged, then sends one more request per profile for its
            // users, so n profiles cost n+1 blocking calls.
            var profiles = new ApiResponse<SkypePolicyProfileModel>(Get(UrlConstants.URL_SEARCH_POLICYPROFILE + "?IsPaged=false")).Collection;
            // Each profile's id is escaped by Get and put after a slash on the profile-user list
            // constant, and the reply's collection replaces that profile's Users.
            foreach (var profile in profiles)
                profile.Users = new ApiResponse<SkypePolicyProfile2UsersModel>(Get(UrlConstants.URL_SKYPE_POLICYPROFILE2USERS_LIST_GET + "/{0}", profile.SkypePolicyProfileId)).Collection;
            // Returns the same list read at first, now with Users filled on each profile.
            return profiles;
        }

        #endregion

    }
}
