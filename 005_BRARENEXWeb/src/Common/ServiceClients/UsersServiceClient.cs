/*
 * Maps the signed-in user's settings and the users pages' actions onto the API's REST routes
 * through CallOperation, and turns the JSON replies into the pages' models. Two result shapes
 * recur: Respond wraps a reply as a ServiceResponse with a status, the joined error messages and a
 * deserialized entity, while Outcome turns it into a directory model whose ErrorCode is 0, -1 or a
 * status code. List calls go through GetUsers and UserList, or BillingProfiles, and convert each
 * JSON user with ToUser. Some members build on others: UpdateUser finds the user's id through
 * GetUserIdByUserName, which uses CheckIfUserNameExistsClientModel, and
 * ChangePasswordSendNotification reads the user first to get its name.
 */
using System.Collections.Generic;
using System.Linq;
using BRARENEX.Web.Common.Enums;
using BRARENEX.Web.Models.Auth;
using BRARENEX.Web.Models.Configurations;
using BRARENEX.Web.Models.Common;
using BRARENEX.Web.Models.Users;
using BRARENEX.Web.Models.User;
using BRARENEX.Web.Models.Reports;
using BRARENEX.Web.Converter.EntityToViewModelConversions;
using Security = BRARENEX.Servers.ServiceContracts.SecurityServiceReference;
using Newtonsoft.Json.Linq;
using DirectoryModel = BRARENEX.Servers.ServiceContracts.Core.EntityDirectoryModel;

namespace BRARENEX.Web.Common.ServiceClients
{
    /// <summary>
    /// The signed-in user's settings (device notifications, two-factor) on the API's panel-conf routes,
    /// and the users pages' calls on its panel-users routes.
    /// </summary>
    public partial class UsersServiceClient : ServiceClientBase
    {
        /// <summary>
        /// Shared by the panel-conf calls: a failure gives Status Failed, every error message
        /// joined with single spaces, and a default entity.
        /// </summary>
        private static ServiceResponse<T> Respond<T>(APIOperationResult result)
        {
            // Success with no Data also gives a default entity. NullValueHandling.Ignore makes
            // JSON nulls leave the model's initial property values in place.
            return new ServiceResponse<T>
            {
                Status = result.OperationFailed() ? ResultStatus.Failed : ResultStatus.Success,
                Message = result.OperationFailed() ? string.Join(" ", result.ErrorList.Select(e => e.Message)) : null,
                Entity = result.OperationFailed() || result.Data == null ? default(T) : result.Data.ToObject<T>(Newtonsoft.Json.JsonSerializer.Create(new Newtonsoft.Json.JsonSerializerSettings { NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore }))
            };
        }

        /// <summary>The panel's users (GET panel-users) as id and user name.</summary>
        public IEnumerable<Models.Shared.StringKeyValuePair> GetUserForProviders()
        {
            // The page size of 1000 is part of the route, so only the first page of up to 1000
            // users is read.
            var result = CallOperation("GET panel-users?PageSize=1000");
            // A failed call gives null, not an empty list. A reply without "Users" gives an empty
            // list, and the numeric UserId becomes its string form as the key.
            return result.OperationFailed() ? null : (result.Data["Users"] ?? new Newtonsoft.Json.Linq.JArray())
                .Select(x => new Models.Shared.StringKeyValuePair { Key = (string)x["UserId"], Value = (string)x["UserName"] }).ToList();
        }

        /// <summary>The device-notifications section as the screens' settings: each item a screen, its value "checked,forced"; the app path the page names it by.</summary>
        public ServiceResponse<UserScreenSettingsModel> GetScreenSettings()
        {
            // The Status and Message of the reply are copied into the outer response, so a failure
            // still returns an Entity. Its ScreenSettings is then null, because result.Entity is
            // null.
            var result = Respond<ConfigurationItemsModel>(CallOperation("GET panel-conf/device-notifications"));
            // Value holds "checked,forced". For example, "True,False" gives IsChecked true and
            // IsForced false. A value without a comma gives both flags from the same text, and a
            // null value gives both false.
            return new ServiceResponse<UserScreenSettingsModel>
            {
                Status = result.Status, Message = result.Message,
                Entity = new UserScreenSettingsModel { ScreenSettings = result.Entity?.ConfigurationItems.Select(i => new UserNotificationScreenModel { ScreenName = i.SystemName, IsChecked = i.Value?.Split(',').First() == "True", IsForced = i.Value?.Split(',').Last() == "True", AppPath = Helpers.AppPathsConstants.NotificationAppPerfix + i.SystemName.ToLower() + Helpers.AppPathsConstants.NotificationAppPersuffix + "0" + Helpers.AppPathsConstants.NotificationAppSuffix }).ToList() }
            };
        }

