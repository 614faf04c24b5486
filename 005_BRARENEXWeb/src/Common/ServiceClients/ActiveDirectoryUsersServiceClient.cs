/*
 * Forwards the Active Directory user and object operations of the web app to the web API as
 * blocking HTTP calls, then parses each JSON reply with Json.NET into the matching model. Every
 * method follows one pattern: get a client from CreateWebClient, build the controller constant
 * plus an action constant, and resolve it with GetFullWebApiServiceUri. It then either sends a GET
 * or DELETE with values in the query string, or POSTs a model as UTF-8 JSON. Several pairs of
 * methods share one route constant but send different models or verbs, so changing a constant or
 * its API route affects both members of the pair. No fields are kept, so calls are independent of
 * each other.
 */
using System;
using System.Net.Http;
using BRARENEX.Common;
using BRARENEX.Web.Models;
using BRARENEX.Web.Models.Organizations;
using Newtonsoft.Json;
using System.Net.Http.Headers;
using BRARENEX.Web.Models.ActiveDirectory;
using BRARENEX.Web.Models.Shared;

namespace BRARENEX.Web.Common.ServiceClients
{
    public class ActiveDirectoryUsersServiceClient:ServiceClientBase
    {
        public ActiveDirectoryUserListModel GetAllActiveDirectoryUsers(ActiveDirectoryObjectSearchModel orgSearch)
        {
            var webClient = CreateWebClient();
            var uri = new Uri(GetFullWebApiServiceUri(ApiConstants.ActiveDirectoryUsersController + ApiConstants.GetAllUsers));
            
            // The whole search model goes in a JSON body on a POST, not in the query string as
            // with the organization list.
            var search = JsonConvert.SerializeObject(orgSearch);
            
            var httpData = new StringContent(search, System.Text.Encoding.UTF8, "application/json");
            var response = webClient.PostAsync(uri, httpData).Result;

            return JsonConvert.DeserializeObject<ActiveDirectoryUserListModel>(response.Content.ReadAsStringAsync().Result);
        }
        public ActiveDirectoryUserModel AddActiveDirectoryUser(ActiveDirectoryAddUserModel orgData)
        {
            var webClient = CreateWebClient();
            var userData = JsonConvert.SerializeObject(orgData);
            var uri = new Uri(GetFullWebApiServiceUri(ApiConstants.ActiveDirectoryUsersController + ApiConstants.AddActiveDirectoryUser));
            var httpData = new StringContent(userData, System.Text.Encoding.UTF8, "application/json");
            var response = webClient.PostAsync(uri, httpData).Result;

            return JsonConvert.DeserializeObject<ActiveDirectoryUserModel>(response.Content.ReadAsStringAsync().Result);
        }
        public StatusModel DeleteActiveDirectoryUsers(int userId)
        {
            var webClient = CreateWebClient();
            // The id is appended as a query value, so userId 42 gives the action constant followed
            // by ?userId=42. The action constant must not already carry a query string, or this
            // would add a second "?".
            var uri = new Uri(GetFullWebApiServiceUri(ApiConstants.ActiveDirectoryUsersController + ApiConstants.DeleteActiveDirectoryUser + "?userId=" + userId));
            var response = webClient.DeleteAsync(uri).Result;

            return JsonConvert.DeserializeObject<StatusModel>(response.Content.ReadAsStringAsync().Result);
        }
        public ActiveDirectoryUserModel GetActiveDirectoryUsersDetail(int userId)
        {
            var webClient = CreateWebClient();
            // Reads the same user by id as GetUserGeneralProfile and GetAccountSettings do, but
            // each call uses its own action constant and return model.
            var uri = new Uri(GetFullWebApiServiceUri(ApiConstants.ActiveDirectoryUsersController + ApiConstants.GetActiveDirectoryUserDetail + "?userId=" + userId));
            var response = webClient.GetAsync(uri).Result;

            return JsonConvert.DeserializeObject<ActiveDirectoryUserModel>(response.Content.ReadAsStringAsync().Result);
        }
        public ActiveDirectoryGeneralProfileModel GetUserGeneralProfile(int userId)
        {
            var webClient = CreateWebClient();
            // This overload finds the profile by numeric id. The overload below finds it by user
            // name and sub-OU text.
            var uri = new Uri(GetFullWebApiServiceUri(ApiConstants.ActiveDirectoryUsersController + ApiConstants.GetUserGeneralProfile + "?userId=" + userId));
            var response = webClient.GetAsync(uri).Result;

            return JsonConvert.DeserializeObject<ActiveDirectoryGeneralProfileModel>(response.Content.ReadAsStringAsync().Result);
        }

