using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using BRARENEX.Common.Logging;
using BRARENEX.Web.Common.Enums;
using BRARENEX.Web.Models.AuditLog;
using BRARENEX.Web.Models.Exchange;
using BRARENEX.Web.Models.Shared;
using Newtonsoft.Json.Linq;

namespace BRARENEX.Web.Common.ServiceClients
{
    /// <summary>
    /// The distribution-list pages' client: each method calls the exchange/distribution-lists route of
    /// the API that does the same job (a list is named by its id there; a list named by its address is
    /// looked up among the lists first). The recipients the pickers offer are the current
    /// organization's mailboxes, mail contacts and lists.
    /// </summary>
    public class ExchangeDistributionListServiceClient : ServiceClientBase
    {
        private const string Lists = "exchange/distribution-lists";

        private static int CurrentOrganizationId => System.Web.HttpContext.Current?.Session?["CurrentOrganizationId"] as int? ?? 0;

        // ---- organizations and lists ----

        public ExchangeListOrganizationModel GetOrganizationFromId(int organizationId)
        {
            var org = CallOperation("GET organizations/{0}", null, organizationId).Data as JObject ?? new JObject();
            return new ExchangeListOrganizationModel
            {
                OrganizationId = organizationId,
                Name = (string)org["SystemName"],
                DomainName = (string)org["DefaultDomain"] ?? "",
                ServerRoleId = (int?)org["ServerRoleId"] ?? 0,
                OrganizationMSOLId = (string)org["MicrosoftOnlineServicesId"]
            };
        }

        /// <summary>The organization's Exchange server role; the panel records no country for a server.</summary>
        public List<ExchangeListServerRoleModel> GetServerRoles(RoleTypes roleType, int organizationId)
        {
            var org = GetOrganizationFromId(organizationId);
            return org.ServerRoleId > 0 ? new List<ExchangeListServerRoleModel> { new ExchangeListServerRoleModel { ServerRoleId = org.ServerRoleId } } : new List<ExchangeListServerRoleModel>();
        }

        /// <summary>Whether a recipient of the organization has a country code.</summary>
        public bool GetCountryCodePerOrganization(int organizationId) =>
            Recipients(organizationId, null, null).Any(r => !string.IsNullOrEmpty(r.CountryCode));

        public List<ExchangeDistributionListModel> GetAllExchangeDistributionLists(ExchangeDistributionListSearchModel search)
        {
            var lists = ReadLists(search.OrganizationId, search.SearchKey);
            lists.ForEach(l => l.Count = lists.Count);
            return lists;
        }

        /// <summary>The organization's lists at that address (the part before the @, or the whole address).</summary>
        public List<ExchangeDistributionListModel> CheckExistingExchangeDistributionList(string organizationName, string recipientType, string emailAddress) =>
            ReadLists(null, emailAddress).Where(l => l.OrganizationName == organizationName && SameAddress(l.EmailAddress, emailAddress)).ToList();

        /// <summary>The list as the API has it, with its members (an unknown id reads as an empty list).</summary>
        public ExchangeDistributionListModel GetDistributionGroup(int distributionListId)
        {
            var list = CallOperation("GET " + Lists + "/{0}", null, distributionListId).Data as JObject;
            return list == null ? new ExchangeDistributionListModel { Id = distributionListId } : ToList(list);
        }

        /// <summary>The list the form names, and whether it already stands on the organization's Exchange server.</summary>
        public ExchangeDistributionListModel GetDistributionGroup(ExchangeDistributionListModel model)
        {
            var found = ReadLists(model.OrganizationId, model.EmailAddress).FirstOrDefault(l => string.Equals(l.EmailAddress, model.EmailAddress, StringComparison.OrdinalIgnoreCase));
            if (found != null)
                found.IsDistributionGroupCreated = true;
            return found ?? model;
        }

        /// <summary>Adds the list the form posts.</summary>
        public MailCreateQueueResultMode AddDistributionList(ExchangeDistributionListModel model)
        {
            var result = CallOperation("POST " + Lists, new
            {
                DisplayName = model.Name,
                Email = model.EmailAddress,
                Organization = new { OrganizationId = model.OrganizationId, SystemName = GetOrganizationFromId(model.OrganizationId).Name }
            });
            return Result(result);
        }