        /// <summary>
        /// Writes the same "checked,forced" format that GetScreenSettings parses.
        /// </summary>
        public ServiceResponse<Models.Shared.StatusModel> SaveNotificationSettings(UserNotificationsModel model)
        {
            // bool.ToString gives "True" or "False". IsChecked true and IsForced false become
            // "True,False", which matches GetScreenSettings' comparison with "True".
            var input = new Models.Shared.ConfigurationItemsInputModel { ConfigurationItems = model.NotificationScreens.Select(s => new Models.Shared.ConfigurationItemInputModel { SystemName = s.ScreenName, Value = s.IsChecked + "," + s.IsForced }).ToList() };
            return Respond<Models.Shared.StatusModel>(CallOperation("POST panel-conf/device-notifications", input));
        }

        /// <summary>
        /// Respond deserializes the reply straight into the settings model, and
        /// SaveTwoFactorSettings posts that same model back.
        /// </summary>
        public ServiceResponse<UserTwoFactorAuthSettingModel> GetTwoFactorAuthSetting()
        {
            return Respond<UserTwoFactorAuthSettingModel>(CallOperation("GET panel-conf/2fa/user-settings"));
        }

        public ServiceResponse<Models.Shared.StatusModel> SaveTwoFactorSettings(UserTwoFactorAuthSettingModel model)
        {
            return Respond<Models.Shared.StatusModel>(CallOperation("POST panel-conf/2fa/user-settings", model));
        }

        /// <summary>
        /// Asks the API to send a verification code for the chosen auth type. The reply is read
        /// only as a status.
        /// </summary>
        public ServiceResponse<Models.Shared.StatusModel> GetVccodee(TwoFaAuthMethodRequestModel model)
        {
            // The auth type is a format argument filling the query string, and the request has no
            // body.
            return Respond<Models.Shared.StatusModel>(CallOperation("POST panel-conf/2fa/types/send-verification-code?authtype={0}", null, model.AuthType));
        }

        /// <summary>An outcome as the users pages read it: 0 done, -1 refused for lack of right, else the API's status code, with its message.</summary>
        private static T Outcome<T>(APIOperationResult result) where T : DirectoryModel, new()
        {
            // 401 and 403 both count as refused and map to -1.
            var refused = result.StatusCode == 401 || result.StatusCode == 403;
            // For example, success gives 0 with Value holding the reply's JSON text, 403 gives -1,
            // 404 gives 404, and StatusCode 0 gives the RequestRefused code. A failure's Value is
            // the first error message.
            return new T
            {
                ErrorCode = !result.OperationFailed() ? 0 : refused ? -1 : result.StatusCode == 0 ? (int)ModelDataValidation.RequestRefused : result.StatusCode,
                Value = result.OperationFailed() ? result.ErrorList[0].Message : result.Data?.ToString()
            };
        }

        /// <summary>A user of the API (UserId, UserName, FullName, Email, RoleId, PrimaryOwnerId, Status) as the pages' model.</summary>
        private static T ToUser<T>(JToken user) where T : UserModel, new()
        {
            // ToObject fills the properties whose names match the JSON. The lines below derive the
            // fields whose names differ.
            var model = user.ToObject<T>();
            // FullName is split at its first space only. "Ana Maria Lopez" gives FirstName "Ana"
            // and LastName "Maria Lopez", and a missing FullName gives two empty names.
            var names = ((string)user["FullName"] ?? string.Empty).Split(new[] { ' ' }, 2);
            model.FirstName = names[0];
            model.LastName = names.Length > 1 ? names[1] : string.Empty;
            // A user without PrimaryOwnerId gets owner 0.
            model.OwnerId = (int?)user["PrimaryOwnerId"] ?? 0;
            // UpdateUser parses RoleAssignedId back into RoleId, so a model round-trips its role
            // through this string.
            model.RoleAssignedId = model.RoleId.ToString();
            // Only the Active status counts as active. Any other status sets IsDisableUser.
            model.IsActive = model.Status == (int)BRARENEX.Common.Constants.App.UserStatus.Active;
            model.IsDisableUser = !model.IsActive;
            return model;
        }