        public ActiveDirectoryGeneralProfileModel GetUserGeneralProfile(string userName, string subOu, bool checkExistence)
        {
            var webClient = CreateWebClient();
            // userName and subOu are URL-encoded. A bool renders as "True" or "False".
            var uri = new Uri(GetFullWebApiServiceUri(ApiConstants.ActiveDirectoryUsersController + ApiConstants.GetGeneralProfile + "?userName=" + Uri.EscapeDataString(userName ?? "") + "&subOu=" + Uri.EscapeDataString(subOu ?? "") + "&checkProfileExistence=" + checkExistence));
            // new Uri parses the string returned by GetFullWebApiServiceUri and throws
            // UriFormatException if that string is not an absolute URI.
            var response = webClient.GetAsync(uri).Result;

            return JsonConvert.DeserializeObject<ActiveDirectoryGeneralProfileModel>(response.Content.ReadAsStringAsync().Result);
        }

        public StatusModel UpdateGeneralProfile(EditActiveDirectoryUserModel model)
        {
            var webClient = CreateWebClient();
            var modelData = JsonConvert.SerializeObject(model);
            // This posts an EditActiveDirectoryUserModel. The UpdateGeneralProfile overload below
            // posts an ActiveDirectoryGeneralProfileModel to the same route constant, and C# picks
            // between them by the argument's type.
            var uri = new Uri(GetFullWebApiServiceUri(ApiConstants.ActiveDirectoryUsersController + ApiConstants.UpdateActiveDirectoryUserGeneralProfile));
            var httpData = new StringContent(modelData, System.Text.Encoding.UTF8, "application/json");
            var response = webClient.PostAsync(uri, httpData).Result;

            return JsonConvert.DeserializeObject<StatusModel>(response.Content.ReadAsStringAsync().Result);
        }
        public StatusModel ChangePassword(ActiveDirectoryUserChangePasswordModel model)
        {
            var webClient = CreateWebClient();
            var modelData = JsonConvert.SerializeObject(model);
            // This shares its route constant with ChangeAdUserPassword, which posts an
            // AdUserPasswordModel instead. The API receives either shape on one route.
            var uri = new Uri(GetFullWebApiServiceUri(ApiConstants.ActiveDirectoryUsersController + ApiConstants.ChangeActiveDirectoryUserPassword));
            var httpData = new StringContent(modelData, System.Text.Encoding.UTF8, "application/json");
            var response = webClient.PostAsync(uri, httpData).Result;

            return JsonConvert.DeserializeObject<StatusModel>(response.Content.ReadAsStringAsync().Result);
        }
        public StatusModel EnableDisableUser(ActiveDirectoryUserStatusModel inputModel)
        {
            var webClient = CreateWebClient();
            var modelData = JsonConvert.SerializeObject(inputModel);
            // This shares its route constant with ToggleAdUserState, which posts an AdUsersModel
            // instead of an ActiveDirectoryUserStatusModel.
            var uri = new Uri(GetFullWebApiServiceUri(ApiConstants.ActiveDirectoryUsersController + ApiConstants.EnableDisableActiveDirectoryUser));
            var httpData = new StringContent(modelData, System.Text.Encoding.UTF8, "application/json");
            var response = webClient.PostAsync(uri, httpData).Result;

            return JsonConvert.DeserializeObject<StatusModel>(response.Content.ReadAsStringAsync().Result);
        }
        public StatusModel UpdateAccountSettings(ADUserAccountSettingModel model)
        {
            var webClient = CreateWebClient();
            var modelData = JsonConvert.SerializeObject(model);
            // This sends the same model type to the same route constant as
            // UpdateUserAccountSettings below, so the two calls produce the same request.
            var uri = new Uri(GetFullWebApiServiceUri(ApiConstants.ActiveDirectoryUsersController + ApiConstants.UpdateUserAccountSettings));
            var httpData = new StringContent(modelData, System.Text.Encoding.UTF8, "application/json");
            var response = webClient.PostAsync(uri, httpData).Result;

            return JsonConvert.DeserializeObject<StatusModel>(response.Content.ReadAsStringAsync().Result);
        }

        public ADUserAccountSettingModel GetAccountSettings(int userId)
        {
            var webClient = CreateWebClient();
            // GET with the id in the query, whereas the GetAccountSettings overload that takes an
            // AdUserModel POSTs its model to the same route constant.
            var uri = new Uri(GetFullWebApiServiceUri(ApiConstants.ActiveDirectoryUsersController + ApiConstants.GetUserAccountSettings + "?userId=" + userId));
            var response = webClient.GetAsync(uri).Result;

            return JsonConvert.DeserializeObject<ADUserAccountSettingModel>(response.Content.ReadAsStringAsync().Result);
        }

