/*
 * Carries the dynamic-list page's calls, mostly thin wrappers that turn the controller's arguments
 * into the models the other client methods take and turn their answers back into the page's
 * models. List and organization reads parse the JSON that CallApi returns, and adding a list goes
 * through CallOperation with the body ToInput builds. The recipient settings (send-on-behalf,
 * accepted senders, rejected senders and send-as) share one path. The current recipients are read
 * and flattened to one ';'-joined text for the form. On save, Replace compares that text with the
 * form's and sends only the differences through Recipients, a PUT for additions and then a DELETE
 * for removals.
 */
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Web.Mvc;
using BRARENEX.Web.Models.Exchange;
using BRARENEX.Web.Models.Shared;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace BRARENEX.Web.Common.ServiceClients
{
    /// <summary>
    /// The calls of the dynamic-list page (ExchangeDynamicDistributionListController), on the API's
    /// exchange/dynamic-distribution-list routes through the methods above; a list's row and the
    /// organization's lists come from exchange/distribution-lists, which holds both kinds.
    /// </summary>
    public partial class ExchangeDynamicDistributionListServiceClient
    {
        /// <summary>The organization's lists of the dynamic kind.</summary>
        public List<ExchangeDynamicDistributionListInfoModel> GetDynamicDistributionLists(int organizationId) =>
            ((JArray)CallApi<JObject>("GET exchange/distribution-lists", new { OrganizationId = organizationId })["List"])
                .Where(x => (string)x["Type"] == BRARENEX.Common.Constants.ListTypeConstants.Dynamic)
                .Select(x => new ExchangeDynamicDistributionListInfoModel { Id = (int)x["Id"], DisplayName = (string)x["DisplayName"], EmailAddress = (string)x["Email"], OrganizationId = organizationId, Type = (string)x["Type"] })
                .ToList();

        /// <summary>The API keeps no mailbox columns for lists: the page shows none.</summary>
        public EmailHostedCasDisplayModel GetEmailHostedCasFeatureAndSetting(int organizationId) => new EmailHostedCasDisplayModel();

        /// <summary>The list (its name, address, organization) with its rules.</summary>
        public ExchangeDynamicListRulesModel GetExchangeDynamicDlSummaryDetails(int listId) => GetDynamicListRules(listId);

        /// <summary>The organizations the signed-in user sees, as the form's choices.</summary>
        public List<SelectListItem> GetOrganizationListDropDown() =>
            ((JArray)CallApi<JObject>("GET organizations", null)["Organizations"] ?? new JArray())
                .Select(x => new SelectListItem { Value = (string)x["OrganizationId"], Text = (string)x["DisplayName"] ?? (string)x["SystemName"] })
                .ToList();

        /// <summary>Adds the list; the status carries its id, or the API's refusal.</summary>
        public StatusModel AddExchangeDynamicDistributionList(ExchangeDynamicListModel model)
        {
            // ToInput may call the API itself to look up the server role, so adding a list can
            // make two requests.
            var result = CallOperation("POST exchange/dynamic-distribution-list", ToInput(model));
            // On failure only the first error's message is kept.
            var message = result.OperationFailed() ? result.ErrorList[0].Message : null;
            // The record id is read from the answer's Data only when there is no message;
            // otherwise RecordId stays 0.
            return new StatusModel { Code = result.StatusCode, IsSuccessful = message == null, Message = message, RecordId = message == null ? (int)result.Data["Id"] : 0 };
        }

        /// <summary>
        /// The page needs only the yes/no outcome, so the status's code and message are dropped
        /// here.
        /// </summary>
        public bool DeleteExchangeDynamicDl(int distributionListId) => DeleteDynamicDistributionList(distributionListId).IsSuccessful;

        public ExchangeDynamicListAdvPropModel GetDynamicDlAdvanceProperties(int distributionListId) => GetDynamicListAdvProp(distributionListId);

        public StatusModel EditDynamicDlAdvanceProperties(ExchangeDynamicListAdvPropModel propModel) => UpdateDynamicListAdvProp(propModel);

        /// <summary>
        /// The rule members come from the same GetDynamicListRules call as the summary details.
        /// </summary>
        public ExchangeDynamicListRulesModel GetDynamicDlRuleListMembers(int distributionListId) => GetDynamicListRules(distributionListId);

        /// <summary>
        /// Adding a rule goes through the same update call as the rule set, sending the model
        /// exactly as it is passed.
        /// </summary>
        public StatusModel AddDynamicDistributionListRule(ExchangeDynamicListRulesModel rules) => UpdateDynamicListRules(rules);

        /// <summary>
        /// The list id and rule name are packed into the remove model that the delete call takes.
        /// </summary>
        public StatusModel DeleteDynamicDistributionListRule(int distributionListId, string ruleName) =>
            DeleteDynamicDistributionListRule(new ExchangeDynamicListRuleRemoveModel { Id = distributionListId, RuleName = ruleName });

        public DistributionListEmailAddressModel ListExchangeDynamicDistributionListEmailAddresses(int distributionListId)
        {
            var addresses = GetDynamicDistributionListEmailAddresses(distributionListId);
            // A null address list becomes an empty one, and IsEnabled is always true here.
            return new DistributionListEmailAddressModel { DistributionListId = distributionListId, PrimarySmtpAddress = addresses.PrimaryEmailAddress, EmailAddressList = addresses.EmailAddresses ?? new List<string>(), IsEnabled = true };
        }

        /// <summary>The address calls answer the API's refusal, or null when it is done.</summary>
        public string AddDynamicDistributionListEmailAddresses(int distributionListId, string emailAddress, string organizationMSOLId) =>
            Refusal(AddDynamicDistributionListEmailAddresses(new ExchangeDistributionListEmailAddressModel { RecipientId = distributionListId, email = emailAddress }));

        /// <summary>
        /// Like the add call, this returns the refusal text, or null when the change went through.
        /// </summary>
        public string DeleteDynamicDistributionListEmailAddresses(int distributionListId, string emailAddress, string organizationMSOLId) =>
            Refusal(DeleteDynamicDistributionListEmailAddresses(new ExchangeDistributionListEmailAddressModel { RecipientId = distributionListId, email = emailAddress }));

        public string SetPrimaryDynamicDistributionListEmailAddresses(int distributionListId, string emailAddress, string organizationMSOLId) =>
            Refusal(SetDynamicDistributionListPrimaryEmailAddresses(new ExchangeDistributionListEmailAddressModel { RecipientId = distributionListId, email = emailAddress }));

        /// <summary>
        /// The recipients reach the form as one ';'-joined string; two recipients a@x and b@x give
        /// "a@x;b@x".
        /// </summary>
        public ExchangeDistributionListSendOnBehalfModel DynamicDistributionListSendOnBehalfList(int distributionListId) =>
            new ExchangeDistributionListSendOnBehalfModel { DistributionListId = distributionListId, SendOnBehalfRecipients = Text(GetDynamicDistributionListSendOnBehalfUser(distributionListId)) };

        /// <summary>
        /// Replace is handed a fresh read of the current recipients, so the difference is taken
        /// against the API's state at save time rather than the copy the form was filled from.
        /// </summary>
        public StatusModel SaveDynamicDistributionListSendOnBehalf(ExchangeDistributionListSendOnBehalfModel model) =>
            Replace(GetDynamicDistributionListSendOnBehalfUser(model.DistributionListId), model.DistributionListId, model.SendOnBehalfRecipients, "send-on-behalf", "send-on-behalf");

        public ExchangeDistributionListAcceptedSenderModel DynamicDistributionListAcceptedSender(int distributionListId) =>
            new ExchangeDistributionListAcceptedSenderModel { DistributionListId = distributionListId, AcceptedSenders = Text(GetDynamicDistributionListAcceptedSenders(distributionListId)) };

        public StatusModel SaveDynamicDistributionListAcceptedSender(ExchangeDistributionListAcceptedSenderModel model) =>
            Replace(GetDynamicDistributionListAcceptedSenders(model.DistributionListId), model.DistributionListId, model.AcceptedSenders, "accepted-senders", "accepted-senders");

        public ExchangeDistributionListRejectedSenderModel DynamicDistributionListRejectedSender(int distributionListId) =>
            new ExchangeDistributionListRejectedSenderModel { DistributionListId = distributionListId, RejectedSenders = Text(GetDynamicDistributionListRejectedSenders(distributionListId)) };

        public StatusModel SaveDynamicDistributionListRejectedSender(ExchangeDistributionListRejectedSenderModel model) =>
            Replace(GetDynamicDistributionListRejectedSenders(model.DistributionListId), model.DistributionListId, model.RejectedSenders, "rejected-senders", "rejected-senders");

        public ExchangeDistributionListSendOnBehalfModel DynamicDistributionListSendAsPermission(int distributionListId) =>
            new ExchangeDistributionListSendOnBehalfModel { DistributionListId = distributionListId, SendOnBehalfRecipients = Text(GetDynamicDistributionListSendAsPermission(distributionListId)) };

        /// <summary>
        /// Unlike the other savers, send-as removals go to their own route,
        /// send-as-permissions/delete.
        /// </summary>
        public StatusModel SaveDynamicDistributionListChangeSendAsMembers(ExchangeDistributionListSendOnBehalfModel model) =>
            Replace(GetDynamicDistributionListSendAsPermission(model.DistributionListId), model.DistributionListId, model.SendOnBehalfRecipients, "send-as-permissions", "send-as-permissions/delete");

        /// <summary>
        /// The API's list as it takes it: the organization's id as a number, rules and settings always
        /// sent, and the organization's Exchange server role where the form names none.
        /// </summary>
        private object ToInput(ExchangeDynamicListModel model)
        {
            // An empty or non-numeric OrganizationId becomes 0.
            var organizationId = int.TryParse(model.OrganizationId, out var id) ? id : 0;
            // The organization is fetched only when the form names no role and an organization is
            // known, and a missing ServerRoleId in its answer gives 0. For example, ServerRoleId 0
            // with OrganizationId "12" calls GET organizations/12.
            var serverRoleId = model.ServerRoleId != 0 || organizationId == 0 ? model.ServerRoleId : (int?)CallApi<JObject>("GET organizations/{0}", organizationId)["ServerRoleId"] ?? 0;
            return new
            {
                model.DisplayName, model.EmailAddress, model.RecipientName, model.MailDomainName, OrganizationId = organizationId, ServerRoleId = serverRoleId,
                Rules = model.Rules ?? new ExchangeDynamicListRulesModel(),
                AdvProp = model.AdvProp ?? new ExchangeDynamicListAdvPropModel()
            };
        }

        /// <summary>Sends the recipients as the JSON body (the API's DELETE routes read it there too).</summary>
        private StatusModel Recipients(string verb, string path, ExchangeRecipientsModel recipients)
        {
            // RecipientId 7 with path "accepted-senders" gives
            // exchange/dynamic-distribution-list/7/accepted-senders.
            var request = new HttpRequestMessage(new HttpMethod(verb), "exchange/dynamic-distribution-list/" + recipients.RecipientId + "/" + path)
            {
                Content = new StringContent(JsonConvert.SerializeObject(recipients), Encoding.UTF8, "application/json")
            };
            // This blocks on the send; on a failure the message is the HTTP reason phrase, not
            // anything in the response body.
            using (var response = HttpRequest.SendAsync(request).Result)
                return new StatusModel { Code = (int)response.StatusCode, IsSuccessful = response.IsSuccessStatusCode, Message = response.IsSuccessStatusCode ? null : response.ReasonPhrase };
        }

        /// <summary>Makes the list's recipients the ones the form holds (separated by ';' or ','): adds the new ones, removes the others.</summary>
        private StatusModel Replace(ExchangeRecipientsModel current, int distributionListId, string wanted, string addPath, string removePath)
        {
            // Both sides go through Addresses, so the comparison is between single trimmed
            // addresses.
            var now = Addresses(Text(current));
            var then = Addresses(wanted);
            var status = new StatusModel { Code = 200, IsSuccessful = true };
            // Case is ignored, so "A@x" and "a@x" count as one address. With now {a, b} and wanted
            // "b;c", added is [c] and removed is [a].
            var added = then.Except(now, System.StringComparer.OrdinalIgnoreCase).ToList();
            var removed = now.Except(then, System.StringComparer.OrdinalIgnoreCase).ToList();
            // The status starts as a 200 success, so a form with no changes returns success
            // without calling the API.
            if (added.Count > 0) status = Recipients("PUT", addPath, ToRecipients(distributionListId, string.Join(";", added)));
            // Removal runs only if the additions succeeded; if the PUT fails, the DELETE is
            // skipped and the PUT's status is returned.
            if (status.IsSuccessful && removed.Count > 0) status = Recipients("DELETE", removePath, ToRecipients(distributionListId, string.Join(";", removed)));
            return status;
        }

        /// <summary>
        /// "a@x, ;b@x|c@x" gives [a@x, b@x, c@x], with blank and whitespace-only entries dropped.
        /// </summary>
        private static List<string> Addresses(string text) =>
            (text ?? "").Split(new[] { ';', ',', '|', '\n' }, System.StringSplitOptions.RemoveEmptyEntries).Select(x => x.Trim()).Where(x => x.Length > 0).ToList();

        /// <summary>
        /// Null recipients give an empty string, and entries with no EmailAddress leave empty
        /// segments that Addresses later drops.
        /// </summary>
        private static string Text(ExchangeRecipientsModel recipients) =>
            string.Join(";", (recipients?.ExchangeRecipients ?? new List<ExchangeRecipientsModel>()).Select(x => x.EmailAddress));

        /// <summary>
        /// The joined text is split again, so each address becomes its own recipient entry.
        /// </summary>
        private static ExchangeRecipientsModel ToRecipients(int distributionListId, string addresses) => new ExchangeRecipientsModel
        {
            RecipientId = distributionListId,
            ExchangeRecipients = Addresses(addresses).Select(x => new ExchangeRecipientsModel { EmailAddress = x }).ToList()
        };

        /// <summary>
        /// A failed status with no message and code 409 gives "The change was refused (409)".
        /// </summary>
        private static string Refusal(StatusModel status) => status.IsSuccessful ? null : status.Message ?? "The change was refused (" + status.Code + ")";
    }
}