        /// <summary>
        /// Reads a numeric key from the model's data. An absent or non-numeric value leaves
        /// TryParse's output at 0, so the call then targets id 0.
        /// </summary>
        private static int Id(PagedDataModel model, string name)
        {
            int.TryParse(model.Value(name), out var id);
            return id;
        }

        /// <summary>
        /// An explicit userName wins over CommonSearch, which wins over the "UserName" data value.
        /// Status stays null unless a caller filters by it.
        /// </summary>
        private APIOperationResult GetUsers(PagedDataModel model, string userName = null, int? status = null)
        {
            // PageSize is 0 when the model has paging turned off.
            return CallOperation("GET panel-users", new { UserName = userName ?? model.CommonSearch ?? model.Value("UserName"), Status = status, Page = model.CurrentPage, PageSize = model.EnablePaging ? model.PageSize : 0 });
        }

        /// <summary>
        /// Keeps only the ErrorCode of Outcome. EntityList and TotalCount are set only on success.
        /// </summary>
        private DataResponseModel<T> UserList<T>(APIOperationResult result, System.Func<JToken, T> convert)
        {
            var list = new DataResponseModel<T> { ErrorCode = Outcome<DirectoryModel>(result).ErrorCode };
            if (!result.OperationFailed())
            {
                // Each element of "Users" goes through the caller's converter, such as ToUser or a
                // report projection.
                list.EntityList = result.Data["Users"].Select(convert).ToList();
                // Without TotalRecords the total falls back to the number of users on this page.
                list.TotalCount = (int?)result.Data["TotalRecords"] ?? list.EntityList.Count;
            }
            return list;
        }

        /// <summary>The signed-in user's users, one page (GET panel-users).</summary>
        public DataResponseModel<Security.CustomerModel> GetUserBybasicsFilterClientModel(PagedDataModel model)
        {
            return UserList(GetUsers(model), ToUser<Security.CustomerModel>);
        }

        /// <summary>
        /// Same call as GetUserBybasicsFilterClientModel.
        /// </summary>
        public DataResponseModel<Security.CustomerModel> GetUserListByBasicFitClientModel(PagedDataModel model)
        {
            return GetUserBybasicsFilterClientModel(model);
        }

        public DataResponseModel<Security.CustomerFamilyTreeModel> GetFamilyTreeData(PagedDataModel model)
        {
            // Each user is first built as a CustomerModel through ToUser, then ConvertTo turns it
            // into the family-tree model.
            return UserList(GetUsers(model), u => ToUser<Security.CustomerModel>(u).ConvertTo<Security.CustomerFamilyTreeModel, Security.CustomerModel>());
        }

        /// <summary>The users of the exact name (none or one).</summary>
        public DataResponseModel<Security.CustomerShortModel> CheckIfUserNameExistsClientModel(PagedDataModel model)
        {
            // The name key here is lower-case "username", unlike "UserName" in GetUsers.
            var name = model.Value("username");
            // A fresh PagedDataModel is used, so the caller's paging and CommonSearch play no
            // part. The name is the only filter.
            var list = UserList(GetUsers(new PagedDataModel { PageSize = 0 }, name), u => ToUser<Security.CustomerModel>(u).ConvertTo<Security.CustomerShortModel, Security.CustomerModel>());
            // Only names equal to the requested one by case-sensitive comparison remain. If the
            // API returns "ann" and "anna" for "ann", only "ann" is kept.
            list.EntityList = list.EntityList.Where(u => u.UserName == name).ToList();
            return list;
        }

