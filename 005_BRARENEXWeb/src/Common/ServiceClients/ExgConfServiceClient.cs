/*
 * Wraps the API's exchange routes for the Exchange configuration pages. Get reads a route as raw
 * JSON, and each caller picks the body apart by property name; Result puts the data in a
 * ServiceResult. Change sends a JSON body and turns the answer into an ActionResultModel that
 * carries a journal type. Databases serves the list, option and per-user methods. The cross-role
 * methods first walk the roles from ExchangeServerServiceClient.GetAllServers, and the user-policy
 * methods turn a user name into an id through UserId. The only state used between calls is the
 * inherited HttpRequest.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Text;
using BRARENEX.Web.Common.Enums;
using BRARENEX.Web.Data.RequestParameters.Exchange;
using BRARENEX.Web.Data.RequestParameters.Servers;
using BRARENEX.Web.Models;
using BRARENEX.Web.Models.Exchange;
using BRARENEX.Web.Models.ExchangeServer;
using BRARENEX.Web.Models.Servers;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace BRARENEX.Web.Common.ServiceClients
{
    /// <summary>
    /// The Exchange configuration of a server role through the API's exchange/{serverRoleId}/...
    /// routes (ExgConfsController): mailbox databases and pools, public-folder mailboxes, ActiveSync
    /// policies, the organizations' Exchange settings and the users' policies. A change answers an
    /// ActionResultModel with the API's message.
    /// </summary>
    public class ExgConfServiceClient : ServiceClientBase
    {
        #region Public-folder mailboxes

        /// <summary>
        /// A body without ExchangePfMailboxes gives an empty list rather than null, as Databases
        /// and ListAllMailDbPools also do.
        /// </summary>
        public ServiceResult<List<ExchangePfMailboxModel>> ListPfMailboxes(int serverRoleId) =>
            Result(((JArray)Get("exchange/" + serverRoleId + "/public-folder-mailboxes")["ExchangePfMailboxes"])?.ToObject<List<ExchangePfMailboxModel>>() ?? new List<ExchangePfMailboxModel>());

        /// <summary>
        /// Only ServerRoleId is read from the parameter, so the role's whole list is returned.
        /// </summary>
        public List<ExchangePfMailboxModel> UserPfMailboxes(GetUserPfMailBoxRequestParameter parameter) => ListPfMailboxes((int)parameter.ServerRoleId).Data;

        /// <summary>
        /// Add and edit send the whole model as JSON, and the role in the model picks the route.
        /// </summary>
        public ActionResultModel AddPfMailbox(ExchangePfMailboxModel model) => Change(HttpMethod.Post, "exchange/" + model.ServerRoleId + "/public-folder-mailboxes", model, JournalTypes.ExgPfMailBoxAdd);

        public ActionResultModel EditPfMailbox(UpdateExchangePfMailboxModel model) => Change(HttpMethod.Put, "exchange/" + model.ServerRoleId + "/public-folder-mailboxes", model, JournalTypes.ExgPfMailBoxUpdate);

        /// <summary>
        /// The name is escaped into the route, so "Pf 1" becomes "Pf%201". A null name leaves the
        /// last segment empty. The delete sends no body.
        /// </summary>
        public ActionResultModel DeletePfMailbox(ExchangePfMailboxModel model) => Change(HttpMethod.Delete, "exchange/" + model.ServerRoleId + "/public-folder-mailboxes/" + Uri.EscapeDataString(model.Name ?? ""), null, JournalTypes.ExgPfMailBoxDelete);

        public ActionResultModel AssignPfMailbox(AssignExchangePfMailboxModel model) => Change(HttpMethod.Put, "exchange/" + model.ServerRoleId + "/public-folder-mailboxes/assign", model, JournalTypes.ExgPfMailBoxAssign);

        #endregion

        #region Mailbox databases

        /// <summary>
        /// Passing user 0 keeps Databases on the route for all of the role's databases.
        /// </summary>
        public ServiceResult<List<ExgMailboxDatabaseModel>> ListAllMailStores(GetAllMailboxDatabasesRequestParameter parameter) => Result(Databases((int)parameter.ServerRoleId, 0));

        /// <summary>
        /// UserName is matched by exact, case-sensitive string comparison.
        /// </summary>
        public List<ExgMailboxDatabaseModel> GetUsersMailboxDatabase(GetUserMailboxDatabasesRequestParameter parameter) =>
            Databases((int)parameter.ServerRoleId, 0).Where(x => x.UserName == parameter.UserName).ToList();

        /// <summary>The databases of the server role (those assigned to the user when userId is set), as options.</summary>
        public List<ServerMailboxDatabaseModel> GetAllMailboxDatabases2(ServerRoles serverRoleId, int userId) =>
            Databases((int)serverRoleId, userId).Select(x => new ServerMailboxDatabaseModel { Id = x.MailboxDatabaseId, Name = x.MailboxDatabaseName }).ToList();

        /// <summary>The databases of every Exchange server role assigned to the user.</summary>
        public List<ExgMailboxDatabaseModel> GetUserMailboxDatabases(int userId) =>
            new ExchangeServerServiceClient().GetAllServers().Data.SelectMany(x => Databases(x.ServerRoleId, userId)).Where(x => x.UserId == userId).ToList();

        /// <summary>An administrator may sync to any database; another user to those assigned to them.</summary>
        public List<ExgMailboxDatabaseModel> GetUserMailboxDatabasesForSync(int userId, bool isAdmin) =>
            isAdmin ? new ExchangeServerServiceClient().GetAllServers().Data.SelectMany(x => Databases(x.ServerRoleId, 0)).ToList() : GetUserMailboxDatabases(userId);

        public ServiceResult<List<ServerMailboxDatabaseModel>> GetServerMailboxDatabaseList(int serverRoleId, int mailboxDatabasePoolId)
        {
            // A pool id of 0 or less skips the pool request, so no database is marked. Otherwise a
            // database is selected when the pool lists its name: a pool holding ["DB1"] with
            // databases DB1 and DB2 marks DB1 only.
            var inPool = mailboxDatabasePoolId > 0
                ? ((JArray)Get("exchange/" + serverRoleId + "/mailbox-db-pools/" + mailboxDatabasePoolId)["MailboxDatabaseNames"]).ToObject<List<string>>()
                : new List<string>();
            return Result(Databases(serverRoleId, 0).Select(x => new ServerMailboxDatabaseModel { Id = x.MailboxDatabaseId, Name = x.MailboxDatabaseName, IsSelected = inPool.Contains(x.MailboxDatabaseName) }).ToList());
        }

        /// <summary>
        /// Only the name, server, database path and log folder path go in the body.
        /// </summary>
        public ActionResultModel AddMailBoxStore(ExgMailboxDatabaseModel record, int dagId, int serverId) =>
            Change(HttpMethod.Post, "exchange/" + record.ServerRoleId + "/mailbox-databases", new { record.MailboxDatabaseName, record.ServerName, record.DatabasePath, record.LogFolderPath }, JournalTypes.ExgMailDbAdd);

        public ActionResultModel UpdateMailbox(ExgMailboxDatabaseModel record, int dagId) =>
            Change(HttpMethod.Put, "exchange/" + record.ServerRoleId + "/mailbox-databases", new { record.MailboxDatabaseName, record.Mounted }, JournalTypes.ExgMailDbUpdate);

        public ActionResultModel DeleteMailbox(ExgMailboxDatabaseModel record) =>
            Change(HttpMethod.Delete, "exchange/" + record.ServerRoleId + "/mailbox-databases/" + Uri.EscapeDataString(record.MailboxDatabaseName ?? ""), null, JournalTypes.ExgMailDbDelete);

        /// <summary>
        /// The route is per user, not per role, and only the success flag is returned; the API's
        /// message is dropped.
        /// </summary>
        public bool AssignMailBoxDb2User(ExgMailboxDatabasesModel input) =>
            Change(HttpMethod.Post, "exchange/mailbox-databases/" + input.UserId + "/assign", input, JournalTypes.ExgMailDbAssign).IsSuccessful;

        /// <summary>
        /// The user id picks the route: role 3 with user 7 reads exchange/3/mailbox-databases/7,
        /// and user 0 reads exchange/3/mailbox-databases.
        /// </summary>
        private List<ExgMailboxDatabaseModel> Databases(int serverRoleId, int userId) =>
            ((JArray)Get("exchange/" + serverRoleId + "/mailbox-databases" + (userId > 0 ? "/" + userId : ""))["MailboxDatabases"])?.ToObject<List<ExgMailboxDatabaseModel>>() ?? new List<ExgMailboxDatabaseModel>();

        #endregion

        #region Mailbox database pools

        public ServiceResult<List<ExgMailboxDatabasePoolModel>> ListAllMailDbPools(ServerRoles serverRoleId) =>
            Result(((JArray)Get("exchange/" + (int)serverRoleId + "/mailbox-db-pools")["MailboxDatabasePools"])?.ToObject<List<ExgMailboxDatabasePoolModel>>() ?? new List<ExgMailboxDatabasePoolModel>());

        /// <summary>
        /// The pool name is sent under the API's spelling MailboxDatabasePoolName, together with
        /// the chosen database names.
        /// </summary>
        public ActionResultModel AddMailDbPool(ExgMailboxDatabasePoolModel record, List<string> mailDbs) =>
            Change(HttpMethod.Post, "exchange/" + record.ServerRoleId + "/mailbox-db-pools", new { MailboxDatabasePoolName = record.MailBoxDatabasePoolName, record.UserId, MailboxDatabaseNames = mailDbs }, JournalTypes.ExgMailDbPoolAdd);

        /// <summary>
        /// A pool is deleted by its id alone, with no role in the route.
        /// </summary>
        public ActionResultModel DeleteMailDbPool(int dbPoolId) => Change(HttpMethod.Delete, "exchange/mailbox-db-pools/" + dbPoolId, null, JournalTypes.ExgMailDbPoolDelete);

        #endregion

        #region ActiveSync policies

        public ServiceResult<ActiveSyncPoliciesModel> ListAllSyncPolicies(ServerRoles serverRoleId)
        {
            var policies = Get("exchange/" + (int)serverRoleId + "/activesync-policies").ToObject<ActiveSyncPoliciesModel>();
            // ServerRoleId is stamped from the argument whatever the body holds, so the model
            // carries the role it was read from.
            policies.ServerRoleId = (int)serverRoleId;
            return Result(policies);
        }

        public ActionResultModel AddSyncPolicy(ActiveSyncPolicyModel model) => Change(HttpMethod.Post, "exchange/" + model.ServerRoleId + "/activesync-policies", model, JournalTypes.ExgASyncPolicyAdd);

        public ActionResultModel DeleteSyncPolicy(DefaultActiveSyncPolicyModel model) =>
            Change(HttpMethod.Delete, "exchange/" + model.ServerRoleId + "/activesync-policies/" + Uri.EscapeDataString(model.Name ?? ""), null, JournalTypes.ExgASyncPolicyDelete);

        /// <summary>
        /// Only the policy's Name is sent to the set-default route.
        /// </summary>
        public ActionResultModel SetAsSyncPolicDefault(DefaultActiveSyncPolicyModel model) =>
            Change(HttpMethod.Put, "exchange/" + model.ServerRoleId + "/activesync-policies/set-default", new { model.Name }, JournalTypes.ExgASyncPolicyDefault);

        #endregion

        #region The organizations' Exchange settings

        /// <summary>
        /// The search object supplies only the paging values for the query, and each entry goes
        /// through ToOrganization.
        /// </summary>
        public List<OrganizationSearchModel> MailboxDatabasesForSyncList(OrganizationSyncSearchModel search) =>
            ((JArray)Get("exchange/organizations-settings?Page=" + search.Page + "&PageSize=" + search.PageSize)["Organizations"]).Select(ToOrganization).ToList();

        /// <summary>
        /// The one organization of parameter.Id, wrapped as a one-item list.
        /// </summary>
        public ServiceResult<List<OrganizationSearchModel>> OrganizationList(OrganizationSearchParameter parameter) =>
            Result(new List<OrganizationSearchModel> { ToOrganization(Get("exchange/organizations-settings/" + parameter.Id)) });

        /// <summary>
        /// Only the database name is sent. Every organization-setting change below logs under the
        /// same ExgOrganizationSync journal type.
        /// </summary>
        public ActionResultModel OrganizationSync(OrganizationSearchModel record) =>
            Change(HttpMethod.Put, "exchange/organizations-settings/" + record.Id, new { MailboxDatabaseName = record.MailboxDatabase }, JournalTypes.ExgOrganizationSync);

        public ActionResultModel UpdateADSyncStatus(int organizationId, bool isADSync) =>
            Change(HttpMethod.Put, "exchange/organizations-settings/" + organizationId + "/ad-sync", new { IsADSync = isADSync }, JournalTypes.ExgOrganizationSync);

        public ActionResultModel UpdateResourceSyncStatus(int organizationId, bool isResourceSync) =>
            Change(HttpMethod.Put, "exchange/organizations-settings/" + organizationId + "/resource-sync", new { IsResourceSync = isResourceSync }, JournalTypes.ExgOrganizationSync);

        /// <summary>The database the API would set for the organization: the one its settings hold.</summary>
        public ExgMailboxDatabaseModel GetRecoverDBName(ExgRemoveMailboxDatabaseModel model) =>
            new ExgMailboxDatabaseModel { ExgDatabaseName2 = ToOrganization(Get("exchange/organizations-settings/" + model.ExgOrganization.Id)).MailboxDatabase };

        /// <summary>The API sets the organization's database from the databases assigned to its owner.</summary>
        public ActionResultModel RefreshMailboxDatabaseName(int organizationId, string mailboxDatabase) =>
            Change(HttpMethod.Put, "exchange/organizations-settings/" + organizationId + "/mailboxdb-sync", null, JournalTypes.ExgOrganizationSync);

        /// <summary>
        /// Each field is read with an explicit cast, so an entry lacking OrganizationId, IsADSync
        /// or IsResourceSync throws instead of taking a default.
        /// </summary>
        private static OrganizationSearchModel ToOrganization(JToken x) => new OrganizationSearchModel
        {
            Id = (int)x["OrganizationId"], Name = (string)x["OrganizationName"], MailboxDatabase = (string)x["MailboxDatabaseName"],
            IsADSync = (bool)x["IsADSync"], IsResourceSync = (bool)x["IsResourceSync"]
        };

        #endregion

        #region Users' policies

        public ServiceResult<List<UserPoliciesModel>> ExchangeAssignUserPolicies(ExchangeGetUserPoliciesParameter parameter)
        {
            // The user name is turned into an id first, because the user-policy routes are keyed
            // by id.
            var userId = UserId(parameter.userName);
            // Only the names of the assigned policies are kept, to be matched against the role's
            // full policy list.
            var assigned = ((JArray)Get("exchange/" + userId + "/user-policies/" + parameter.serverRoleId)["UserPoliciesList"]).Select(x => (string)x["PolicyName"]).ToList();
            var policies = ListAllSyncPolicies((ServerRoles)parameter.serverRoleId).Data.ActiveSyncPolicies ?? new List<ActiveSyncPolicyModel>();
            // A policy is flagged IsAssigned when its name is among the assigned names, by exact
            // comparison. A role that returns no policies gives an empty list.
            foreach (var policy in policies)
                policy.IsAssigned = assigned.Contains(policy.Name);
            var model = new UserPoliciesModel { Email = parameter.userName, AsyncPolicies = policies.ToList() };
            model.ExgView.ExchangeSnapIn = parameter.serverName;
            model.ExgView.OrganizationType.ServerRoleId = parameter.serverRoleId;
            return Result(new List<UserPoliciesModel> { model });
        }

        public ActionResultModel AssignUserPolicies(ExchangeGetUserPoliciesParameter parameter)
        {
            var userId = UserId(parameter.userName);
            // The policies sent are those in parameter.policiesList as the page left them, with
            // null sent as an empty list. PolicyType is fixed to ActiveSync.
            return Change(HttpMethod.Post, "exchange/" + userId + "/user-policies", new
            {
                UserId = userId, ServerRoleId = parameter.serverRoleId, PolicyType = "ActiveSync",
                AllAsyncPolicies = new { ActiveSyncPolicies = parameter.policiesList.AsyncPolicies ?? new List<ActiveSyncPolicyModel>() }
            }, JournalTypes.ExgUserPoliciesAssign);
        }

        /// <summary>
        /// Lists the panel users filtered by name and takes the first whose UserName matches
        /// exactly. First throws InvalidOperationException when none matches.
        /// </summary>
        private int UserId(string userName) =>
            (int)((JArray)Get("panel-users?UserName=" + Uri.EscapeDataString(userName ?? ""))["Users"]).First(x => (string)x["UserName"] == userName)["UserId"];

        #endregion

        #region Mailbox pages

        /// <summary>The organization the session works in (the organization pages keep it), 0 when none.</summary>
        public ServiceResult<CurrentOrganizationModel> GetCurrentOrganizationDetails() =>
            Result(new CurrentOrganizationModel { ExchangeOrgId = System.Web.HttpContext.Current?.Session?["CurrentOrganizationId"] as int? ?? 0 });

        /// <summary>The Exchange servers set aside for a kind of request (export, import): the API sets none aside, so every server takes them.</summary>
        public List<ExchangeServerScheduleModel> GetExchangeServerSchedule(string requestType) => new List<ExchangeServerScheduleModel>();

        #endregion

        #region Calls

        /// <summary>
        /// Every read goes through here, and each caller casts the parsed token to the shape it
        /// expects.
        /// </summary>
        private JToken Get(string route) => GetAsJsonAndDeserialize<JToken>(route);

        /// <summary>
        /// Only Data is set; the result's other members keep their defaults.
        /// </summary>
        private static ServiceResult<T> Result<T>(T data) => new ServiceResult<T> { Data = data };

        /// <summary>Sends the change; the result carries the API's message and whether it succeeded.</summary>
        private ActionResultModel Change(HttpMethod method, string route, object input, JournalTypes journalType)
        {
            var request = new HttpRequestMessage(method, route);
            // Content is attached only when there is input, so the deletes and the mailboxdb-sync
            // PUT go without a body.
            if (input != null)
                request.Content = new StringContent(JsonConvert.SerializeObject(input), Encoding.UTF8, "application/json");
            // Waiting on Result makes the call block the request's thread until the API answers.
            using (var response = HttpRequest.SendAsync(request).Result)
            {
                var body = response.Content?.ReadAsStringAsync().Result;
                // An empty body gives "OK" on success or the reason phrase otherwise, so a 404
                // gives "Not Found". A JSON body gives its Message, falling back to the reason
                // phrase: {"Message":"Created"} gives "Created". A body that is not JSON makes
                // JToken.Parse throw.
                var message = string.IsNullOrEmpty(body) ? (response.IsSuccessStatusCode ? "OK" : response.ReasonPhrase) : (string)JToken.Parse(body).SelectToken("Message") ?? response.ReasonPhrase;
                // Success follows the HTTP status only, not the message.
                return new ActionResultModel(message, journalType) { IsSuccessful = response.IsSuccessStatusCode };
            }
        }

        #endregion
    }
}