        public MailCreateQueueResultMode RemoveDistributionGroup(int distributionListId) =>
            Result(CallOperation("DELETE " + Lists + "/{0}", null, distributionListId));

        /// <summary>The lists on the server (every list the API keeps whose name or address holds the text).</summary>
        public List<ExchangeDistributionListEmailAddressModel> GetExchangeDistributionList(int serverRoleId, string recipientName) =>
            ReadLists(null, recipientName).ConvertAll(Address);

        public List<ExchangeDistributionListEmailAddressModel> GetExchangeDistributionList(string organizationName, string recipientType) =>
            ReadLists(CurrentOrganizationId, null).ConvertAll(Address);

        public List<ExchangeDistributionListEmailAddressModel> GetLocalExchangeDistributionList(string organizationName) =>
            GetExchangeDistributionList(organizationName, null);

        /// <summary>The lists whose address is one of the '^'-separated addresses.</summary>
        public List<ExchangeDistributionListEmailAddressModel> GetOrgByEmail(string emailAddresses)
        {
            var addresses = emailAddresses.Split('^');
            return ReadLists(null, null).Where(l => addresses.Contains(l.EmailAddress, StringComparer.OrdinalIgnoreCase)).Select(Address).ToList();
        }

        public List<ExchangeDistributionListEmailAddressModel> GetExchangeSimpleDisplayName(string domainName, string emailAddress, string recipientType) =>
            ReadLists(CurrentOrganizationId, emailAddress).Where(l => string.Equals(l.EmailAddress, emailAddress, StringComparison.OrdinalIgnoreCase)).Select(Address).ToList();

        // ---- bulk ----

        /// <summary>The rows of the CSV file (the first is its header): a list's name and address, marked when the organization has that list.</summary>
        public List<ExchangeBulkDistributionModel> GetBulkDataFromCsv(string filePath, int organizationId)
        {
            var taken = ReadLists(organizationId, null).Select(l => l.EmailAddress).ToList();
            return File.ReadAllLines(filePath).Where(l => l.Trim().Length > 0).Select(line =>
            {
                var cells = line.Split(',').Select(c => c.Trim().Trim('"')).ToArray();
                var row = new ExchangeBulkDistributionModel { DistributionListName = cells[0], DistributionListEmailAddress = cells.Length > 1 ? cells[1] : "" };
                if (taken.Contains(row.DistributionListEmailAddress, StringComparer.OrdinalIgnoreCase))
                    row.AlreadyExist = BRARENEX.Web.Constants.Resources.Messages.MessageConstants.DistributionListEmailAlreadyExists;
                return row;
            }).ToList();
        }

        /// <summary>Adds the rows' lists (the API makes them one by one, after it answers).</summary>
        public MailCreateQueueResultMode SaveExchangeDistributionGroup(ExchangeBulkDistributionListModel model) =>
            Result(CallOperation("POST " + Lists + "/bulk", new
            {
                model.OrganizationId,
                BulkList = model.ExchangeBulkDistributionModel.Select(r => new { Name = r.DistributionListName, Email = r.DistributionListEmailAddress })
            }));

        // ---- members, senders and rights ----

        public MailCreateQueueResultMode SaveExchangeDistributionGroupMembership(string managedBy, string distributionListName, string[] addList, string[] removeList, int distributionListId) =>
            Change(distributionListId > 0 ? distributionListId : ListId(distributionListName), "members", addList, removeList);

        public MailCreateQueueResultMode DistributionListAcceptedSenders(string managedBy, string distributionListName, string[] addList, string[] removeList) =>
            Change(ListId(distributionListName), "accepted-senders", addList, removeList);

        public MailCreateQueueResultMode DistributionListRejectedSenders(string managedBy, string distributionListName, string[] addList, string[] removeList) =>
            Change(ListId(distributionListName), "rejected-senders", addList, removeList);