        public ActiveDirectoryGeneralProfileModel GetADObjectGeneralProfile(AdObjectModel input)
        {
            var webClient = CreateWebClient();
            // Posts an AdObjectModel, so the object is identified by the fields of that model
            // rather than by a numeric user id.
            var uri = new Uri(GetFullWebApiServiceUri(ApiConstants.ActiveDirectoryUsersController + ApiConstants.GetAdObjectGeneralProfile));
            var search = JsonConvert.SerializeObject(input);
            var httpData = new StringContent(search, System.Text.Encoding.UTF8, "application/json");
            var response = webClient.PostAsync(uri, httpData).Result;

            return JsonConvert.DeserializeObject<ActiveDirectoryGeneralProfileModel>(response.Content.ReadAsStringAsync().Result);
        }

        public StatusModel UpdateGeneralProfile(ActiveDirectoryGeneralProfileModel input)
        {
            var webClient = CreateWebClient();

            var search = JsonConvert.SerializeObject(input);
            var uri = new Uri(GetFullWebApiServiceUri(ApiConstants.ActiveDirectoryUsersController + ApiConstants.UpdateActiveDirectoryUserGeneralProfile));
            var httpData = new StringContent(search, System.Text.Encoding.UTF8, "application/json");
            // Overload resolution chooses this method only when the argument's static type is
            // ActiveDirectoryGeneralProfileModel.
            var response = webClient.PostAsync(uri, httpData).Result;

            return JsonConvert.DeserializeObject<StatusModel>(response.Content.ReadAsStringAsync().Result);
        }


        public StatusModel ChangeAdUserPassword(AdUserPasswordModel input)
        {
            var webClient = CreateWebClient();

            var search = JsonConvert.SerializeObject(input);
            var uri = new Uri(GetFullWebApiServiceUri(ApiConstants.ActiveDirectoryUsersController + ApiConstants.ChangeActiveDirectoryUserPassword));
            var httpData = new StringContent(search, System.Text.Encoding.UTF8, "application/json");
            var response = webClient.PostAsync(uri, httpData).Result;

            return JsonConvert.DeserializeObject<StatusModel>(response.Content.ReadAsStringAsync().Result);
        }

        public ADUserAccountSettingModel GetAccountSettings(AdUserModel input)
        {
            var webClient = CreateWebClient();

            var search = JsonConvert.SerializeObject(input);
            // No query string is added here: the user is identified only by the JSON body, which
            // is sent by POST.
            var uri = new Uri(GetFullWebApiServiceUri(ApiConstants.ActiveDirectoryUsersController + ApiConstants.GetUserAccountSettings ));
            var httpData = new StringContent(search, System.Text.Encoding.UTF8, "application/json");
            var response = webClient.PostAsync(uri, httpData).Result;

            return JsonConvert.DeserializeObject<ADUserAccountSettingModel>(response.Content.ReadAsStringAsync().Result);
        }

        public StatusModel UpdateUserAccountSettings(ADUserAccountSettingModel input)
        {
            var webClient = CreateWebClient();

            var search = JsonConvert.SerializeObject(input);
            var uri = new Uri(GetFullWebApiServiceUri(ApiConstants.ActiveDirectoryUsersController + ApiConstants.UpdateUserAccountSettings));
            var httpData = new StringContent(search, System.Text.Encoding.UTF8, "application/json");
            var response = webClient.PostAsync(uri, httpData).Result;

            return JsonConvert.DeserializeObject<StatusModel>(response.Content.ReadAsStringAsync().Result);
        }

        public StatusModel ToggleAdUserState(AdUsersModel input)
        {
            var webClient = CreateWebClient();

            var search = JsonConvert.SerializeObject(input);
            // Same endpoint as EnableDisableUser. The body carries an AdUsersModel, and the reply
            // is a StatusModel.
            var uri = new Uri(GetFullWebApiServiceUri(ApiConstants.ActiveDirectoryUsersController + ApiConstants.EnableDisableActiveDirectoryUser));
            var httpData = new StringContent(search, System.Text.Encoding.UTF8, "application/json");
            var response = webClient.PostAsync(uri, httpData).Result;

            return JsonConvert.DeserializeObject<StatusModel>(response.Content.ReadAsStringAsync().Result);
        }

    }
}
