/*
 * Serves the mail-contact pages by sending every request through Call, which yields the status,
 * the parsed body and the API's message. Answer then wraps that result as a ResponseModel, mapping
 * the body to the page's model only on success. Contacts read from the API are shaped by
 * ToContact, which fills the id and active flag, and wrapped by Page so the views find the contact
 * inside MailContact. Bulk import takes two steps: the feasibility check parses the CSV and asks
 * the API which rows can be added, and the save posts only the ValidMailContacts that the check
 * produced. Sender lists are edited by sending additions first and removals only after a 200.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using BRARENEX.Web.Common.Utilities;
using BRARENEX.Web.Models.Exchange;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace BRARENEX.Web.Common.ServiceClients
{
    /// <summary>
    /// The Exchange mail-contact page's client, on the API's exchange/mail-contacts routes. Each call
    /// answers a ResponseModel: the status code, what the API gave (as the page's model) and its refusal.
    /// </summary>
    public class ExchangeMailContactServiceClient : ServiceClientBase
    {
        /// <summary>
        /// Every contact route below starts from this prefix.
        /// </summary>
        private const string Route = "exchange/mail-contacts";

        /// <summary>The contact as the contact pages show it (the contact in MailContact), its Data null when the API does not find it.</summary>
        public ResponseModel GetExchangeMailContact(int mailContactId) =>
            Answer(Call(HttpMethod.Get, Route + "/" + mailContactId), x => Page(ToContact((JObject)x)));

        /// <summary>The organizations whose contacts the page lists: the one asked for, or all the user sees (organization 0).</summary>
        public ResponseModel GetAllExchangeMailContacts(int organizationId) =>
            Answer(Call(HttpMethod.Get, organizationId > 0 ? "organizations/" + organizationId : "organizations"), x =>
                (x["Organizations"] is JArray all ? all.Cast<JObject>() : new[] { (JObject)x })
                    .Select(o => new ExchangeMailContactModel { OrganizationId = (int)o["OrganizationId"], OrganizationMSOLId = (string)o["SystemName"] ?? "" }).ToList());

        /// <summary>The contacts page of the organization.</summary>
        public ResponseModel GetExchangeMailContacts(int organizationId) =>
            new ResponseModel { Code = 200, Data = new ExchangeMailContactModel { OrganizationId = organizationId } };

        /// <summary>One page of the organization's contacts (their names matching the search).</summary>
        public ResponseModel GetExchangeMailContacts(int organizationId, ExchangeMailContactSearchModel search)
        {
            // A PageSize of 0 or less falls back to 50.
            var size = search.PageSize > 0 ? search.PageSize : 50;
            // PageNumber is 1-based and derived from the Skip offset by integer division: Skip 100
            // with size 50 gives page 3, and so does Skip 120. A null search term is sent as an
            // empty, escaped value.
            var query = "?OrganizationId=" + organizationId + "&DisplayName=" + System.Uri.EscapeDataString(search.SearchTerm ?? "") + "&PageSize=" + size + "&PageNumber=" + (search.Skip / size + 1);
            return Answer(Call(HttpMethod.Get, Route + query), x =>
            {
                // The API may answer with a bare array or an object holding MailContacts; anything
                // else gives no rows.
                var rows = x as JArray ?? x["MailContacts"] as JArray ?? new JArray();
                // TotalRecords uses the API's TotalCount when present, otherwise the number of
                // rows on this page.
                return new ExchangeMailContactsModel { OrganizationId = organizationId, ContactsList = rows.Cast<JObject>().Select(x => ToContact(x)).ToList(), TotalRecords = (int?)x["TotalCount"] ?? rows.Count, PageSize = size };
            });
        }

        /// <summary>Adds the contact the form holds (MailContact, or the model itself); its Data is the contact as the pages show it.</summary>
        public ResponseModel AddExchangeMailContact(ExchangeMailContactModel model)
        {
            // The form may post the contact nested in MailContact or as flat fields on the model
            // itself.
            var contact = model.MailContact ?? model;
            // The organization comes from the outer model and the contact's fields from whichever
            // of the two holds them.
            var input = new { model.OrganizationId, contact.ContactName, contact.DisplayName, contact.FirstName, contact.LastName, contact.ExternalEmailAddress };
            return Answer(Call(HttpMethod.Post, Route, input), x =>
            {
                // The answer may be a bare number or an object carrying MailContactId or Id, and
                // MailContactId wins when both are present.
                var id = x.Type == JTokenType.Object ? (int?)x["MailContactId"] ?? (int)x["Id"] : (int)x;
                // Data is built from the form's values plus the new id, not read back from the
                // API.
                return Page(new ExchangeMailContactModel { MailContactId = id, OrganizationId = model.OrganizationId, ContactName = contact.ContactName, DisplayName = contact.DisplayName, ExternalEmailAddress = contact.ExternalEmailAddress });
            });
        }

        /// <summary>The contacts of the CSV file (one a line under a header: Name, ExternalEmailAddress, DisplayName, FirstName, LastName) as the API finds them: those it can add and those it refuses.</summary>
        public ResponseModel CheckBulkMailContactFeasibility(string fileName, int organizationId)
        {
            // Path.GetFileName keeps only the last segment, so the name always resolves inside
            // App_Data. Outside a hosted app MapPath gives null and the name is used as it is.
            var path = System.Web.Hosting.HostingEnvironment.MapPath("~/App_Data/" + Path.GetFileName(fileName ?? "")) ?? fileName;
            var list = new ExchangeBulkMailContactListModel { OrganizationId = organizationId, FileName = fileName };
            // the file as it was uploaded with the request (the page names it), else as kept in App_Data
            var files = System.Web.HttpContext.Current?.Request.Files;
            // Uploaded files are matched to the name by their bare file name, and the first match
            // is taken.
            var posted = files?.AllKeys.Select(k => files[k]).FirstOrDefault(x => Path.GetFileName(x.FileName) == Path.GetFileName(fileName ?? ""));
            if (posted == null && !File.Exists(path))
            {
                list.ErrorMessage = "The file " + fileName + " is not found";
                // The 404 answer still carries the list, with its ErrorMessage set.
                return new ResponseModel { Code = 404, Data = list, Message = list.ErrorMessage };
            }
            var text = posted == null ? File.ReadAllText(path) : new StreamReader(posted.InputStream).ReadToEnd();
            // Trimming '\r' handles CRLF files, and blank lines are dropped before the header is
            // taken.
            var lines = text.Split('\n').Select(l => l.TrimEnd('\r')).Where(l => l.Trim().Length > 0).ToList();
            // The header's comma count sets ColumnCount; "Name,ExternalEmailAddress,DisplayName"
            // gives 3.
            list.ColumnCount = lines.Count == 0 ? 0 : lines[0].Split(',').Length;
            // The first line is skipped as the header, and rows are split on plain commas with no
            // quoting. Missing columns are null, and DisplayName defaults to Name, so "ann, ann@x"
            // gives Name ann, ExternalEmailAddress ann@x and DisplayName ann.
            list.MailContacts = lines.Skip(1).Select(l => l.Split(',').Select(v => v.Trim()).ToArray()).Select(v => new Models.Exchange.ExchangeBulkMailContactModel
            {
                Name = v[0], ExternalEmailAddress = v.ElementAtOrDefault(1), DisplayName = v.ElementAtOrDefault(2) ?? v[0], FirstName = v.ElementAtOrDefault(3), LastName = v.ElementAtOrDefault(4)
            }).ToList();
            // The organization id is sent both on the batch and on each contact.
            var input = new { OrganizationId = organizationId, MailContacts = list.MailContacts.Select(c => new { c.Name, c.ExternalEmailAddress, c.DisplayName, c.FirstName, c.LastName, OrganizationId = organizationId }) };
            return Answer(Call(HttpMethod.Put, Route + "/" + organizationId + "/bulk-feasibility", input), x =>
            {
                // Each row the API returns carries Feasible, which splits the rows into the two
                // lists.
                var checkedContacts = ((JArray)x["MailContacts"] ?? new JArray()).ToObject<List<Models.Exchange.ExchangeBulkMailContactModel>>();
                list.ValidMailContacts = checkedContacts.Where(c => c.Feasible).ToList();
                list.InvalidMailContacts = checkedContacts.Where(c => !c.Feasible).ToList();
                // The list returned holds the parsed MailContacts as well as the split.
                return list;
            });
        }

        /// <summary>Adds the contacts the feasibility check found addable.</summary>
        public ResponseModel SaveBulkMailContact(ExchangeBulkMailContactListModel model) =>
            Answer(Call(HttpMethod.Post, Route + "/bulk", new { model.OrganizationId, MailContacts = (model.ValidMailContacts ?? new List<Models.Exchange.ExchangeBulkMailContactModel>()).Select(c => new { c.Name, c.ExternalEmailAddress, c.DisplayName, c.FirstName, c.LastName, OrganizationId = model.OrganizationId }) }), x => x);

        /// <summary>
        /// The id asked for is passed on, so the contact keeps it even when the answer has no id
        /// field.
        /// </summary>
        public ResponseModel GetExchangeMailContactGeneralProperties(int mailContactId) =>
            Answer(Call(HttpMethod.Get, Route + "/" + mailContactId + "/general-properties"), x => Page(ToContact((JObject)x, mailContactId)));

        /// <summary>
        /// Only these four general fields are sent, and a null GeneralProfile sends them all as
        /// null.
        /// </summary>
        public ResponseModel EditExchangeMailContactGeneralProperties(ExchangeEditMailContactGeneralPropertiesModel model) =>
            Answer(Call(HttpMethod.Put, Route + "/" + model.MailContactId + "/general-properties", new
            {
                model.GeneralProfile?.DisplayName, model.GeneralProfile?.FirstName, model.GeneralProfile?.LastName, model.GeneralProfile?.Initials
            }), x => x);

        public ResponseModel GetExchangeMailContactAdvancedProperties(int mailContactId) =>
            Answer(Call(HttpMethod.Get, Route + "/" + mailContactId + "/advanced-properties"), x => Page(ToContact((JObject)x, mailContactId)));

        public ResponseModel EditExchangeMailContactAdvancedProperties(ExchangeEditMailContactAdvancedPropertiesModel model) =>
            Answer(Call(HttpMethod.Put, Route + "/" + model.MailContactId + "/advanced-properties", model), x => x);

        public ResponseModel RemoveExchangeMailContact(int mailContactId) => Answer(Call(HttpMethod.Delete, Route + "/" + mailContactId), x => x);

        /// <summary>
        /// Both sender editors share Senders and differ only in the route segment.
        /// </summary>
        public ResponseModel EditExchangeMailContactRejectedSenders(MailContactRejectedSenderModel model) =>
            Senders(model.MailContactId, "rejected-senders", model.AddSenders, model.RemoveSenders);

        public ResponseModel EditExchangeMailContactAcceptedSenders(MailContactAcceptedSenderModel model) =>
            Senders(model.MailContactId, "accepted-senders", model.AddSenders, model.RemoveSenders);

        /// <summary>
        /// The active state is sent in several forms: the ids twice, IsDisabled as its inverse, and
        /// a text flag of "enable" or "disable".
        /// </summary>
        public ResponseModel EnDisableExchangeMailContact(ExchangeMailContactModel contact) =>
            Answer(Call(HttpMethod.Put, Route + "/" + contact.MailContactId + "/enable-disable", new
            {
                ExchangeMailContactId = contact.MailContactId, contact.OrganizationId, OrganizationID = contact.OrganizationId, IsDisabled = !contact.IsActive, EnableDisbaleFlag = contact.IsActive ? "enable" : "disable"
            }), x => x);

        /// <summary>The organization's contacts, for a picker (id: the organization).</summary>
        public ResponseModel GetAllContactsForExchangeMailContact(int organizationId)
        {
            // This is a single call to the paged search with the search model's defaults, so only
            // one page of contacts comes back.
            var page = GetExchangeMailContacts(organizationId, new ExchangeMailContactSearchModel { OrganizationId = organizationId });
            // Data is null when the search failed.
            return new ResponseModel { Code = page.Code, Message = page.Message, Data = (page.Data as ExchangeMailContactsModel)?.ContactsList.ToList() };
        }

        /// <summary>The contacts a mailbox's picker offers: the addresses of its organization's contacts.</summary>
        public ResponseModel GetAllMailContactsForUserMailbox(int userMailboxId)
        {
            // The mailbox is read only for its organization, and a missing OrganizationId gives 0.
            var mailbox = Call(HttpMethod.Get, "exchange/mailboxes/" + userMailboxId);
            var organizationId = (int?)mailbox.Body?["OrganizationId"] ?? 0;
            var contacts = (GetAllContactsForExchangeMailContact(organizationId).Data as List<ExchangeMailContactModel>) ?? new List<ExchangeMailContactModel>();
            // Code is the mailbox call's code, not the search's. Each entry is the contact's
            // ExternalEmailAddress, or its PrimaryAddress when that is null.
            return new ResponseModel { Code = mailbox.Code, Data = new UserMailboxRecipientsModel { UserMailboxId = userMailboxId, OrganizationId = organizationId, ExistingMailContacts = contacts.Select(c => c.ExternalEmailAddress ?? c.PrimaryAddress).ToList() } };
        }

        /// <summary>
        /// A missing EmailAddresses field gives an empty list.
        /// </summary>
        public ResponseModel GetExchangeMailContactEmailAddresses(int mailContactId) =>
            Answer(Call(HttpMethod.Get, Route + "/" + mailContactId + "/email-addresses"), x => new ExchangeMailContactEmailAddressesModel
            {
                MailContactId = mailContactId, PrimaryEmailAddress = (string)x["PrimaryEmailAddress"], EmailAddresses = x["EmailAddresses"]?.ToObject<List<string>>() ?? new List<string>()
            });

        public ResponseModel AddExchangeMailContactEmailAddresses(ExchangeMailContactEmailAddressModel address) =>
            Answer(Call(HttpMethod.Post, Route + "/" + address.EntityId + "/email-addresses", new { RecipientId = address.EntityId, email = address.EmailAddress }), x => x);

        /// <summary>
        /// The DELETE carries its values in the query string, with the address escaped.
        /// </summary>
        public ResponseModel RemoveExchangeMailContactEmailAddresses(ExchangeMailContactEmailAddressModel address) =>
            Answer(Call(HttpMethod.Delete, Route + "/" + address.EntityId + "/email-addresses?RecipientId=" + address.EntityId + "&email=" + System.Uri.EscapeDataString(address.EmailAddress ?? "")), x => x);

        public ResponseModel SetExchangeMailContactAsPrimaryEmailAddress(ExchangeMailContactEmailAddressModel address) =>
            Answer(Call(HttpMethod.Put, Route + "/" + address.EntityId + "/email-addresses/primary", new { RecipientId = address.EntityId, email = address.EmailAddress }), x => x);

        public ResponseModel AddAsExternalMailContactEmailAddresses(ExchangeMailContactEmailAddressModel address) =>
            Answer(Call(HttpMethod.Put, Route + "/" + address.EntityId + "/email-addresses/external", new { RecipientId = address.EntityId, email = address.EmailAddress }), x => x);

        /// <summary>Adds the senders to the contact's list, then removes the others named.</summary>
        private ResponseModel Senders(int mailContactId, string path, string add, string remove)
        {
            // The answer starts as a 200, so nothing to add lets the removal step run.
            var answer = new ResponseModel { Code = 200 };
            // The additions go as one ';'-joined text; "a@x, b@x" is sent as "a@x;b@x".
            if (Addresses(add).Count > 0) answer = Answer(Call(HttpMethod.Put, Route + "/" + mailContactId + "/" + path, new { RecipientId = mailContactId, SenderList = string.Join(";", Addresses(add)) }), x => x);
            // Removals are sent only when the additions answered 200 or there were none.
            if (answer.Code == 200 && Addresses(remove).Count > 0) answer = Answer(Call(HttpMethod.Delete, Route + "/" + mailContactId + "/" + path, new { RecipientId = mailContactId, SenderList = string.Join(";", Addresses(remove)) }), x => x);
            return answer;
        }

        /// <summary>The contact's senders of the list (accepted-senders, rejected-senders), separated by ';'.</summary>
        public string GetSenders(int mailContactId, string path)
        {
            // A failed call or a body that is not an object gives null here and an empty result.
            var current = Call(HttpMethod.Get, Route + "/" + mailContactId + "/" + path).Body as JObject;
            // The SenderList text and the ExchangeRecipients addresses are merged with a
            // case-insensitive union, so "a@x" in one and "A@X" in the other appear once, as
            // "a@x".
            return string.Join(";", Addresses((string)current?["SenderList"]).Union((current?["ExchangeRecipients"] as JArray ?? new JArray()).Select(x => (string)x["EmailAddress"]).Where(x => !string.IsNullOrEmpty(x)), System.StringComparer.OrdinalIgnoreCase));
        }

        /// <summary>
        /// Unlike the dynamic-list client, this split has no '|' separator.
        /// </summary>
        private static List<string> Addresses(string text) =>
            (text ?? "").Split(new[] { ';', ',', '\n' }, System.StringSplitOptions.RemoveEmptyEntries).Select(x => x.Trim()).Where(x => x.Length > 0).ToList();

        /// <summary>The page's model of a contact: the contact itself in MailContact, beside its organization.</summary>
        private static ExchangeMailContactModel Page(ExchangeMailContactModel contact) =>
            new ExchangeMailContactModel { MailContactId = contact.MailContactId, OrganizationId = contact.OrganizationId, OrganizationMSOLId = contact.OrganizationMSOLId, DisplayName = contact.DisplayName, IsActive = contact.IsActive, MailContact = contact };

        private static ExchangeMailContactModel ToContact(JObject item) => ToContact(item, 0);

        private static ExchangeMailContactModel ToContact(JObject item, int mailContactId)
        {
            // Unknown JSON fields are ignored instead of failing the conversion.
            var contact = item.ToObject<ExchangeMailContactModel>(JsonSerializer.CreateDefault(new JsonSerializerSettings { MissingMemberHandling = MissingMemberHandling.Ignore }));
            // The id is the model's own MailContactId when above 0, else the body's Id field, else
            // the argument.
            contact.MailContactId = contact.MailContactId > 0 ? contact.MailContactId : (int?)item["Id"] ?? mailContactId;
            // A missing IsDisabled counts as active.
            contact.IsActive = !((bool?)item["IsDisabled"] ?? false);
            // Cleared so the bare contact holds no nested copy before Page wraps it.
            contact.MailContact = null;
            return contact;
        }

        /// <summary>The status, the body (JSON, or null) and the API's message of a call.</summary>
        private (int Code, JToken Body, string Message) Call(HttpMethod method, string route, object input = null)
        {
            var request = new HttpRequestMessage(method, route);
            // A body is attached only when there is input, so the GET calls send none.
            if (input != null)
                request.Content = new StringContent(JsonConvert.SerializeObject(input), Encoding.UTF8, "application/json");
            try
            {
                // .Result blocks on the send, and transport failures surface as the
                // AggregateException caught below.
                using (var response = HttpRequest.SendAsync(request).Result)
                {
                    var text = response.Content?.ReadAsStringAsync().Result;
                    JToken body = null;
                    // A body that is not valid JSON is kept as a string token.
                    try { body = string.IsNullOrWhiteSpace(text) ? null : JToken.Parse(text); } catch (JsonException) { body = text; }
                    // A success has no message. A failure's message is the JSON Message field,
                    // else a plain-text body, else the HTTP reason phrase.
                    var message = response.IsSuccessStatusCode ? null : (body as JObject)?["Message"]?.ToString() ?? (body?.Type == JTokenType.String ? (string)body : response.ReasonPhrase);
                    return ((int)response.StatusCode, body, message);
                }
            }
            catch (System.AggregateException exception)
            {
                // A failed send becomes a 503 carrying the innermost exception's message and no
                // body.
                return (503, null, exception.GetBaseException().Message);
            }
        }

        /// <summary>The call's answer, its Data read by <paramref name="read"/> when it succeeded.</summary>
        private static ResponseModel Answer((int Code, JToken Body, string Message) call, System.Func<JToken, object> read) =>
            new ResponseModel { Code = call.Code, Message = call.Message, Data = call.Message == null && call.Body != null && call.Body.Type != JTokenType.Null ? read(call.Body) : null };
    }
}
