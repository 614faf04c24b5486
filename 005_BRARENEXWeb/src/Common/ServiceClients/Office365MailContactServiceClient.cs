/*
 * Wraps the back end's mail-contact routes in blocking calls. The constructor builds every route
 * once from a provider prefix. Some routes are fixed paths; others are templates with {0} for the
 * contact id (and {1} for an address), which each call fills with string.Format. Every method
 * starts one of the inherited Execute…TaskAsync helpers and waits on .Result, so a failed request
 * surfaces as an AggregateException from that wait. Calls share only these readonly routes, so
 * they need no order.
 */
using System.Net.Http;
using BRARENEX.Web.Models.Exchange;
using BRARENEX.Web.Models.Office365;
using BRARENEX.Web.Models.Organizations;
using BRARENEX.Web.Models.Shared;

namespace BRARENEX.Web.Common.ServiceClients
{
    /// <summary>
    /// The routes are fixed when the instance is built, so one instance always talks to a single
    /// provider prefix.
    /// </summary>
    public class Office365MailContactServiceClient : ServiceClientBase
    {
        /// <summary>
        /// Base resource route: POST adds a contact, and "/{id}" is appended for GET detail and
        /// DELETE.
        /// </summary>
        private readonly string _mailContactUrl;
        /// <summary>
        /// The bulk and enable/disable routes sit under an "office365mailcontact" segment rather
        /// than under the resource path, and carry no id.
        /// </summary>
        private readonly string _addBulkMailContactUrl;
        private readonly string _checkBulkMailboxFeasibilityUrl;
        private readonly string _enableDisableMailContactUrl;
        /// <summary>
        /// Holds the same value as _mailContactUrl; only GetAllMailContacts reads it, adding its
        /// own query string.
        /// </summary>
        private readonly string _getAllMailContactUrl;
        /// <summary>
        /// The fields from here to the end hold string.Format templates; {0} receives a contact id.
        /// </summary>
        private readonly string _mailContactGeneralPropertiesUrl;
        private readonly string _mailContactAdvancedPropertiesUrl;
        private readonly string _mailContactRejectedSendersUrl;
        private readonly string _mailContactAcceptedSendersUrl;
        private readonly string _mailContactEmailAddressesUrl;
        private readonly string _deleteMailContactEmailAddressesUrl;
        private readonly string _setMailContactPrimaryEmailAddressesUrl;
        private readonly string _setAsExternalMailContactEmailAddressesUrl;

        /// <summary>
        /// With the default prefix the routes start "office365/"; passing "hosted" gives
        /// "hosted/mail-contacts". The doubled braces in these interpolated strings leave a literal
        /// "{0}", so _mailContactGeneralPropertiesUrl becomes
        /// "office365/mail-contacts/{0}/general-properties", and string.Format with 42 later gives
        /// "office365/mail-contacts/42/general-properties".
        /// </summary>
        public Office365MailContactServiceClient(string provider = "office365")
        {
            _mailContactUrl = $"{provider}/mail-contacts";
            _addBulkMailContactUrl = $"{provider}/office365mailcontact/add-bulk-mailcontact";
            _checkBulkMailboxFeasibilityUrl = $"{provider}/office365mailcontact/check-bulk-mailcontact-feasibility";
            _enableDisableMailContactUrl = $"{provider}/office365mailcontact/enable-disable-mailcontact";
            _getAllMailContactUrl = $"{provider}/mail-contacts";
            _mailContactGeneralPropertiesUrl = $"{provider}/mail-contacts/{{0}}/general-properties";
            _mailContactAdvancedPropertiesUrl = $"{provider}/mail-contacts/{{0}}/advanced-properties";
            _mailContactRejectedSendersUrl = $"{provider}/mail-contacts/{{0}}/rejected-senders";
            _mailContactAcceptedSendersUrl = $"{provider}/mail-contacts/{{0}}/accepted-senders";
            _mailContactEmailAddressesUrl = $"{provider}/mail-contacts/{{0}}/email-addresses";
            // The only two-slot template: {0} is the contact id and {1} the address, which goes in
            // the query string rather than the path.
            _deleteMailContactEmailAddressesUrl = $"{provider}/mail-contacts/{{0}}/email-addresses?email={{1}}";
            _setMailContactPrimaryEmailAddressesUrl = $"{provider}/mail-contacts/{{0}}/email-addresses/primary";
            _setAsExternalMailContactEmailAddressesUrl = $"{provider}/mail-contacts/{{0}}/email-addresses/external";
        }

        /// <summary>
        /// Add mail contact
        /// </summary>
        public Office365MailContactModel AddMailContact(Office365MailContactModel exchangeMailContactDetail)
        {
            // Returns the model the API sends back for the new contact, not the object passed in.
            var task = ExecutePostTaskAsync<Office365MailContactModel, Office365MailContactModel>(_mailContactUrl, exchangeMailContactDetail);
            return task.Result;
        }