        /// <summary>The id of the user of that name (Value), or the refusal.</summary>
        public UserCreatedDirectoryModel GetUserIdByUserName(UserNameModel model)
        {
            // Reuses the exact-name lookup and takes its first match.
            var user = CheckIfUserNameExistsClientModel(new PagedDataModel { Data = { new KeyValuePair<string, string>("username", model.UsernameFilter) } }).EntityList.FirstOrDefault();
            // An empty match gives NotFound, with the searched name in Value. Otherwise Value
            // holds the user's id as text, which UpdateUser puts into its PUT route.
            return user == null ? new UserCreatedDirectoryModel { ErrorCode = (int)ModelDataValidation.NotFound, Value = model.UsernameFilter } : new UserCreatedDirectoryModel { Value = user.UserId.ToString() };
        }

        /// <summary>Users whose state is not active (GET panel-users with the API's status filter).</summary>
        public DataResponseModel<BillingFilterReportModel> BrowseTerminatedUser(PagedDataModel model)
        {
            // The status filter passes the Deleted status value. CreatedDate maps to a nullable
            // date, so a missing date stays null.
            return UserList(GetUsers(model, null, (int)BRARENEX.Common.Constants.App.UserStatus.Deleted), u => new BillingFilterReportModel { UserId = (int)u["UserId"], UserName = (string)u["UserName"], FullName = (string)u["FullName"], Email = (string)u["Email"], CreationDate = (System.DateTime?)u["CreatedDate"] });
        }

        /// <summary>A user (GET panel-users/{UserId}); null when the API refuses.</summary>
        public Security.CustomerModel GetUserByUserIdFilterClientModel(PagedDataModel model)
        {
            // The id comes from the "UserId" data value, and a missing one becomes 0.
            var result = CallOperation("GET panel-users/{0}", null, Id(model, "UserId"));
            return result.OperationFailed() ? null : ToUser<Security.CustomerModel>(result.Data);
        }

        /// <summary>
        /// Same route as GetUserByUserIdFilterClientModel, deserialized into the details model
        /// instead.
        /// </summary>
        public Security.CustomerDetailsModel GetUserByUserId(PagedDataModel model)
        {
            var result = CallOperation("GET panel-users/{0}", null, Id(model, "UserId"));
            return result.OperationFailed() ? null : ToUser<Security.CustomerDetailsModel>(result.Data);
        }

        public UserDashBoardTabModel GetUserInfoTabById(PagedDataModel model)
        {
            // A failed lookup gives null, and then no tab is built.
            var user = GetUserByUserIdFilterClientModel(model);
            return user == null ? null : new UserDashBoardTabModel { UserName = user.UserName, FirstName = user.FirstName, LastName = user.LastName, Email = user.Email, IsActive = user.IsActive, CreationDate = user.CreatedDate };
        }

        /// <summary>A user's general profile (GET panel-users/{UserId}/general-profile).</summary>
        public Security.CustomerProfileModel GetUserProfileById(PagedDataModel model)
        {
            var result = CallOperation("GET panel-users/{0}/general-profile", null, Id(model, "UserId"));
            if (result.OperationFailed()) return null;
            // The email arrives as "Email" while the model names it EmailPrimary, so it is copied
            // after deserialization.
            var profile = result.Data.ToObject<Security.CustomerProfileModel>();
            profile.EmailPrimary = (string)result.Data["Email"];
            return profile;
        }

        public UserCreatedDirectoryModel UpdateUserProfile(UserProfileModel model)
        {
            // Only FullName and EmailPrimary are sent, and the user id goes in the route.
            return Outcome<UserCreatedDirectoryModel>(CallOperation("PUT panel-users/{0}/general-profile", new { model.FullName, model.EmailPrimary }, model.UserId));
        }

        /// <summary>
        /// A new user (POST panel-users) or a change of the owner's user of that name (PUT
        /// panel-users/{id}): name, e-mail and role.
        /// </summary>
        public UserCreatedDirectoryModel UpdateUser(UserModel user)
        {
            // A RoleAssignedId that is missing or not a number sends RoleId 0.
            int.TryParse(user.RoleAssignedId, out var roleId);
            // The trim removes the joining space when a part is empty. "Ana" with an empty last
            // name gives "Ana".
            var fullName = (user.FirstName + " " + user.LastName).Trim();
            // IsAddUser chooses creation, and it is the only branch that sends UserName and
            // Password.
            if (user.IsAddUser)
            {
                return Outcome<UserCreatedDirectoryModel>(CallOperation("POST panel-users", new { user.UserName, user.Password, FullName = fullName, user.Email, RoleId = roleId }));
            }
            // An update finds its target by the exact UserName, not by the model's UserId, so the
            // name must already exist.
            var found = GetUserIdByUserName(new UserNameModel { UsernameFilter = user.UserName });
            // A failed lookup is returned as it is, NotFound included, and nothing is updated.
            return found.ErrorCode != 0 ? found : Outcome<UserCreatedDirectoryModel>(CallOperation("PUT panel-users/{0}", new { FullName = fullName, user.Email, RoleId = roleId }, found.Value));
        }