        public MailCreateQueueResultMode SaveExchangeDistributionGroupOnBehalf(string managedBy, string distributionListName, string[] addList, string[] removeList) =>
            Change(ListId(distributionListName), "send-on-behalf", addList, removeList);

        /// <summary>Gives or takes the send-as right (its removal route is send-as-permissions/delete).</summary>
        public MailCreateQueueResultMode SaveExchangeDistributionGroupSendAsPermission(string managedBy, string distributionListName, string[] addList, string[] removeList, bool isAccepted, bool isRejected)
        {
            var id = ListId(distributionListName);
            addList = addList.Where(a => !string.IsNullOrWhiteSpace(a)).ToArray();
            removeList = removeList.Where(a => !string.IsNullOrWhiteSpace(a)).ToArray();
            var result = addList.Length == 0 ? new MailCreateQueueResultMode { IsSuccess = true } : Result(CallOperation("PUT " + Lists + "/{0}/send-as-permissions", new { SenderList = string.Join(";", addList) }, id));
            return !result.IsSuccess || removeList.Length == 0 ? result : Remove(Lists + "/" + id + "/send-as-permissions/delete", new { SenderList = string.Join(";", removeList) });
        }

        public List<ExchangeRecipientsModel> GetDistributionGroupAcceptedSenderList(int distributionListId) => Senders(distributionListId, "accepted-senders");

        public List<ExchangeRecipientsModel> GetDistributionSendOnBehalf(int distributionListId) => Senders(distributionListId, "send-on-behalf");

        public List<ExchangeRecipientsModel> GetDistributionSendAsPermission(int distributionListId) => Senders(distributionListId, "send-as-permissions");

        public ExchangeDistributionListAdminModel GetDistributionGroupadmin(int distributionListId)
        {
            var list = GetDistributionGroup(distributionListId);
            var admins = CallOperation("GET " + Lists + "/{0}/administrator", null, distributionListId).Data as JObject;
            return new ExchangeDistributionListAdminModel
            {
                ExchangeObjectId = distributionListId,
                OrganizationId = list.OrganizationId,
                EmailAddress = list.EmailAddress,
                Alias = list.EmailAddress?.Split('@')[0],
                ManagedBy = (string)admins?["DistributionListAdmin"] ?? list.DistributionListAdmin
            };
        }

        /// <summary>The administrators the organization's lists have that hold the name.</summary>
        public IEnumerable<ExchangeMailboxModel> GetExistingDLAdmins(string name) =>
            ReadLists(CurrentOrganizationId, null).SelectMany(l => Split(l.DistributionListAdmin)).Distinct(StringComparer.OrdinalIgnoreCase)
                .Where(a => string.IsNullOrEmpty(name) || a.IndexOf(name, StringComparison.OrdinalIgnoreCase) >= 0)
                .Select(a => (ExchangeMailboxModel)new ExchangeManagementRoleAssignmentModel { Name = a, PrimarySmtpAddress = a, EmailAddress = a, RecipientType = "UserMailbox", CountryCode = "" }).ToList();

        // ---- addresses and settings ----

        public List<ExchangeDistributionListEmailAddressModel> GetEmailAddresses(int distributionListId)
        {
            var body = CallOperation("GET " + Lists + "/{0}/email-addresses", null, distributionListId).Data;
            return Rows(body).Select(a => new ExchangeDistributionListEmailAddressModel { DistributionListId = distributionListId, EmailAddresses = a.Type == JTokenType.String ? (string)a : (string)a["EmailAddress"] ?? a.ToString() }).ToList();
        }

        /// <summary>Adds an address; result 0 when the API took it, else its status code.</summary>
        public bool AddEmailAddress(int distributionListId, string emailAddress, int organizationId, out int result) =>
            Done(CallOperation("POST " + Lists + "/{0}/email-addresses", new { RecipientId = distributionListId, email = emailAddress }, distributionListId), out result);

        public bool DeleteEmailAddress(int distributionListId, string emailAddress, int organizationId, out int result) =>
            Done(CallOperation("DELETE " + Lists + "/{0}/email-addresses?email=" + Uri.EscapeDataString(emailAddress ?? ""), null, distributionListId), out result);