        /// <summary>
        /// Add bulk mail contacts
        /// </summary>
        public Office365BulkMailContactModel AddBulkMailContact(Office365BulkMailContactListModel bulkMailContactModel)
        {
            // Sends a list model and reads back a different bulk model type.
            var task = ExecutePostTaskAsync<Office365BulkMailContactListModel, Office365BulkMailContactModel>(_addBulkMailContactUrl, bulkMailContactModel);
            return task.Result;
        }

        /// <summary>
        /// Check bulk mail contact feasibility
        /// </summary>
        public Office365BulkMailContactListModel CheckBulkMailboxFeasibility(Office365BulkMailContactListModel model)
        {
            // Posts the same list type it receives back, so the API's verdict comes as a filled-in
            // copy of the list.
            var task = ExecutePostTaskAsync<Office365BulkMailContactListModel, Office365BulkMailContactListModel>(_checkBulkMailboxFeasibilityUrl, model);
            return task.Result;
        }

        /// <summary>
        /// Enable disable mail contact
        /// </summary>
        public StatusModel EnableDisableMailContact(Office365MailContactModel exchangeMailContactDetail)
        {
            // The route has no id slot, so the API must find the contact from the body alone.
            var task = ExecutePutTaskAsync<Office365MailContactModel, StatusModel>(_enableDisableMailContactUrl, exchangeMailContactDetail);
            return task.Result;
        }

        /// <summary>
        /// Get all mail contacts
        /// </summary>
        /// <param name="searchDetail">The search detail</param>
        public Office365MailContactsModel GetAllMailContacts(Office365MailContactSearchModel searchDetail)
        {
            // The query is built by hand. SearchTerm is escaped, so "a&b" travels as "a%26b" and
            // cannot start a new parameter; a null term becomes "" because EscapeDataString throws
            // on null. A null searchDetail throws here before any request is sent.
            var task = ExecuteGetTaskAsync<Office365MailContactsModel>($"{_getAllMailContactUrl}?OrganizationId={searchDetail.OrganizationId}&SearchTerm={System.Uri.EscapeDataString(searchDetail.SearchTerm ?? "")}");
            return task.Result;
        }

        /// <summary>
        /// Get mail contact detail
        /// </summary>
        public Office365MailContactModel GetMailContactDetail(int mailContactId)
        {
            var task = ExecuteGetTaskAsync<Office365MailContactModel>($"{_mailContactUrl}/{mailContactId}");
            return task.Result;
        }

        /// <summary>
        /// Get mail contact general properties detail
        /// </summary>
        public Office365MailContactModel GetMailContactGeneralProperties(int mailContactId)
        {
            // GET on the general-properties template; the update below PUTs to the same route.
            var task = ExecuteGetTaskAsync<Office365MailContactModel>(string.Format(_mailContactGeneralPropertiesUrl, mailContactId));
            return task.Result;
        }

        /// <summary>
        /// Update mail contact general properties detail
        /// </summary>
        public StatusModel UpdateMailContactGeneralProperties(Office365EditMailContactGeneralPropertiesModel exchangeMailContactDetail)
        {
            // The id comes from the model's MailContactId, so that field must be set or the wrong
            // contact's route is built.
            var task = ExecutePutTaskAsync<Office365EditMailContactGeneralPropertiesModel, StatusModel>(string.Format(_mailContactGeneralPropertiesUrl, exchangeMailContactDetail.MailContactId), exchangeMailContactDetail);
            return task.Result;
        }

        /// <summary>
        /// Get mail contact advanced properties detail
        /// </summary>
        public Office365MailContactModel GetMailContactAdvancedProperties(int mailContactId)
        {
            var task = ExecuteGetTaskAsync<Office365MailContactModel>(string.Format(_mailContactAdvancedPropertiesUrl, mailContactId));
            return task.Result;
        }

        /// <summary>
        /// Update mail contact advanced properties detail
        /// </summary>
        public StatusModel UpdateMailContactAdvancedProperties(Office365EditMailContactAdvancedPropertiesModel exchangeMailContactDetail)
        {
            var task = ExecutePutTaskAsync<Office365EditMailContactAdvancedPropertiesModel, StatusModel>(string.Format(_mailContactAdvancedPropertiesUrl, exchangeMailContactDetail.MailContactId), exchangeMailContactDetail);
            return task.Result;
        }

        /// <summary>
        /// Delete mail contact detail
        /// </summary>
        public StatusModel DeleteMailContact(int mailContactId)
        {
            // Uses the body-less delete helper, unlike the sender deletes below, which send a
            // model.
            var task = ExecuteDeleteTaskAsync($"{_mailContactUrl}/{mailContactId}");
            return task.Result;
        }

        /// <summary>
        /// Delete mail contact rejected senders
        /// </summary>
        public StatusModel DeleteMailContactRejectedSenders(ExchangeRecipientsModel mailContactModel)
        {
            // Rejected senders share one route for GET, POST and DELETE; the verb picks the
            // action. The id is read from RecipientId.
            var task = ExecuteDeleteTaskAsync<ExchangeRecipientsModel, StatusModel>(string.Format(_mailContactRejectedSendersUrl, mailContactModel.RecipientId), mailContactModel);
            return task.Result;
        }