        /// <summary>Whether the login name is taken (GET panel-users/user-names/{name} answers 409).</summary>
        public UserCreatedDirectoryModel IsUserNameAvailable(UserModel user)
        {
            var result = CallOperation("GET panel-users/user-names/{0}", null, user.UserName);
            var outcome = Outcome<UserCreatedDirectoryModel>(result);
            // Exist is set only when the status code equals UsernameAlreadyInUse. The rest of the
            // outcome comes from Outcome as usual.
            outcome.Exist = result.StatusCode == (int)ModelDataValidation.UsernameAlreadyInUse;
            return outcome;
        }

        public UserCreatedDirectoryModel ChangeUserPassword(UserModel user)
        {
            // Only the new password is sent, and the user id goes in the route.
            return Outcome<UserCreatedDirectoryModel>(CallOperation("PUT panel-users/{0}/change-password", new { user.Password }, user.UserId));
        }

        /// <summary>The chosen user (OwnerId) comes under the signed-in user (PUT panel-users/{id}/change-ownership).</summary>
        public UserCreatedDirectoryModel ChangeOwnershipInformation(ChangeOwnershipModel model)
        {
            // The chosen user's id, OwnerId, goes in the route, and no body is sent.
            return Outcome<UserCreatedDirectoryModel>(CallOperation("PUT panel-users/{0}/change-ownership", null, model.OwnerId));
        }

        /// <summary>isDisable 0 disables the user, else enables it (PUT panel-users/{id}/disable or /enable).</summary>
        public UserCreatedDirectoryModel ChangeActiveStatus(UserModel user)
        {
            // Any isDisable other than 0 enables the user. An empty object is sent as the body of
            // the PUT.
            return Outcome<UserCreatedDirectoryModel>(CallOperation(user.isDisable == 0 ? "PUT panel-users/{0}/disable" : "PUT panel-users/{0}/enable", new { }, user.UserId));
        }

        public UserCreatedDirectoryModel DeleteUserByUserId(PagedDataModel model)
        {
            // This id is read from "CustomerId", not from "UserId" as in the lookups.
            return Outcome<UserCreatedDirectoryModel>(CallOperation("DELETE panel-users/{0}", null, Id(model, "CustomerId")));
        }

        /// <summary>What the user is given of each resource (GET reports/quota/{id}/allocated-resource-report).</summary>
        public Models.Reports.ResourceModel GetConsumedResource(PagedDataModel model)
        {
            // Each entry in "Quotas" holds an "Allocated" figure for one resource.
            var result = CallOperation("GET reports/quota/{0}/allocated-resource-report", null, Id(model, "UserId"));
            // TotalSize is the sum of every quota's Allocated, with a missing value counting 0.
            // For example, 10 and 2.5 give 12.5, and no Quotas gives 0.
            return result.OperationFailed() ? null : new Models.Reports.ResourceModel { UserId = Id(model, "UserId"), TotalSize = result.Data["Quotas"]?.Sum(q => (double?)q["Allocated"] ?? 0) ?? 0 };
        }

        /// <summary>A password nobody knows, which the user replaces through the mailed confirmation.</summary>
        public UserCreatedDirectoryModel BrowseTempPassword(PagedDataModel model)
        {
            // No API call is made. GeneratePassword(16, 2) gives 16 characters, at least 2 of them
            // non-alphanumeric.
            return new UserCreatedDirectoryModel { Value = System.Web.Security.Membership.GeneratePassword(16, 2) };
        }

