using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Web;
using BRARENEX.Common.Constants.Enums.Skype;
using BRARENEX.Web.Models.Exchange;
using BRARENEX.Web.Models.Skype;
using BRARENEX.Web.Models.User;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace BRARENEX.Web.Common.ServiceClients
{
    /// <summary>
    /// The client of the API's Skype users (skype/users routes). A change answers 0 when the API took
    /// it, else the status code the API answered.
    /// </summary>
    public class SkypeUsersServiceClient : ServiceClientBase
    {
        public const string Route = "skype/users";

        private HttpResponseMessage Send(HttpMethod method, string route, object input = null)
        {
            var request = new HttpRequestMessage(method, route);
            if (input != null)
                request.Content = new StringContent(JsonConvert.SerializeObject(input), Encoding.UTF8, "application/json");
            return HttpRequest.SendAsync(request).Result;
        }

        private int Change(HttpMethod method, string route, object input = null)
        {
            using (var response = Send(method, route, input))
                return response.IsSuccessStatusCode ? 0 : (int)response.StatusCode;
        }

        /// <summary>The answer's JSON read as T (T's default when the API refuses).</summary>
        private T Read<T>(string route)
        {
            using (var response = Send(HttpMethod.Get, route))
            {
                var text = response.Content.ReadAsStringAsync().Result;
                return response.IsSuccessStatusCode && !string.IsNullOrWhiteSpace(text) ? JsonConvert.DeserializeObject<T>(text) : default(T);
            }
        }

        /// <summary>The list the API answers (the first list of its answer).</summary>
        private List<T> ReadList<T>(string route)
        {
            using (var response = Send(HttpMethod.Get, route))
                return new ApiResponse<T>(response).Collection;
        }

        public List<SkypeUserModel> GetSkypeUsers(int organizationId, int userId) => ReadList<SkypeUserModel>(Route + "?Organization.Id=" + organizationId);

        public List<SkypeUserModel> GetAllSkypeUsers(UserMailboxRecipientsModel search) => ReadList<SkypeUserModel>(Route + "?Organization.Id=" + search.OrganizationId);

        public SkypeUserModel GetSkypeUser(int skypeUserId) => Read<SkypeUserModel>(Route + "/" + skypeUserId) ?? new SkypeUserModel();

        public SkypeUserDashboardModel CheckFeasibiltyGetSkypeUserDashboard(int skypeUserId) => Read<SkypeUserDashboardModel>(Route + "/" + skypeUserId) ?? new SkypeUserDashboardModel();

        public SkypeGeneralProfileModel GetUserDetails(int skypeUserId) => Read<SkypeGeneralProfileModel>(Route + "/" + skypeUserId + "/general-profile");

        /// <summary>The organization the users are added to, from the API's organization.</summary>
        public SkypeOrganizationInfoModel GetSkypeInfo(int organizationId) => Read<SkypeOrganizationInfoModel>("organizations/" + organizationId) ?? new SkypeOrganizationInfoModel();

        /// <summary>The telephony a user may have: the API's voice types.</summary>
        public List<TypeItemModel> GetTelephonyOptions() => Enum.GetNames(typeof(SkypeVoiceType)).Select(name => new TypeItemModel { Name = name, Description = name }).ToList();

        public string GetSkypePolicyProfileDetails(int profileId)
        {
            var profile = Read<JObject>("skype-server/user-policy-profiles/" + profileId);
            return profile == null ? null : string.Join(", ", profile.Properties().Where(p => p.Value is JValue && ((JValue)p.Value).Value != null).Select(p => p.Name + ": " + p.Value));
        }

        /// <summary>Adds the user: 0 when the API took it, else its status code.</summary>
        public int AddSkypeUserFeasibility(SkypeUserModel model) => Change(HttpMethod.Post, Route, model);

        public int UpdateEditUserGeneralProfile(SkypeGeneralProfileModel model, int updatedBy) => Change(HttpMethod.Put, Route + "/" + model.SkypeUserId + "/general-profile", model);

        public int UpdateEditUserAdvancedSettings(SkypeAdvancedSettingsModel model, int updatedBy) => Change(HttpMethod.Put, Route + "/" + model.SkypeUserId + "/advanced-properties", model);

        public int UpdateEditUserTelephonySettings(SkypeUserTelephonySettingsModel model, int updatedBy) => Change(HttpMethod.Put, Route + "/" + model.SkypeUserId + "/telephony-settings", model);

        public SkypeAdvancedSettingsModel GetSkypeUserPolicies(int skypeUserId) => Read<SkypeAdvancedSettingsModel>(Route + "/" + skypeUserId + "/advanced-properties") ?? new SkypeAdvancedSettingsModel();

        public int UpdateSkypeUserPolicies(int skypeUserId, IEnumerable<string> policies) => Change(HttpMethod.Put, Route + "/" + skypeUserId + "/policy-settings", new { Policies = policies });

        public SkypeUserTelephonySettingsModel GetUserTelephonySettings(int skypeUserId) => Read<SkypeUserTelephonySettingsModel>(Route + "/" + skypeUserId + "/advanced-properties");

        public SkypeUserForwardingSettingsModel GetSkypeUserForwardingSettings(int skypeUserId) => Read<SkypeUserForwardingSettingsModel>(Route + "/" + skypeUserId + "/forwarding");

        public int UpdateSkyperUserForwardingSettings(SkypeUserForwardingSettingsModel model, int updatedBy) => Change(HttpMethod.Put, Route + "/" + model.SkypeUserId + "/forwarding", model);

        public int UpdateSkypeUserPassword(int skypeUserId, string newPassword, int updatedBy) => Change(HttpMethod.Put, Route + "/" + skypeUserId + "/change-password", new { Password = newPassword, ConfirmPassword = newPassword, IsAutoGenerated = false });

        public int DeleteSkypeUser(int skypeUserId, int deletedBy) => Change(HttpMethod.Delete, Route + "/" + skypeUserId);

        public int EnDisableSkypeUser(int skypeUserId, bool isDisabled) => Change(HttpMethod.Put, Route + "/" + skypeUserId + "/status", new { SkypeUserId = skypeUserId, Status = isDisabled ? 1 : 0 });

        public SkypeUserPinPolicySettingsModel GetUserPinPolicySettings(int skypeUserId) => Read<SkypeUserPinPolicySettingsModel>(Route + "/" + skypeUserId + "/pin-policy");

        public int UpdateUserPinPolicySettings(SkypeUserPinPolicySettingsModel model, int updatedBy) => Change(HttpMethod.Put, Route + "/pin-policy", model);

        /// <summary>The line URIs the signed-in user may give (the API's line URIs of the caller).</summary>
        public List<LineUriModel> GetUserLineURIs(int userId) => ReadList<LineUriModel>("skype-server/line-uris?IsPaged=false");

        /// <summary>The id of the panel user of that login (0 when the API knows none).</summary>
        public int LookupUserId(string userIdentity)
        {
            var users = Read<JObject>("panel-users?UserName=" + Uri.EscapeDataString(userIdentity ?? ""))?["Users"] as JArray;
            return users == null || users.Count == 0 ? 0 : (int)users[0]["UserId"];
        }

        /// <summary>The user's delegates and team members (Skype user ids), as the API's user holds them in its call management settings.</summary>
        public List<SkypeUserDelegateModel> GetSkypeUserDelegates(int skypeUserId)
        {
            var settings = Read<JObject>(Route + "/" + skypeUserId)?["CallManagementSettings"];
            Func<string, bool, IEnumerable<SkypeUserDelegateModel>> members = (name, team) => ((settings?[name] as JArray) ?? new JArray())
                .Select(id => new SkypeUserDelegateModel { UserId = (int)id, Member = (string)id, IsTeamMember = team, OrganizationType = Storage.Constants.EnvironmentType.Sfb });
            return members("Delegates", false).Concat(members("TeamMembers", true)).ToList();
        }

        /// <summary>Adds the member (a Skype user's id) as the user's delegate, forward delegate or team member: 0 when the API took it.</summary>
        public int AddSkypeUserDelegateAsync(string member, int skypeUserId, bool isForward, int updatedBy, bool isTeam = false)
        {
            return Change(HttpMethod.Post, Route + (isTeam ? "/teammember" : "/delegate"), Delegate(member, skypeUserId, isForward));
        }

        public int DeleteSkypeUserDelegateAsync(string member, int skypeUserId, bool isForward, int updatedBy, bool isTeam = false)
        {
            return Change(HttpMethod.Delete, Route + (isTeam ? "/teammember" : "/delegate"), Delegate(member, skypeUserId, isForward));
        }

        private static object Delegate(string member, int skypeUserId, bool isForward)
        {
            int.TryParse(member, out var memberId);
            return new { SkypeUserId = memberId, SkypeUserAssignedId = skypeUserId, IsForwardDelegate = isForward, IsAccepted = true, ByAssigned = false };
        }

        /// <summary>Keeps the posted file in the temporary folder; its path (null for no file).</summary>
        public string StoreFileToTempLocation(HttpPostedFileBase file)
        {
            if (file == null) return null;
            var path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + Path.GetExtension(file.FileName));
            file.SaveAs(path);
            return path;
        }

        /// <summary>Whether the bulk file names columns beyond the user's name and SIP address (the advanced configuration).</summary>
        public bool CheckAdvanceConfig(string filePath) => (File.ReadLines(filePath).FirstOrDefault() ?? "").Split(',').Length > 2;

        /// <summary>Asks the API whether the file's users can be added to the organization.</summary>
        public bool AddUsersBulkFeasibilty(string filePath, int organizationId, bool advancedConfig)
        {
            return Change(HttpMethod.Put, Route + "/bulk/feasibility", new { OrganizationId = organizationId, AdvancedConfig = advancedConfig, Csv = File.ReadAllText(filePath) }) == 0;
        }

        public bool SaveBulkUsers(SkypeBulkUsersListModel model) => Change(HttpMethod.Post, Route + "/bulk", model) == 0;
    }
}