        /// <summary>
        /// Add mail contact rejected senders
        /// </summary>
        public StatusModel AddMailContactRejectedSenders(ExchangeRecipientsModel mailContactModel)
        {
            // Adds senders with POST, unlike the public-folder client, which uses PUT for its
            // sender additions.
            var task = ExecutePostTaskAsync<ExchangeRecipientsModel, StatusModel>(string.Format(_mailContactRejectedSendersUrl, mailContactModel.RecipientId), mailContactModel);
            return task.Result;
        }

        /// <summary>
        /// Get mail contact rejected senders detail
        /// </summary>
        public ExchangeRecipientsModel GetMailContactRejectedSenders(int mailContactId)
        {
            var task = ExecuteGetTaskAsync<ExchangeRecipientsModel>(string.Format(_mailContactRejectedSendersUrl, mailContactId));
            return task.Result;
        }

        /// <summary>
        /// Get mail contact accepted senders detail
        /// </summary>
        public ExchangeRecipientsModel GetMailContactAcceptedSenders(int mailContactId)
        {
            // The accepted-sender calls mirror the rejected-sender ones on their own route.
            var task = ExecuteGetTaskAsync<ExchangeRecipientsModel>(string.Format(_mailContactAcceptedSendersUrl, mailContactId));
            return task.Result;
        }

        /// <summary>
        /// Delete mail contact accepted senders detail
        /// </summary>
        public StatusModel DeleteMailContactAcceptedSenders(ExchangeRecipientsModel mailContactModel)
        {
            var task = ExecuteDeleteTaskAsync<ExchangeRecipientsModel, StatusModel>(string.Format(_mailContactAcceptedSendersUrl, mailContactModel.RecipientId), mailContactModel);
            return task.Result;
        }

        /// <summary>
        /// Add mail contact accepted senders detail
        /// </summary>
        public StatusModel AddMailContactAcceptedSenders(ExchangeRecipientsModel mailContactModel)
        {
            var task = ExecutePostTaskAsync<ExchangeRecipientsModel, StatusModel>(string.Format(_mailContactAcceptedSendersUrl, mailContactModel.RecipientId), mailContactModel);
            return task.Result;
        }

        /// <summary>
        /// Get mail contact email Addresses
        /// </summary>
        public Office365MailContactEmailAddressesModel GetMailContactEmailAddresses(int distributionListId)
        {
            // The argument fills the contact-id slot of the mail-contact address template,
            // whatever its name.
            var task = ExecuteGetTaskAsync<Office365MailContactEmailAddressesModel>(string.Format(_mailContactEmailAddressesUrl, distributionListId));
            return task.Result;
        }

        /// <summary>
        /// Add mail contact email Addresses
        /// </summary>
        public StatusModel AddMailContactEmailAddresses(Office365MailContactEmailAddressModel distributionListEmailAddressModel)
        {
            // The contact id is read from RecipientId of the address model, as in the other
            // address calls.
            var task = ExecutePostTaskAsync<Office365MailContactEmailAddressModel, StatusModel>(string.Format(_mailContactEmailAddressesUrl, distributionListEmailAddressModel.RecipientId), distributionListEmailAddressModel);
            return task.Result;
        }

        /// <summary>
        /// Delete mail contact email Addresses
        /// </summary>
        public StatusModel DeleteMailContactEmailAddresses(Office365MailContactEmailAddressModel distributionListEmailAddressModel)
        {
            // Removing an address is a DELETE naming the address in the query.
            var task = ExecuteDeleteTaskAsync(string.Format(_deleteMailContactEmailAddressesUrl, distributionListEmailAddressModel.RecipientId, System.Uri.EscapeDataString(distributionListEmailAddressModel.email)));
            return task.Result;
        }

        /// <summary>
        /// Set mail contact primary email Addresses
        /// </summary>
        public StatusModel SetMailContactPrimaryEmailAddresses(Office365MailContactEmailAddressModel distributionListEmailAddressModel)
        {
            // PUT to the "/primary" sub-route, with the address to promote carried in the body.
            var task = ExecutePutTaskAsync<Office365MailContactEmailAddressModel, StatusModel>(string.Format(_setMailContactPrimaryEmailAddressesUrl, distributionListEmailAddressModel.RecipientId), distributionListEmailAddressModel);
            return task.Result;
        }

        /// <summary>
        /// Set mail contact email address as external
        /// </summary>
        public StatusModel SetAsExternalMailContactEmailAddresses(Office365MailContactEmailAddressModel distributionListEmailAddressModel)
        {
            // Same shape as the primary call but on the "/external" sub-route.
            var task = ExecutePutTaskAsync<Office365MailContactEmailAddressModel, StatusModel>(string.Format(_setAsExternalMailContactEmailAddressesUrl, distributionListEmailAddressModel.RecipientId), distributionListEmailAddressModel);
            return task.Result;
        }
    }
}
