using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using BRARENEX.Web.Models.Office365;
using BRARENEX.Web.Models.Shared;
using Newtonsoft.Json.Linq;

namespace BRARENEX.Web.Common.ServiceClients
{
    /// <summary>
    /// The calls of the Office 365 users pages (Office365UserController) on the API's office365 user
    /// routes of the same jobs (O365OrganizationsController).
    /// </summary>
    public class Office365UserServiceClient : ServiceClientBase
    {
        /// <summary>Reads the API's users: a licence count the API gives as null stays 0.</summary>
        private static readonly Newtonsoft.Json.JsonSerializer Reader = Newtonsoft.Json.JsonSerializer.Create(new Newtonsoft.Json.JsonSerializerSettings { NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore });

        public StatusModel AddOffice365User(Office365UserModel model) =>
            CallStatus("POST office365/organizations/{0}/users", model, model.OrganizationId);

        /// <summary>A user's details; null when the API does not find it.</summary>
        public Office365UserModel GetUserDetails(int organizationId, int userId)
        {
            var result = CallOperation("GET office365/users/{0}/0", null, userId);
            return result.OperationFailed() ? null : (result.Data as JToken)?.ToObject<Office365UserModel>(Reader);
        }

        /// <summary>The users of the search's organization that the search finds (none when the API finds no such organization).</summary>
        public Office365UserSearchModel GetOffice365UserSearchResult(Office365UserSearchModel searchModel)
        {
            var result = CallOperation("GET office365/organizations/{0}/users", new { searchModel.CurrentPage, searchModel.PageSize, searchModel.Search, searchModel.LicenceSku }, searchModel.Office365OrganizationId);
            var found = (result.OperationFailed() ? null : (result.Data as JToken)?.ToObject<Office365UserSearchModel>(Reader)) ?? new Office365UserSearchModel();
            found.Office365OrganizationId = searchModel.Office365OrganizationId;
            found.SubscriptionUsersFilter = searchModel.SubscriptionUsersFilter;
            return found;
        }

        public StatusModel DeleteOffice365User(int organizationId, int o365UserId) => CallStatus("DELETE office365/users/{0}", null, o365UserId);

        public StatusModel ChangePassword(Office365UserPasswordModel model) => CallStatus("PUT office365/users/{0}/password", new { model.Password }, model.UserId);

        /// <summary>The countries a usage location can be, by their two-letter codes.</summary>
        public List<Office365CountryModel> GetCountries() =>
            CultureInfo.GetCultures(CultureTypes.SpecificCultures).Select(c => new RegionInfo(c.Name)).GroupBy(r => r.TwoLetterISORegionName)
                .Select(g => new Office365CountryModel { CountryCode = g.Key, CountryName = g.First().EnglishName }).OrderBy(c => c.CountryName).ToList();

        /// <summary>Assigns the named voice policy to the user.</summary>
        public StatusModel UpdateSkypeUserPolicy(UpdateSkypeUserPolicyModel model) =>
            CallStatus("PUT office365/{0}/users/{1}/voice-policy", new { model.PolicyName, model.UserName }, model.OrganizationId, model.UserId);
    }
}