        public bool SetPrimaryEmailAddress(int distributionListId, string emailAddress, int organizationId) =>
            Done(CallOperation("PUT " + Lists + "/{0}/email-addresses", new { RecipientId = distributionListId, email = emailAddress }, distributionListId), out _);

        public ExchangeDistributionListAdvancePropertiesModel GetDistribution(int distributionListId)
        {
            var list = GetDistributionGroup(distributionListId);
            var settings = CallOperation("GET " + Lists + "/{0}/properties", null, distributionListId).Data as JObject ?? new JObject();
            var hidden = (bool?)settings["HiddenFromAddressLists"] ?? false;
            return new ExchangeDistributionListAdvancePropertiesModel
            {
                DistributionListId = distributionListId,
                OrganizationId = list.OrganizationId,
                DisplayName = (string)settings["DisplayName"] ?? list.DisplayName,
                PrimaryEmailAddress = list.EmailAddress,
                Alias = list.EmailAddress?.Split('@')[0],
                HiddenFromAddressLists = hidden,
                Warning = hidden ? "" : "NULL",
                ManagedBy = (string)settings["Administrators"] ?? list.DistributionListAdmin
            };
        }

        /// <summary>The general settings the administrator form posts: the list's name and whether it is hidden from the address lists.</summary>
        public MailCreateQueueResultMode UpdateExchangeProperties1(string alias, int distributionListId, string samAccountName, string countryCode, string displayName, string name, int organizationId, string phone, string managedBy, string notes, bool hiddenFromAddressListsEnabled) =>
            UpdateSettings(distributionListId, displayName ?? name, hiddenFromAddressListsEnabled);

        /// <summary>The advanced settings form: the list's name; a warning of "NULL" shows it in the address lists.</summary>
        public MailCreateQueueResultMode UpdateExchangeProperties1(string alias, int distributionListId, string samAccountName, string countryCode, string displayName, int? organizationId, string phone, string managedByEmployeeNumber, string notes, string warning) =>
            UpdateSettings(distributionListId, displayName, warning != "NULL");

        /// <summary>The list's name on the organization's Office 365 tenant: the API keeps Exchange lists apart from the tenant's, so nothing is sent.</summary>
        public StatusModel UpdateDistributionListProperties(string displayName, string samAccountName, string phone, string objectId, string organizationMsolId) =>
            new StatusModel { IsSuccessful = string.IsNullOrEmpty(organizationMsolId), Message = "the list is not on an Office 365 tenant" };

        public string GetMSOLIdByOrganizationId(int organizationId) => GetOrganizationFromId(organizationId).OrganizationMSOLId;

        /// <summary>The organization whose mail domain this is, when it is on an Office 365 tenant (OrganizationId 0 when not).</summary>
        public ExchangeListOrganizationModel GetOrganizationMSOLById(string domainName)
        {
            var org = GetOrganizationFromId(CurrentOrganizationId);
            return string.IsNullOrEmpty(org.OrganizationMSOLId) || org.DomainName != domainName ? new ExchangeListOrganizationModel() : org;
        }

        // ---- recipients the pickers offer ----

        public List<ExchangeMailboxModel> ListExchangeDistributionMailBoxList(string domainName, string searchText, string recipientType) =>
            Recipients(CurrentOrganizationId, searchText, recipientType);

        public List<ExchangeMailboxModel> ListExchangeDistributionMailUniversalList(string domainName, string searchText, string recipientType) =>
            Recipients(CurrentOrganizationId, searchText, recipientType);

        public List<ExchangeMailboxModel> ListExchangeDistributionMailContactList(string domainName, string searchText, string recipientType) =>
            Recipients(CurrentOrganizationId, searchText, recipientType);

        /// <summary>The mailboxes that may manage a list (the role is the group-management one): the organization's user mailboxes.</summary>
        public IEnumerable<ExchangeMailboxModel> ListExchangeDistributionManagementRoleAssignment(string searchText, string name, string role) =>
            Recipients(CurrentOrganizationId, searchText, BRARENEX.Web.Constants.Global.RecipientTypesConst.UserMailbox);

