/*
 * Serves the mailbox pages over the API's exchange/mailboxes routes and a few other routes. Reads
 * go through Read, which returns the parsed JSON object, or null on an error status, an empty body
 * or a body that is not an object. Callers treat that null as "not found" and fall back to empty
 * lists or models. Changes go through Change, which always sends a JSON body (an empty object when
 * there is no input) and returns the status code, success flag and API message. Some reads build
 * on others: settings combine the mailbox, forwarding and auto-reply reads, the archive list reads
 * each mailbox's archive in turn, and PST export first looks up the mailbox for its server role.
 * Recipient lists are saved by comparing the wanted addresses with the current ones, then deleting
 * the removed ones and adding the new ones.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using BRARENEX.Web.Common.Enums;
using BRARENEX.Web.Models.Exchange;
using BRARENEX.Web.Models.ExchangeServer;
using BRARENEX.Web.Models.Fantas;
using BRARENEX.Web.Models.Shared;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace BRARENEX.Web.Common.ServiceClients
{
    /// <summary>
    /// The calls of the mailbox pages (ExgMailboxController) on the API's exchange/mailboxes routes of
    /// the same jobs. A read answers null (or a failed result) when the API does not find what it asks for.
    /// </summary>
    public partial class ExgMailboxServiceClient
    {
        /// <summary>
        /// This base route is the prefix for every mailbox call in this class.
        /// </summary>
        private const string Mailboxes = "exchange/mailboxes";

        #region Mailboxes

        public AddMailboxResultModel AddMailbox(ExgMailboxModel mailbox)
        {
            // UserName falls back to Name when it is null. The integer MbxType is sent as the name
            // of its ExchangeMailboxType member, and a value with no matching member is sent as
            // its number written as text.
            var status = Change(HttpMethod.Post, Mailboxes, new
            {
                mailbox.OrganizationId,
                mailbox.DisplayName,
                mailbox.FirstName,
                mailbox.LastName,
                UserName = mailbox.UserName ?? mailbox.Name,
                mailbox.DomainName,
                mailbox.Password,
                MailboxType = ((ExchangeMailboxType)mailbox.MbxType).ToString()
            });
            // Only the success flag picks Success or Failure, and the API's message is passed
            // through unchanged.
            return new AddMailboxResultModel { Status = status.IsSuccessful ? AddMailboxStatus.Success : AddMailboxStatus.Failure, Message = status.Message };
        }

        /// <summary>The mailboxes of an organization (all the caller reaches when it is 0).</summary>
        public List<ExgMailboxModel> GetMailboxes(int organizationId) =>
            (Read(Mailboxes + "?OrganizationId=" + organizationId)?["Mailboxes"] as JArray ?? new JArray()).Select(x => ToMailbox(x)).ToList();

        /// <summary>The mailboxes the search finds: by organization, name and page.</summary>
        public List<ExgMailboxModel> SearchMailboxes(ExgMailboxSearchModel search) =>
            (Read(Mailboxes + "?OrganizationId=" + search.OrganizationId + "&SearchTerm=" + Uri.EscapeDataString(search.DisplayName ?? "") + "&Page=" + search.CurrentPage + "&PageSize=" + search.PageSize)?["Mailboxes"] as JArray ?? new JArray())
                .Select(x => ToMailbox(x)).ToList();

        public OperationResult<ExgMailboxModel> GetExgMailboxById(int mailboxId)
        {
            // A failed read and a body without a Mailbox property both leave this null.
            var mailbox = Read(Mailboxes + "/" + mailboxId)?["Mailbox"];
            // When the mailbox is missing, IsSuccess is false and Data is null, so callers have to
            // check IsSuccess before using Data.
            return new OperationResult<ExgMailboxModel> { IsSuccess = mailbox != null, Data = mailbox == null ? null : ToMailbox(mailbox) };
        }

        /// <summary>
        /// Because Change always sends a body, this DELETE carries an empty JSON object.
        /// </summary>
        public StatusModel DeleteMailbox(int mailboxId) => Change(HttpMethod.Delete, Mailboxes + "/" + mailboxId, null);

        /// <summary>
        /// The flag is inverted: isDisabled true sends MailboxAccountStatus false, which turns the
        /// account off.
        /// </summary>
        public StatusModel EnDisableMailbox(int mailboxId, bool isDisabled) =>
            Change(HttpMethod.Put, Mailboxes + "/" + mailboxId + "/enable-disable", new { MailboxAccountStatus = !isDisabled });

        /// <summary>
        /// The result is null when the API has no statistics for the mailbox.
        /// </summary>
        public ExchangeMailboxStatsModel GetMailboxStatistics(int mailboxId) => Read(Mailboxes + "/" + mailboxId + "/stats")?.ToObject<ExchangeMailboxStatsModel>();

        /// <summary>
        /// Only the new password and the next-logon flag go in the body. The organization id and
        /// provider arguments are not sent.
        /// </summary>
        public StatusModel ChangeUserMailboxPassword(int mailboxId, string newPassword, string organizationMSOLId, bool resetPasswordOnNextLogon, string provider) =>
            Change(HttpMethod.Put, Mailboxes + "/" + mailboxId + "/change-password", new { NewPassword = newPassword, MustChangePasswordOnNextLogon = resetPasswordOnNextLogon });

        /// <summary>The Exchange servers available to each organization: the organization's server role.</summary>
        public ExchangeServerModel[] GetAvailableExchangeServers() =>
            (Read("organizations/exchange")?["Organizations"] as JArray ?? new JArray()).Select(x => new ExchangeServerModel
            {
                OrganizationId = (int)x["OrganizationId"],
                ServerRoleId = (int)x["ServerRoleId"],
                ServerRoleID = (int)x["ServerRoleId"],
                ServerID = (int)x["ServerRoleId"],
                ServerName = (string)x["SystemName"],
                IsConnected = true
            }).ToArray();

        public OperationResult<ExchangeServerModel> GetExgServer(int serverId)
        {
            // The lookup compares against ServerID, which GetAvailableExchangeServers fills with
            // the server role id. When several organizations share a role, the first one wins.
            var server = GetAvailableExchangeServers().FirstOrDefault(x => x.ServerID == serverId);
            return new OperationResult<ExchangeServerModel> { IsSuccess = server != null, Data = server };
        }

        /// <summary>A mailbox's migration source and target: the API records no migrations, so there are none.</summary>
        public OperationResult<List<string>> GetMigrationFromToRecords(int mailboxId) => new OperationResult<List<string>> { IsSuccess = true, Data = new List<string>() };

        /// <summary>Whether an operation of the caller is still running (the API's queued operations).</summary>
        public bool GetServiceProvider() => new QueuedOperationServiceClient().GetQueuedOperationStatus(0).IsInProgress;

        /// <summary>Whether another operation of this kind is running for the organization.</summary>
        public bool IsQueuedOperationInProgress(ExgMailboxModel model) => new QueuedOperationServiceClient().GetQueuedOperationStatus(model.ID).IsInProgress;

        /// <summary>The fields the mailbox list can be filtered by: those the API's search takes.</summary>
        public List<ExchangeMailboxFilterModel> GetExchangeMailboxFilter(string filterKey) => new List<ExchangeMailboxFilterModel>
        {
            new ExchangeMailboxFilterModel { DisplayText = "Name", ColumnName = "SearchTerm", DataType = "string" },
            new ExchangeMailboxFilterModel { DisplayText = "Mailbox type", ColumnName = "MailboxType", DataType = "string" }
        };

        /// <summary>The kinds of mailbox the pickers offer.</summary>
        public List<ExchangeRecipientTypeModel> GetExchangeAvailableRecipientTypes() =>
            Enum.GetNames(typeof(ExchangeMailboxType)).Select(x => new ExchangeRecipientTypeModel { TagName = x, TagType = x }).ToList();

        /// <summary>
        /// The mailboxes of a bulk upload that can be made (Check_Feasibility_Of_Bulk_Mailboxes): those whose
        /// name no mailbox the caller reaches has; false when none can.
        /// </summary>
        public bool List<T>(out IEnumerable<T> result, MVCSublanguage command, List<ExgMailboxModel> mailboxes, OperationTypes operation, int organizationId, int page, string organizationMsolId) where T : ExgMailboxModel
        {
            // Names are compared ignoring case, so an existing "jdoe" excludes an uploaded "JDoe".
            var taken = new HashSet<string>(GetMailboxes(organizationId).Select(x => x.Name), StringComparer.OrdinalIgnoreCase);
            // OfType keeps only mailboxes that are of type T. The result is materialized so that
            // Any and any later enumeration of result do not repeat the filtering.
            result = mailboxes.Where(x => !taken.Contains(x.Name)).OfType<T>().ToList();
            return result.Any();
        }

        #endregion

        #region Recipients pickers

        /// <summary>The mailboxes of the picker's organization as recipients.</summary>
        public UserMailboxRecipientsModel GetUserMailboxUMSearchRecipients(UserMailboxRecipientsModel search)
        {
            search.Recipients = GetMailboxes(search.OrganizationId)
                .Where(x => string.IsNullOrEmpty(search.PrimarySMTPAddress) || (x.EmailAddress ?? "").IndexOf(search.PrimarySMTPAddress, StringComparison.OrdinalIgnoreCase) >= 0)
                .Select(x => new ExchangeRecipientsModel { Name = x.Name, DisplayName = x.DisplayName, EmailAddress = x.EmailAddress }).ToList();
            // The incoming model is changed and returned, so the caller's object and the return
            // value are the same instance.
            return search;
        }

        /// <summary>
        /// Both paged variants delegate to the same unpaged search, so they return the full
        /// filtered list.
        /// </summary>
        public UserMailboxRecipientsModel GetUserMailboxUMSearchRecipientsPage(UserMailboxRecipientsModel search) => GetUserMailboxUMSearchRecipients(search);

        public UserMailboxRecipientsModel GetUserMailboxUMSearchManagerRecipientsPage(UserMailboxRecipientsModel search) => GetUserMailboxUMSearchRecipients(search);

        /// <summary>A recipient by its legacy Exchange DN: the API keeps none, so none is found.</summary>
        public UserMailboxRecipientsModel GetUserMailboxRecipientByLegacyExchangeDN(string organizationMsolId, string legacyExchangeDn) => null;

        /// <summary>
        /// Each list name here becomes a route segment, and that segment is shared with
        /// SaveRecipients for the same list.
        /// </summary>
        public OperationResult<UserMailboxRecipientsModel> GetUserMailboxSendOnBehalfOf(int mailboxId) => Recipients(mailboxId, "send-on-behalf");

        public StatusModel SaveUserMailboxSendOnBeHalfOf(UserMailboxRecipientsModel model) => SaveRecipients(model, "send-on-behalf");

        public StatusModel UpdateUserMailboxAcceptedSenders(UserMailboxRecipientsModel model) => SaveRecipients(model, "accepted-senders");

        public StatusModel UpdateUserMailboxRejectedSenders(UserMailboxRecipientsModel model) => SaveRecipients(model, "rejected-senders");

        public StatusModel UpdateUserMailboxSendAsPermission(UserMailboxRecipientsModel model) => SaveRecipients(model, "send-as-permissions");

        public StatusModel UpdateUserMailboxFullAccessPermission(UserMailboxRecipientsModel model) => SaveRecipients(model, "full-access-permissions");

        /// <summary>
        /// An empty address sends IsForwardSet false, which clears forwarding. DeliverToBoth is
        /// always sent as true.
        /// </summary>
        public StatusModel UpdateUserMailboxEmailForwarding(UserMailboxRecipientsModel model) =>
            Change(HttpMethod.Put, Mailboxes + "/" + model.MailBoxId + "/forwarding-address", new { IsForwardSet = !string.IsNullOrEmpty(model.PrimarySMTPAddress), EmailAddress = model.PrimarySMTPAddress, DeliverToBoth = true });

        /// <summary>
        /// A null MailBoxId gives MailboxId 0, while the route gets an empty id segment.
        /// </summary>
        public ExchangeMemberShipModel GetUserMailboxMemberOf(UserMailboxRecipientsModel model) => new ExchangeMemberShipModel
        {
            MailboxId = model.MailBoxId ?? 0,
            EmailAddresses = (Read(Mailboxes + "/" + model.MailBoxId + "/memberships")?["ExchangeRecipients"] as JArray ?? new JArray()).Select(x => (string)x["EmailAddress"]).ToList()
        };

        public StatusModel UpdateMailboxMemberOf(ExchangeMemberShipModel model)
        {
            var route = Mailboxes + "/" + model.MailboxId + "/memberships";
            // Removals are sent first and only when some exist, as a DELETE whose body lists the
            // addresses.
            var removed = model.RemovedEmailAddresses.Any() ? Change(HttpMethod.Delete, route, RecipientList(model.RemovedEmailAddresses)) : null;
            // A failed removal is returned without the PUT being sent. Otherwise the PUT sends the
            // full EmailAddresses list, not only the additions.
            return removed != null && !removed.IsSuccessful ? removed : Change(HttpMethod.Put, route, RecipientList(model.EmailAddresses));
        }

        #endregion

        #region Properties and settings

        public OperationResult<UserMailboxSettingsModel> GetUserMailboxSettings(int mailboxId)
        {
            // The mailbox read decides success. Forwarding and auto-reply are only read when the
            // mailbox exists.
            var mailbox = GetExgMailboxById(mailboxId);
            return new OperationResult<UserMailboxSettingsModel>
            {
                IsSuccess = mailbox.IsSuccess,
                Data = mailbox.IsSuccess ? new UserMailboxSettingsModel
                {
                    Mailbox = mailbox.Data,
                    Forwarding = Read(Mailboxes + "/" + mailboxId + "/forwarding-address")?.ToObject<ExchangeForwardEmailModel>(),
                    AutoReply = GetExgMailboxOutOfOffice(mailboxId)
                } : null
            };
        }

        /// <summary>
        /// The route and the body both take the mailbox id from MbxId.
        /// </summary>
        public StatusModel UpdateMailboxASyncSettings(ExgMailboxASyncModel model) =>
            Change(HttpMethod.Put, Mailboxes + "/" + model.MbxId + "/async-policies", new { MailboxId = model.MbxId, model.IsActivated, model.ActiveSyncMailboxPolicy });

        /// <summary>The ActiveSync policies of the server role (the Exchange configuration's list).</summary>
        public IList<ActiveSyncPolicyModel> GetActiveSyncPoliciesByServerRoleId(int serverRoleId, int organizationId, int userId) =>
            new ExgConfServiceClient().ListAllSyncPolicies((ServerRoles)serverRoleId).Data.ActiveSyncPolicies ?? new List<ActiveSyncPolicyModel>();

        /// <summary>The policies as the server holds them now: the API reads them from the server each time.</summary>
        public IList<ActiveSyncPolicyModel> SyncActiveSyncPoliciesByServerRoleID(int serverRoleId, int organizationId) => GetActiveSyncPoliciesByServerRoleId(serverRoleId, organizationId, 0);

        public OperationResult<LitigationHoldModel> GetLitigationHoldProperties(int mailboxId)
        {
            var hold = Read(Mailboxes + "/" + mailboxId + "/litigation-hold");
            // A missing hold gives IsSuccess false and null Data.
            return new OperationResult<LitigationHoldModel> { IsSuccess = hold != null, Data = hold?.ToObject<LitigationHoldModel>() };
        }

        public StatusModel SaveLitigationHoldProperties(ExgMailboxLitigationHoldModel model) =>
            Change(HttpMethod.Put, Mailboxes + "/" + model.MailboxId + "/litigation-hold", new { model.MailboxId, model.LitigationHoldEnabled, model.LitigationHoldDuration, model.RetentionComment, model.RetentionUrl });

        /// <summary>A mailbox's retention settings: the API only sets them, so none are read back.</summary>
        public OperationResult<ExchangeRetentionPolicySettingModel> GetUserMailboxRetentionSettings(int mailboxId) => new OperationResult<ExchangeRetentionPolicySettingModel> { IsSuccess = false };

        public StatusModel UpdateUserMailboxRetentionSettings(ExchangeRetentionPolicySettingModel model) =>
            Change(HttpMethod.Put, Mailboxes + "/" + model.MailboxId + "/retention-policy", new { model.MailboxId, model.RetentionDays, model.IsPermanentDelete, model.IsRetentionDefault });

        /// <summary>
        /// When there is nothing to read, the result is an empty model carrying only the mailbox
        /// id, never null.
        /// </summary>
        public UserMailboxEmailAddressesModel GetUserMailboxes(int mailboxId) =>
            Read(Mailboxes + "/" + mailboxId + "/email-addresses")?.ToObject<UserMailboxEmailAddressesModel>() ?? new UserMailboxEmailAddressesModel { MailboxId = mailboxId };

        public StatusModel AddUserMailboxEmailAddress(int mailboxId, string emailAddress, string organizationMSOLId) =>
            Change(HttpMethod.Post, Mailboxes + "/" + mailboxId + "/email-addresses", new { MailboxId = mailboxId, EmailAddress = emailAddress });

        /// <summary>
        /// The address goes in the query string, and Change still sends an empty JSON body with the
        /// DELETE.
        /// </summary>
        public StatusModel DeleteUserMailboxEmailAddress(int mailboxId, string emailAddress, string organizationMSOLId) =>
            Change(HttpMethod.Delete, Mailboxes + "/" + mailboxId + "/email-addresses?EmailAddress=" + Uri.EscapeDataString(emailAddress ?? ""), null);

        /// <summary>
        /// Setting the primary address uses the same route and body as adding an address, and only
        /// the PUT method tells the two apart.
        /// </summary>
        public StatusModel SetPrimarySMTPAddress(int mailboxId, string emailAddress, string organizationMSOLId) =>
            Change(HttpMethod.Put, Mailboxes + "/" + mailboxId + "/email-addresses", new { MailboxId = mailboxId, EmailAddress = emailAddress });

        /// <summary>
        /// This never returns null, so GetUserMailboxSettings always has an auto-reply model.
        /// </summary>
        public ExchangeMailboxOutOfOfficeModel GetExgMailboxOutOfOffice(int mailboxId) =>
            Read(Mailboxes + "/" + mailboxId + "/auto-reply")?.ToObject<ExchangeMailboxOutOfOfficeModel>() ?? new ExchangeMailboxOutOfOfficeModel { MailboxId = mailboxId };

        public StatusModel SetExgMailboxOutOfOffice(ExchangeMailboxOutOfOfficeModel model) =>
            Change(HttpMethod.Put, Mailboxes + "/" + model.MailboxId + "/auto-reply", model);

        #endregion

        #region Archive

        public ArchiveMailboxModel IsArchiveMailboxExist(int mailboxId)
        {
            var archive = GetExgArchiveMailboxById(mailboxId);
            // This never returns null: a mailbox without an archive gives a model holding only the
            // mailbox id, whose IsArchiveMailbox keeps its default.
            return archive.Data ?? new ArchiveMailboxModel { MailboxId = mailboxId };
        }

        public OperationResult<ArchiveMailboxModel> GetExgArchiveMailboxById(int mailboxId)
        {
            var archive = Read(Mailboxes + "/" + mailboxId + "/archive-mailbox")?.ToObject<ArchiveMailboxModel>();
            // Whether an archive exists is derived from ArchiveName: a null or empty name means no
            // archive, even when the read succeeded.
            if (archive != null) archive.IsArchiveMailbox = !string.IsNullOrEmpty(archive.ArchiveName);
            return new OperationResult<ArchiveMailboxModel> { IsSuccess = archive != null, Data = archive };
        }

        /// <summary>The archives of the mailboxes the search finds.</summary>
        public ArchiveMailboxesModel ListArchveMailbox(ExgMailboxSearchModel search) => new ArchiveMailboxesModel
        {
            ArchiveMailboxes = GetMailboxes(search.OrganizationId).Select(x => GetExgArchiveMailboxById(x.ID).Data).Where(x => x != null && x.IsArchiveMailbox).ToList()
        };

        /// <summary>
        /// The flag is sent unchanged, unlike EnDisableMailbox, which inverts its flag.
        /// </summary>
        public StatusModel EnDisableArchiveMailbox(int mailboxId, bool isDisabled) =>
            Change(HttpMethod.Put, Mailboxes + "/" + mailboxId + "/archive-mailbox/enable-disable", new { MailboxId = mailboxId, IsDisabledArchiveMailbox = isDisabled });

        #endregion

        #region Mail domains

        /// <summary>The mail domains of the organizations, each as "domain~organization id".</summary>
        public IEnumerable<string> GetOrganizationMsolIdByDomains() =>
            (Read("exchange/mail-domains")?["MailDomains"] as JArray ?? new JArray()).Select(x => (string)x["DomainName"] + "~" + (int)x["OrganizationId"]);

        public ExgMailDomainListModel ListMailDomains(ExgMailDomainModel search)
        {
            // Only the search term is sent, with no paging, and every match returned by the API is
            // listed.
            var domains = (Read("exchange/mail-domains?SearchTerm=" + Uri.EscapeDataString(search.SearchString ?? ""))?["MailDomains"] as JArray ?? new JArray())
                .Select(x => new ExgMailDomainItemModel { ID = (int)x["MailDomainId"], MailDomain = (string)x["DomainName"] }).ToList();
            // The totals describe one page holding every domain returned. For example, 7 domains
            // give TotalCount 7, PageSize 7 and TotalPages 1.
            return new ExgMailDomainListModel { ExgMailDomains = domains, TotalCount = domains.Count, PageSize = domains.Count, TotalPages = 1 };
        }

        #endregion

        #region PST

        /// <summary>The mailbox's PST export request, when one is running.</summary>
        public OperationResult<ExgMbxPstRequestModel> GetPstExportMailboxRequest(int mailboxId)
        {
            // The mailbox is read first because the export route needs its server role.
            var mailbox = GetExgMailboxById(mailboxId).Data;
            // A missing mailbox skips the export call. Otherwise the route puts the role before
            // the mailbox, so role 4 and mailbox 12 give exchange/mailboxes/4/12/pst-export.
            var request = mailbox == null ? null : Read(Mailboxes + "/" + mailbox.ServerRoleID + "/" + mailboxId + "/pst-export");
            return new OperationResult<ExgMbxPstRequestModel>
            {
                IsSuccess = request != null,
                Data = request == null ? null : new ExgMbxPstRequestModel
                {
                    MailboxName = mailbox.Name,
                    ServerRoleId = mailbox.ServerRoleID,
                    ExportPath = (string)request["PstExportPath"],
                    ContentType = "application/octet-stream",
                    RequestStatus = (int)ExgMbxExportImportStatuses.Initiated
                }
            };
        }

        public OperationResult<bool> CancelPstExportMailboxRequestByMailboxId(int mailboxId, string pstRequestType)
        {
            // The request type is escaped into the route, and a null type gives an empty segment.
            var status = Change(HttpMethod.Put, Mailboxes + "/" + mailboxId + "/pst-cancel-request/" + Uri.EscapeDataString(pstRequestType ?? ""), null);
            // SystemError carries the API's message whether the cancel succeeded or not.
            return new OperationResult<bool> { IsSuccess = status.IsSuccessful, Data = status.IsSuccessful, SystemError = status.Message };
        }

        #endregion

        #region Calls

        /// <summary>The mailbox as the pages hold it, from the API's ExgMailboxDto.</summary>
        private static ExgMailboxModel ToMailbox(JToken x) => new ExgMailboxModel
        {
            ID = (int)x["Id"],
            OrganizationId = (int)x["OrganizationId"],
            Name = (string)x["UserName"],
            UserName = (string)x["UserName"],
            DisplayName = (string)x["DisplayName"],
            FirstName = (string)x["FirstName"],
            LastName = (string)x["LastName"],
            DomainName = (string)x["DomainName"],
            EmailAddress = (string)x["EmailAddress"],
            MbxType = Enum.TryParse((string)x["MailboxType"], out ExchangeMailboxType type) ? (int)type : 0,
            IsDisabled = x["MailboxAccountStatus"]?.Type == JTokenType.Boolean && !(bool)x["MailboxAccountStatus"],
            ServerRoleID = (int?)x["ServerRoleId"] ?? 0,
            ServerID = (int?)x["ServerRoleId"] ?? 0
        };

        private OperationResult<UserMailboxRecipientsModel> Recipients(int mailboxId, string list)
        {
            // A null body means the list could not be read. That case is reported through
            // IsSuccess only, while Data still holds an empty list.
            var body = Read(Mailboxes + "/" + mailboxId + "/" + list);
            return new OperationResult<UserMailboxRecipientsModel>
            {
                IsSuccess = body != null,
                Data = new UserMailboxRecipientsModel
                {
                    MailBoxId = mailboxId,
                    PrimarySMTPAddressList = (body?["ExchangeRecipients"] as JArray ?? new JArray()).Select(x => (string)x["EmailAddress"]).ToList()
                }
            };
        }

        /// <summary>Makes the mailbox's list the model's addresses: removes those it no longer names, adds the others.</summary>
        private StatusModel SaveRecipients(UserMailboxRecipientsModel model, string list)
        {
            // This route is shared with Recipients, so the read and the writes address the same
            // list.
            var route = Mailboxes + "/" + model.MailBoxId + "/" + list;
            var wanted = model.PrimarySMTPAddressList ?? new List<string>();
            var current = Recipients(model.MailBoxId ?? 0, list).Data.PrimarySMTPAddressList;
            // Comparisons ignore case. For example, current [a, b] and wanted [B, c] give removed
            // [a] and added [c].
            var removed = current.Except(wanted, StringComparer.OrdinalIgnoreCase).ToList();
            var added = wanted.Except(current, StringComparer.OrdinalIgnoreCase).ToList();
            // When nothing needs removing, a successful status with code 200 stands in for the
            // DELETE so that the add step can run.
            var status = removed.Any() ? Change(HttpMethod.Delete, route, RecipientList(removed)) : new StatusModel { IsSuccessful = true, Code = 200 };
            // Additions are sent only after a successful removal. When nothing changed, no call is
            // made and a success is returned.
            return status.IsSuccessful && added.Any() ? Change(HttpMethod.Put, route, RecipientList(added)) : status;
        }

        /// <summary>
        /// The body shape is the same for reading, removing and adding recipients:
        /// {"ExchangeRecipients":[{"EmailAddress":...}]}.
        /// </summary>
        private static object RecipientList(IEnumerable<string> addresses) => new { ExchangeRecipients = addresses.Select(x => new { EmailAddress = x }).ToList() };

        /// <summary>GETs the route: its JSON body, or null when the API answers no content or an error.</summary>
        private JObject Read(string route)
        {
            // The call blocks on Result until the response arrives.
            using (var response = HttpRequest.GetAsync(route).Result)
            {
                var text = response.Content?.ReadAsStringAsync().Result;
                // A JSON array or a plain value in the body also gives null, because only a
                // JObject passes the cast.
                return response.IsSuccessStatusCode && !string.IsNullOrWhiteSpace(text) ? JToken.Parse(text) as JObject : null;
            }
        }

        /// <summary>Sends the input as JSON (a DELETE too: the API reads its lists from the body); the status and the API's message.</summary>
        private StatusModel Change(HttpMethod method, string route, object input)
        {
            // A null input is sent as "{}", so every request, including a DELETE, has a JSON body.
            var request = new HttpRequestMessage(method, route) { Content = new StringContent(input == null ? "{}" : JsonConvert.SerializeObject(input), Encoding.UTF8, "application/json") };
            using (var response = HttpRequest.SendAsync(request).Result)
            {
                var text = response.Content?.ReadAsStringAsync().Result;
                JToken body = null;
                // A body that is not JSON is ignored, which leaves the message null while the
                // status still comes from the response.
                try { body = string.IsNullOrWhiteSpace(text) ? null : JToken.Parse(text); } catch (JsonException) { }
                // For an object body the message is looked up as Message, then StatusMessage, then
                // message. A body that is a bare JSON string is used as the message itself.
                var message = body is JObject item ? (string)item["Message"] ?? (string)item["StatusMessage"] ?? (string)item["message"] : body?.Type == JTokenType.String ? (string)body : null;
                // The numeric status code is kept so callers can tell, for example, a 404 from a
                // 400.
                return new StatusModel { Code = (int)response.StatusCode, IsSuccessful = response.IsSuccessStatusCode, Message = message };
            }
        }

        #endregion
    }
}