        /// <summary>Mails the user the link that sets and mails a new password (POST panel-users/passwords/{userName}).</summary>
        public UserCreatedDirectoryModel ChangePasswordSendNotification(EnumEmailWorkFlowConfig workflow, int userId)
        {
            // Reads the user first, because the route needs its user name and the method has only
            // the id.
            var user = GetUserByUserIdFilterClientModel(new PagedDataModel { Data = { new KeyValuePair<string, string>("UserId", userId.ToString()) } });
            // An unknown user gives NotFound, and nothing is posted.
            return user == null ? new UserCreatedDirectoryModel { ErrorCode = (int)ModelDataValidation.NotFound } : Outcome<UserCreatedDirectoryModel>(CallOperation("POST panel-users/passwords/{0}", null, user.UserName));
        }

        /// <summary>The API's billing profile (BillingProfileId, UserId, UserName, CompanyName, Email, Address, City, IsActive, IsDefault) as the pages' model.</summary>
        private static T ToBillingProfile<T>(JToken profile) where T : BillingProfileModel, new()
        {
            // ToObject fills the matching names, and the lines below map the API's differently
            // named fields.
            var model = profile.ToObject<T>();
            model.ReferenceUserId = (int?)profile["UserId"] ?? 0;
            model.BillingCustomerName = (string)profile["UserName"];
            model.Company = (string)profile["CompanyName"];
            model.Email = model.Email ?? string.Empty;
            // The phone and fax fields are always set to empty strings.
            model.TelNumber = model.MobileNumber = model.FaxNumber = string.Empty;
            return model;
        }

        /// <summary>
        /// userId 0 is what BrowseCreditCardOfUser passes. The list is built the same way as in
        /// UserList.
        /// </summary>
        private DataResponseModel<T> BillingProfiles<T>(BillingProfileSearchModel search, int userId) where T : BillingProfileModel, new()
        {
            var result = CallOperation("GET panel-users/billing-profiles", new { UserId = userId, Page = search.CurrentPage, search.PageSize });
            // As in UserList, only the outcome's ErrorCode is kept, and the entities are filled on
            // success only.
            var list = new DataResponseModel<T> { ErrorCode = Outcome<DirectoryModel>(result).ErrorCode };
            if (!result.OperationFailed())
            {
                list.EntityList = result.Data["BillingProfiles"].Select(ToBillingProfile<T>).ToList();
                // Without TotalRecords the total is the number of profiles on this page.
                list.TotalCount = (int?)result.Data["TotalRecords"] ?? list.EntityList.Count;
            }
            return list;
        }

        /// <summary>The user's billing profiles (GET panel-users/billing-profiles?UserId=).</summary>
        public DataResponseModel<BRARENEX.Servers.ServiceContracts.CustomerServiceReference.BillingProfileModel> BrowseBillingProfiles(BillingProfileSearchModel search)
        {
            // Lists the profiles of one user, ReferenceUserId.
            return BillingProfiles<BRARENEX.Servers.ServiceContracts.CustomerServiceReference.BillingProfileModel>(search, search.ReferenceUserId);
        }

        /// <summary>The billing profiles (the cards users pay with) of every user the signed-in user sees.</summary>
        public DataResponseModel<Security.BillingProfileModel> BrowseCreditCardOfUser(BillingProfileSearchModel search)
        {
            // Passes UserId 0 instead of a user's id.
            return BillingProfiles<Security.BillingProfileModel>(search, 0);
        }

        public Security.BillingProfileModel GetBillingProfileById(PagedDataModel model)
        {
            var result = CallOperation("GET panel-users/billing-profiles/{0}", null, Id(model, "BillingProfileId"));
            return result.OperationFailed() ? null : ToBillingProfile<Security.BillingProfileModel>(result.Data);
        }

        /// <summary>A new billing profile of the user (POST panel-users/billing-profiles) or a change of one (PUT panel-users/billing-profiles/{id}).</summary>
        public UserCreatedDirectoryModel SetBillingProfileDetail(BillingProfileModel model)
        {
            // The same body serves creation and change, with the model's fields renamed to the
            // API's names.
            var input = new { UserId = model.ReferenceUserId, UserName = model.BillingCustomerName, CompanyName = model.Company, model.Email, model.Address, model.City, model.IsActive, model.IsDefault };
            // A BillingProfileId of 0 means a new profile, POST. Any other id updates that
            // profile, PUT.
            return Outcome<UserCreatedDirectoryModel>(model.BillingProfileId == 0
                ? CallOperation("POST panel-users/billing-profiles", input)
                : CallOperation("PUT panel-users/billing-profiles/{0}", input, model.BillingProfileId));
        }