        public List<ExchangeRecipientsModel> GetExchangeDistributionMailBoxList(string domainName, string searchText, string recipientType) =>
            Recipients(CurrentOrganizationId, searchText, recipientType).ConvertAll(Recipient);

        public List<ExchangeRecipientsModel> GetExchangeDistributionMailUniversalList(string domainName, string searchText, string recipientType) =>
            Recipients(CurrentOrganizationId, searchText, recipientType).ConvertAll(Recipient);

        public List<ExchangeMailboxModel> GetExchangeRecipientsListData(string domainName, bool all) => Recipients(CurrentOrganizationId, null, null);

        public List<ExchangeRoomResourceModel> GetDistributionEquipmentMember(string searchText) =>
            Recipients(CurrentOrganizationId, searchText, BRARENEX.Web.Constants.Global.RecipientTypesConst.RoomMailbox)
                .ConvertAll(r => new ExchangeRoomResourceModel { Name = r.Name, DisplayName = r.DisplayName, EmailAddress = r.EmailAddress, PrimarySmtpAddress = r.PrimarySmtpAddress, RecipientType = r.RecipientType, CountryCode = r.CountryCode });

        public List<ExchangeMailboxModel> GetDistributionTeamMember(string searchText, string countryCode) =>
            Recipients(CurrentOrganizationId, searchText, BRARENEX.Web.Constants.Global.RecipientTypesConst.UserMailbox).Where(r => countryCode == null || r.CountryCode == countryCode).ToList();

        public List<ExchangeMailboxModel> GetAllDistributionGroups(string searchText, string countryCode) =>
            Recipients(CurrentOrganizationId, searchText, BRARENEX.Web.Constants.Global.RecipientTypesConst.MailUniversalDistributionGroup).Where(r => countryCode == null || r.CountryCode == countryCode).ToList();

        public ExchangeMailboxModel GetRecipient(string name) =>
            Recipients(CurrentOrganizationId, name, null).FirstOrDefault(r => string.Equals(r.Name, name, StringComparison.OrdinalIgnoreCase) || string.Equals(r.PrimarySmtpAddress, name, StringComparison.OrdinalIgnoreCase)) ?? new ExchangeMailboxModel();

        /// <summary>The organization's room mailboxes as combo box rows.</summary>
        public AyncComboboxSumModel GetManageResourceData(string searchText, AyncComboboxOptionModel options)
        {
            var rooms = Recipients(CurrentOrganizationId, searchText, BRARENEX.Web.Constants.Global.RecipientTypesConst.RoomMailbox);
            return new AyncComboboxSumModel { ComboboxData = rooms.ConvertAll(r => new AyncComboboxRowModel { Name = r.Name, KeyColumn = r.PrimarySmtpAddress }), Total = rooms.Count };
        }

        // ---- the organization's Exchange log ----

        /// <summary>The organization's Exchange log: the API's audit entries of the distribution lists (null when the API does not answer).</summary>
        public AuditLogsModel GetExchangeLogs(int organizationId)
        {
            try
            {
                return CallApi<AuditLogsModel>("GET audit-logs", new AuditLogsSearchModel { Module = "ExchangeDistributionList" });
            }
            catch (Exception exception) when (exception is System.Net.Http.HttpRequestException || exception is AggregateException)
            {
                return null;
            }
        }

        /// <summary>Writes the entry to the web's log; 0 when written.</summary>
        public int CreateLogs(ExchangeLogModel log)
        {
            var text = "Exchange log of organization " + log.OrganizationId + " by user " + log.UserAccountId + " at " + log.LogDateTime.ToString("s") + ": " + log.Message;
            if (log.LogType == AppStatus.HyperVLogError)
                Logger.Error(text);
            else
                Logger.Info(text);
            return 0;
        }

        // ---- helpers ----

        private List<ExchangeDistributionListModel> ReadLists(int? organizationId, string searchTerm)
        {
            var body = CallOperation("GET " + Lists, new { OrganizationId = organizationId > 0 ? organizationId : null, SearchTerm = string.IsNullOrEmpty(searchTerm) ? null : searchTerm }).Data as JObject;
            return Rows(body?["List"]).OfType<JObject>().Select(ToList).ToList();
        }

        private static ExchangeDistributionListModel ToList(JObject list) => new ExchangeDistributionListModel
        {
            Id = (int?)list["Id"] ?? 0,
            OrganizationId = (int?)list["Organization"]?["OrganizationId"] ?? 0,
            OrganizationName = (string)list["Organization"]?["SystemName"],
            Name = (string)list["DisplayName"],
            DisplayName = (string)list["DisplayName"],
            EmailAddress = (string)list["Email"],
            Members = Split((string)list["Members"]),
            DistributionListAdmin = (string)list["DistributionListAdmin"]
        };

        private static ExchangeDistributionListEmailAddressModel Address(ExchangeDistributionListModel list) => new ExchangeDistributionListEmailAddressModel
        {
            DistributionListId = list.Id,
            PrimaryEmailAddress = list.EmailAddress,
            EmailAddresses = "SMTP:" + list.EmailAddress,
            SimpleDisplayName = list.DisplayName
        };

        private static ExchangeRecipientsModel Recipient(ExchangeMailboxModel r) => new ExchangeRecipientsModel
        {
            Name = r.Name, DisplayName = r.DisplayName, EmailAddress = r.EmailAddress, EmailAddresses = r.PrimarySmtpAddress,
            PrimarySmtpAddress = r.PrimarySmtpAddress, RecipientType = r.RecipientType, CountryCode = r.CountryCode
        };

        /// <summary>The organization's recipients of that type (any type when none) whose name or address holds the text: its mailboxes, mail contacts and lists.</summary>
        private List<ExchangeMailboxModel> Recipients(int organizationId, string searchText, string recipientType)
        {
            var all = new List<ExchangeMailboxModel>();
            var types = BRARENEX.Web.Constants.Global.RecipientTypesConst.UserMailbox + BRARENEX.Web.Constants.Global.RecipientTypesConst.RoomMailbox;
            if (recipientType == null || types.Contains(recipientType))
            {
                var mailboxes = CallOperation("GET exchange/mailboxes", new { OrganizationId = organizationId }).Data as JObject;
                all.AddRange(Rows(mailboxes?["Mailboxes"]).OfType<JObject>().Select(m => Mailbox((string)m["DisplayName"], (string)m["EmailAddress"],
                    string.Equals((string)m["MailboxType"], "Room", StringComparison.OrdinalIgnoreCase) ? BRARENEX.Web.Constants.Global.RecipientTypesConst.RoomMailbox : BRARENEX.Web.Constants.Global.RecipientTypesConst.UserMailbox)));
            }
            if (recipientType == null || recipientType == BRARENEX.Web.Constants.Global.RecipientTypesConst.MailContact)
            {
                var contacts = CallOperation("GET exchange/mail-contacts", new { OrganizationId = organizationId }).Data;
                all.AddRange(Rows(contacts).OfType<JObject>().Select(c => Mailbox((string)c["ContactName"] ?? (string)c["DisplayName"], (string)c["ExternalEmailAddress"] ?? (string)c["EmailAddress"], BRARENEX.Web.Constants.Global.RecipientTypesConst.MailContact)));
            }
            if (recipientType == null || recipientType == BRARENEX.Web.Constants.Global.RecipientTypesConst.MailUniversalDistributionGroup)
                all.AddRange(ReadLists(organizationId, null).Select(l => Mailbox(l.DisplayName, l.EmailAddress, BRARENEX.Web.Constants.Global.RecipientTypesConst.MailUniversalDistributionGroup)));
            return all.Where(r => r.PrimarySmtpAddress != null && (string.IsNullOrEmpty(searchText)
                || (r.Name ?? "").IndexOf(searchText, StringComparison.OrdinalIgnoreCase) >= 0 || r.PrimarySmtpAddress.IndexOf(searchText, StringComparison.OrdinalIgnoreCase) >= 0)).ToList();
        }