        public UserCreatedDirectoryModel MarkAsDefaultBillingProfile(PagedDataModel model)
        {
            return Outcome<UserCreatedDirectoryModel>(CallOperation("PUT panel-users/billing-profiles/{0}/default", new { }, Id(model, "BillingProfileId")));
        }

        public UserCreatedDirectoryModel ActivateDeactivateBillingProfile(PagedDataModel model)
        {
            // Only "true", in any letter case, activates. A missing or different value
            // deactivates.
            var activate = string.Equals(model.Value("IsActive"), "true", System.StringComparison.OrdinalIgnoreCase);
            return Outcome<UserCreatedDirectoryModel>(CallOperation(activate ? "PUT panel-users/billing-profiles/{0}/activate" : "PUT panel-users/billing-profiles/{0}/deactivate", new { }, Id(model, "BillingProfileId")));
        }

        public UserCreatedDirectoryModel ActiveInActiveCreditCard(BillingProfileModel model)
        {
            // bool.ToString gives "True", which passes the case-insensitive check in
            // ActivateDeactivateBillingProfile.
            return ActivateDeactivateBillingProfile(new PagedDataModel { Data = { new KeyValuePair<string, string>("BillingProfileId", model.BillingProfileId.ToString()), new KeyValuePair<string, string>("IsActive", model.IsActive.ToString()) } });
        }

        public UserCreatedDirectoryModel DeleteBillingProfileById(PagedDataModel model)
        {
            return Outcome<UserCreatedDirectoryModel>(CallOperation("DELETE panel-users/billing-profiles/{0}", null, Id(model, "BillingProfileId")));
        }

        /// <summary>Gives the user the organizations whose ids the model lists, comma-separated in Email (POST organizations/exchange/assign-organizations).</summary>
        public UserCreatedDirectoryModel AssignExchangeOrganizations(EmailModel model)
        {
            // Empty entries are dropped, so "3,,5" gives [3, 5]. An entry that is not an integer
            // makes int.Parse throw a FormatException before any call is made.
            var ids = (model.Email ?? string.Empty).Split(new[] { ',' }, System.StringSplitOptions.RemoveEmptyEntries).Select(int.Parse).ToArray();
            return Outcome<UserCreatedDirectoryModel>(CallOperation("POST organizations/exchange/assign-organizations", new { model.UserId, OrganizationIds = ids }));
        }

        /// <summary>
        /// The shared refusal message returned by the four message-center methods below.
        /// </summary>
        public const string NoThirdPartyActionRoute = "The API has no route for actions confirmed from the message center's mails";

        /// <summary>A third party's action that a mail asks the user to confirm: the API keeps no such mails.</summary>
        public BRARENEX.Servers.ServiceContracts.Core.EntityDirectoryModel<BRARENEX.Servers.ServiceContracts.CoreServiceReference.MailModel> GetThirdPartyActionMail(MailModel model)
        {
            // No call is made. ErrorCode -1 is the same code Outcome gives a refused request.
            return new BRARENEX.Servers.ServiceContracts.Core.EntityDirectoryModel<BRARENEX.Servers.ServiceContracts.CoreServiceReference.MailModel> { ErrorCode = -1, Value = NoThirdPartyActionRoute };
        }

        /// <summary>
        /// Returns the same fixed refusal as GetThirdPartyActionMail.
        /// </summary>
        public UserCreatedDirectoryModel GetEmailworkFlow(PagedDataModel model)
        {
            return new UserCreatedDirectoryModel { ErrorCode = -1, Value = NoThirdPartyActionRoute };
        }

        public UserCreatedDirectoryModel CancelThirdPartyAction(EmailModel model)
        {
            return new UserCreatedDirectoryModel { ErrorCode = -1, Value = NoThirdPartyActionRoute };
        }

        public UserCreatedDirectoryModel ForwardEmailToNewRecipientThirdPartyAction(EmailModel model)
        {
            return new UserCreatedDirectoryModel { ErrorCode = -1, Value = NoThirdPartyActionRoute };
        }
    }
}