        private static ExchangeMailboxModel Mailbox(string name, string address, string type) => new ExchangeMailboxModel
        {
            Name = name ?? address, DisplayName = name ?? address, EmailAddress = address, PrimarySmtpAddress = address,
            DomainName = address?.Split('@').LastOrDefault() ?? "", RecipientType = type, CountryCode = ""
        };

        private List<ExchangeRecipientsModel> Senders(int distributionListId, string right)
        {
            var body = CallOperation("GET " + Lists + "/{0}/" + right, null, distributionListId).Data as JObject;
            var senders = (string)body?["SenderList"] ?? (string)body?["Members"];
            return Split(senders).ConvertAll(s => new ExchangeRecipientsModel { Name = s, DisplayName = s, EmailAddress = s, EmailAddresses = s, PrimarySmtpAddress = s });
        }

        /// <summary>Adds the recipients to the list's right (PUT; members go as Members, senders as SenderList), then takes the others off (DELETE with the recipients as its body).</summary>
        private MailCreateQueueResultMode Change(int distributionListId, string right, string[] addList, string[] removeList)
        {
            var route = Lists + "/" + distributionListId + "/" + right;
            addList = addList.Where(a => !string.IsNullOrWhiteSpace(a)).ToArray();
            removeList = removeList.Where(a => !string.IsNullOrWhiteSpace(a)).ToArray();
            var added = string.Join(";", addList);
            var result = addList.Length == 0 ? new MailCreateQueueResultMode { IsSuccess = true } : Result(CallOperation("PUT " + route, right == "members" ? (object)new { Members = added } : new { SenderList = added }));
            return !result.IsSuccess || removeList.Length == 0 ? result : Remove(route, new { SenderList = string.Join(";", removeList) });
        }

        private MailCreateQueueResultMode Remove(string route, object body)
        {
            try
            {
                SendAsJsonAndDeserialize<object, JToken>(System.Net.Http.HttpMethod.Delete, route, body);
                return new MailCreateQueueResultMode { IsSuccess = true };
            }
            catch (Exception exception) when (exception is System.Net.Http.HttpRequestException || exception is AggregateException)
            {
                return new MailCreateQueueResultMode { GotErrorCode = true, Message = exception.GetBaseException().Message };
            }
        }

        private MailCreateQueueResultMode UpdateSettings(int distributionListId, string displayName, bool hiddenFromAddressLists) =>
            Result(CallOperation("PUT " + Lists + "/{0}/properties", new { DistributionListId = distributionListId, DisplayName = displayName, HiddenFromAddressLists = hiddenFromAddressLists }, distributionListId));

        /// <summary>The id of the list named by its id, address or name.</summary>
        private int ListId(string distributionListName) => int.TryParse(distributionListName, out var id) ? id :
            ReadLists(null, distributionListName).FirstOrDefault(l => SameAddress(l.EmailAddress, distributionListName) || l.DisplayName == distributionListName)?.Id ?? 0;

        private static bool SameAddress(string address, string name) =>
            string.Equals(address, name, StringComparison.OrdinalIgnoreCase) || string.Equals(address?.Split('@')[0], name, StringComparison.OrdinalIgnoreCase);

        private static List<string> Split(string recipients) =>
            (recipients ?? "").Split(new[] { ';', ',' }, StringSplitOptions.RemoveEmptyEntries).Select(s => s.Trim()).Where(s => s.Length > 0).ToList();

        /// <summary>The rows of an answer: the array itself, or the first array among its values.</summary>
        private static IEnumerable<JToken> Rows(JToken body) =>
            body is JArray array ? array : (IEnumerable<JToken>)(body as JObject)?.Properties().Select(p => p.Value).OfType<JArray>().FirstOrDefault() ?? new JArray();

        private static MailCreateQueueResultMode Result(Models.Common.APIOperationResult result) => new MailCreateQueueResultMode
        {
            IsSuccess = !result.OperationFailed(),
            Message = result.ErrorList.FirstOrDefault()?.Message,
            GotErrorCode = result.OperationFailed()
        };

        private static bool Done(Models.Common.APIOperationResult result, out int code)
        {
            code = result.OperationFailed() ? result.StatusCode : 0;
            return !result.OperationFailed();
        }
    }
}
