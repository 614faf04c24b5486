/*
 * Maps dynamic distribution list operations onto HTTP-style calls: creating and deleting a list,
 * reading and updating its rules and advanced properties, and managing its accepted and rejected
 * senders, administrators, send-on-behalf users, send-as permissions and e-mail addresses. Almost
 * every public method is a single call through CallApi, CallStatus or Recipients. Reads return a
 * model and writes return a StatusModel. The constructor fills a set of readonly route strings
 * from a prefix. No public method stores anything between calls.
 */
using System.Collections.Generic;
using System.Web;
using BRARENEX.Common.Constants;
using BRARENEX.Common.Helpers;
using BRARENEX.Web.Models.Exchange;
using BRARENEX.Web.Models.Organizations;
using BRARENEX.Web.Models.Shared;

namespace BRARENEX.Web.Common.ServiceClients
{
    public partial class ExchangeDynamicDistributionListServiceClient : ServiceClientBase
    {
        #region Private Members

        /// <summary>
        /// Each route field is readonly and is assigned exactly once in the constructor. Each one
        /// is the prefix followed by "/distributionlist/", an area, and for most add and delete
        /// routes a trailing "/add" or "/delete".
        /// </summary>
        private readonly string _getDistributionListDetail;
        private readonly string _addDistributionList;
        private readonly string _deleteDistribtuionList;
        private readonly string _updateDynamicListRules;
        private readonly string _updateDynamicListAdvProp;
        private readonly string _getDynamicListRules;
        private readonly string _getDynamicListAdvProp;
        private readonly string _getDistributionListAcceptedSendersUrl;
        private readonly string _addDistributionListAcceptedSendersUrl;
        private readonly string _deleteDistributionListAcceptedSendersUrl;

        private readonly string _editDistributionListAdministratorsUrl;
        private readonly string _getDistributionListAdministratorsUrl;
        private readonly string _deleteDistributionListAdministratorsUrl;
        private readonly string _addDistributionListAdministratorsUrl;
        private readonly string _getDistributionListSendOnBehalfUserUrl;
        private readonly string _addDistributionListSendOnBehalfUseUrl;
        private readonly string _deleteDistributionListRejectedSendersUrl;
        private readonly string _addDistributionListRejectedSendersUrl;
        private readonly string _getDistributionListRejectedSendersUrl;

        private readonly string _getDistributionListEmailUrl;
        private readonly string _addDistributionListEmailUrl;
        private readonly string _deleteDistributionListEmailUrl;
        private readonly string _setDistributionListEmailPrimaryUrl;

        private readonly string _deleteDistributionListSendAsUrl;
        private readonly string _getDistributionListSendAsUrl;
        private readonly string _addDistributionListSendAsUrl;
        /// <summary>
        /// This field is declared among the send-as routes but is assigned last in the constructor,
        /// as an extension of the rules path.
        /// </summary>
        private readonly string _deleteDynamicListRules;
        private readonly string _deleteDistributionListSendOnBehalfUsersUrl;

        #endregion

        #region Constructor

        /// <summary>
        /// With the default prefix "exchange", _addDistributionList becomes
        /// "exchange/distributionlist/add". The prefix is joined as given, with no slash check, so
        /// a prefix ending in "/" produces a doubled slash.
        /// </summary>
        public ExchangeDynamicDistributionListServiceClient(string routePrefix = "exchange")
        {
            _getDistributionListDetail = routePrefix + "/distributionlist";
            _addDistributionList = routePrefix + "/distributionlist/add";
            _deleteDistribtuionList = routePrefix + "/distributionlist/delete";

            // The update and get rules fields hold identical strings, and so do the update and get
            // advanced-properties fields.
            _updateDynamicListRules = routePrefix + "/distributionlist/dynamic/rules";
            _updateDynamicListAdvProp = routePrefix + "/distributionlist/dynamic/advprop";
            _getDynamicListRules = routePrefix + "/distributionlist/dynamic/rules";
            _getDynamicListAdvProp = routePrefix + "/distributionlist/dynamic/advprop";

            // Get, add and delete for each recipient area share one stem. Only the add and delete
            // routes carry a suffix, so the get route is the bare stem.
            _getDistributionListAcceptedSendersUrl = routePrefix + "/distributionlist/acceptedsenders";
            _addDistributionListAcceptedSendersUrl = routePrefix + "/distributionlist/acceptedsenders/add";
            _deleteDistributionListAcceptedSendersUrl = routePrefix + "/distributionlist/acceptedsenders/delete";

            _editDistributionListAdministratorsUrl = routePrefix + "/distributionlist/administrators/edit";
            _getDistributionListAdministratorsUrl = routePrefix + "/distributionlist/administrators";
            _deleteDistributionListAdministratorsUrl = routePrefix + "/distributionlist/administrators/delete";
            _addDistributionListAdministratorsUrl = routePrefix + "/distributionlist/administrators/add";

            _getDistributionListSendOnBehalfUserUrl = routePrefix + "/distributionlist/sendonbehalfusers";
            _addDistributionListSendOnBehalfUseUrl = routePrefix + "/distributionlist/sendonbehalfusers/add";
            _deleteDistributionListSendOnBehalfUsersUrl = routePrefix + "/distributionlist/sendonbehalfusers/delete";

            _getDistributionListRejectedSendersUrl = routePrefix + "/distributionlist/rejectedsenders";
            _deleteDistributionListRejectedSendersUrl = routePrefix + "/distributionlist/rejectedsenders/delete";
            _addDistributionListRejectedSendersUrl = routePrefix + "/distributionlist/rejectedsenders/add";

            _deleteDistributionListSendAsUrl = routePrefix + "/distributionlist/sendaspermission/delete";
            _getDistributionListSendAsUrl = routePrefix + "/distributionlist/sendaspermission";
            _addDistributionListSendAsUrl = routePrefix + "/distributionlist/sendaspermission/add";

            _getDistributionListEmailUrl = routePrefix + "/distributionlist/email";
            _addDistributionListEmailUrl = routePrefix + "/distributionlist/email/add";
            _deleteDistributionListEmailUrl = routePrefix + "/distributionlist/email/delete";
            _setDistributionListEmailPrimaryUrl = routePrefix + "/distributionlist/email/setprimary";

            // The rule-removal path is the rules path plus "/remove", for example
            // "exchange/distributionlist/dynamic/rules/remove".
            _deleteDynamicListRules = routePrefix + "/distributionlist/dynamic/rules/remove";
        }

        #endregion

        #region Dynamic Distribution List

        /// <summary>
        /// Get Distribution List Details
        /// </summary>
        /// <param name="distributionListId"></param>
        /// <returns></returns>
        public ExchangeDistributionListModel GetDistributionListDetail(int distributionListId)
        {
            // The detail is read as an untyped JObject from the "distribution-lists" route, not
            // the "dynamic-distribution-list" one. Only its "Email" property is used.
            var list = CallApi<Newtonsoft.Json.Linq.JObject>("GET exchange/distribution-lists/{0}", distributionListId);
            // The same "Email" value fills both PrimarySmtpAddress and PrimaryAddress. IsEnabled
            // is set to true whatever the response holds. If "Email" is absent, the explicit
            // JToken-to-string cast yields null for both addresses.
            return new ExchangeDistributionListModel { DistributionListId = distributionListId, PrimarySmtpAddress = (string)list["Email"], PrimaryAddress = (string)list["Email"], IsEnabled = true };
        }

        public ExchangeDynamicListModel AddDynamicDistributionList(ExchangeDynamicListModel model)
        {
            // The body sent is ToInput(model), not the model itself. The response is read back as
            // a new ExchangeDynamicListModel.
            return CallApi<ExchangeDynamicListModel>("POST exchange/dynamic-distribution-list", ToInput(model));
        }

        public StatusModel DeleteDynamicDistributionList(int distributionListId)
        {
            // No body is sent. The list id supplies the {0} slot of the route.
            return CallStatus("DELETE exchange/dynamic-distribution-list/{0}", null, distributionListId);
        }

        public StatusModel UpdateDynamicListRules(ExchangeDynamicListRulesModel rulesModel)
        {
            // The id in the path comes from rulesModel.Id, and the whole model is also passed as
            // the body. A null rulesModel throws a NullReferenceException when Id is read, before
            // any call is made.
            return CallStatus("PUT exchange/dynamic-distribution-list/{0}/rules", rulesModel, rulesModel.Id);
        }

        public StatusModel UpdateDynamicListAdvProp(ExchangeDynamicListAdvPropModel rulesModel)
        {
            // Same shape as the rules update, aimed at the "advprop" route. The id again comes
            // from the model's Id.
            return CallStatus("PUT exchange/dynamic-distribution-list/{0}/advprop", rulesModel, rulesModel.Id);
        }

        public ExchangeDynamicListRulesModel GetDynamicListRules(int id)
        {
            return CallApi<ExchangeDynamicListRulesModel>("GET exchange/dynamic-distribution-list/{0}/rules", id);
        }

        public ExchangeDynamicListAdvPropModel GetDynamicListAdvProp(int id)
        {
            return CallApi<ExchangeDynamicListAdvPropModel>("GET exchange/dynamic-distribution-list/{0}/advprop", id);
        }

        /// <summary>
        /// Delete DynamicDistributionList Accepted Senders
        /// </summary>
        /// <param name="listDetail"></param>
        /// <returns></returns>
        public StatusModel DeleteDynamicDistributionListAcceptedSenders(ExchangeRecipientsModel listDetail)
        {
            // Recipients takes a verb, a route segment and the recipients model. Delete and add
            // for accepted senders use the same "accepted-senders" segment and differ only in the
            // verb (DELETE versus PUT).
            return Recipients("DELETE", "accepted-senders", listDetail);
        }

        /// <summary>
        /// AddDynamicDistributionList Accepted Senders
        /// </summary>
        /// <param name="distributionListModel"></param>
        /// <returns></returns>
        public StatusModel AddDynamicDistributionListAcceptedSenders(ExchangeRecipientsModel distributionListModel)
        {
            return Recipients("PUT", "accepted-senders", distributionListModel);
        }

        public StatusModel EditDynamicDistributionListAdministrator(ExchangeDistributionListAdminModel distributionListModel)
        {
            // Administrators are sent as one string: each recipient's EmailAddress joined with
            // ";". For example, recipients "a@x" and "b@x" give "a@x;b@x". A null Administrators
            // or ExchangeRecipients is treated as an empty list, and a null Administrators also
            // makes the path id 0. The route is under "distribution-lists", shared with
            // GetDistributionListDetail.
            return CallStatus("PUT exchange/distribution-lists/{0}/administrator", new { DistributionListAdmin = string.Join(";", (distributionListModel.Administrators?.ExchangeRecipients ?? new List<ExchangeRecipientsModel>()).ConvertAll(x => x.EmailAddress)) }, distributionListModel.Administrators?.RecipientId ?? 0);
        }

        /// <summary>
        /// Get list of DynamicDistributionList managers
        /// </summary>
        /// <param name="distributionListId"></param>
        /// <returns></returns>
        public ExchangeRecipientsModel GetDynamicDistributionListAdministrator(int distributionListId)
        {
            var admins = CallApi<Newtonsoft.Json.Linq.JObject>("GET exchange/distribution-lists/{0}/administrator", distributionListId);
            // Reads the same DistributionListAdmin field that
            // EditDynamicDistributionListAdministrator writes, as a single string. It passes that
            // string with the list id to ToRecipients to build the recipients model.
            return ToRecipients(distributionListId, (string)admins["DistributionListAdmin"]);
        }


        /// <summary>
        /// Get list of send on behalf users
        /// </summary>
        /// <param name="distributionListId"></param>
        /// <returns></returns>
        public ExchangeRecipientsModel GetDynamicDistributionListSendOnBehalfUser(int distributionListId)
        {
            // Unlike the administrator read, this result is deserialized straight into
            // ExchangeRecipientsModel.
            return CallApi<ExchangeRecipientsModel>("GET exchange/dynamic-distribution-list/{0}/send-on-behalf", distributionListId);
        }

        public StatusModel DeleteDynamicDistributionListSendOnBehalfUsers(ExchangeRecipientsModel distributionListModel)
        {
            // Pairs with the add below: same "send-on-behalf" segment, DELETE instead of PUT.
            return Recipients("DELETE", "send-on-behalf", distributionListModel);
        }

        public StatusModel AddDynamicDistributionListSendOnBehalfUsers(ExchangeRecipientsModel distributionListModel)
        {
            return Recipients("PUT", "send-on-behalf", distributionListModel);
        }

        /// <summary>
        /// Get list of accepted senders
        /// </summary>
        /// <param name="distributionListId"></param>
        /// <returns></returns>
        public ExchangeRecipientsModel GetDynamicDistributionListAcceptedSenders(int distributionListId)
        {
            // Reads the list that the accepted-senders add and delete above change, typed directly
            // as ExchangeRecipientsModel.
            return CallApi<ExchangeRecipientsModel>("GET exchange/dynamic-distribution-list/{0}/accepted-senders", distributionListId);
        }

        /// <summary>
        /// Delete DynamicDistributionList Rejected Senders
        /// </summary>
        /// <param name="distributionListModel"></param>
        /// <returns></returns>
        public StatusModel DeleteDynamicDistributionListRejectedSenders(ExchangeRecipientsModel distributionListModel)
        {
            // Rejected senders follow the accepted-senders pattern: DELETE here, PUT for add, GET
            // for the list, all on "rejected-senders".
            return Recipients("DELETE", "rejected-senders", distributionListModel);
        }

        /// <summary>
        /// AddDynamicDistributionList Rejected Senders
        /// </summary>
        /// <param name="distributionListModel"></param>
        /// <returns></returns>
        public StatusModel AddDynamicDistributionListRejectedSenders(ExchangeRecipientsModel distributionListModel)
        {
            return Recipients("PUT", "rejected-senders", distributionListModel);
        }

        /// <summary>
        /// Get list of DynamicDistributionList rejected senders
        /// </summary>
        /// <param name="distributionListId"></param>
        /// <returns></returns>
        public ExchangeRecipientsModel GetDynamicDistributionListRejectedSenders(int distributionListId)
        {
            return CallApi<ExchangeRecipientsModel>("GET exchange/dynamic-distribution-list/{0}/rejected-senders", distributionListId);
        }

        /// <summary>
        /// Get DynamicDistributionList Email Addresses
        /// </summary>
        /// <param name="distributionListId"></param>
        /// <returns></returns>
        public ExchangeDistributionListEmailAddressesModel GetDynamicDistributionListEmailAddresses(int distributionListId)
        {
            // The returned model holds the list's addresses, which the three methods below add to,
            // remove from or mark as primary.
            return CallApi<ExchangeDistributionListEmailAddressesModel>("GET exchange/dynamic-distribution-list/{0}/email-addresses", distributionListId);
        }

        /// <summary>
        /// Add DynamicDistributionList Email Addresses
        /// </summary>
        /// <param name="distributionListEmailAddressModel"></param>
        /// <returns></returns>
        public StatusModel AddDynamicDistributionListEmailAddresses(ExchangeDistributionListEmailAddressModel distributionListEmailAddressModel)
        {
            // Add, delete and set-primary all target the same "email-addresses" path and send the
            // whole address model as the body. They differ only in the verb: POST, DELETE and PUT.
            // The path id comes from RecipientId.
            return CallStatus("POST exchange/dynamic-distribution-list/{0}/email-addresses", distributionListEmailAddressModel, distributionListEmailAddressModel.RecipientId);
        }

        /// <summary>
        /// Delete DynamicDistributionList Email Addresses
        /// </summary>
        /// <param name="distributionListEmailAddressModel"></param>
        /// <returns></returns>
        public StatusModel DeleteDynamicDistributionListEmailAddresses(ExchangeDistributionListEmailAddressModel distributionListEmailAddressModel)
        {
            // Same path and body as the add. The DELETE verb is what selects removal.
            return CallStatus("DELETE exchange/dynamic-distribution-list/{0}/email-addresses", distributionListEmailAddressModel, distributionListEmailAddressModel.RecipientId);
        }

        /// <summary>
        /// Set DynamicDistributionList Email Address as Primary
        /// </summary>
        /// <param name="distributionListEmailAddressModel"></param>
        /// <returns></returns>
        public StatusModel SetDynamicDistributionListPrimaryEmailAddresses(ExchangeDistributionListEmailAddressModel distributionListEmailAddressModel)
        {
            // Setting the primary uses PUT on the shared "email-addresses" path, so the verb alone
            // tells it apart from add and delete.
            return CallStatus("PUT exchange/dynamic-distribution-list/{0}/email-addresses", distributionListEmailAddressModel, distributionListEmailAddressModel.RecipientId);
        }

        /// <summary>
        /// Get accepted list of send as user
        /// </summary>
        /// <param name="distributionListId"></param>
        /// <returns></returns>
        public ExchangeRecipientsModel GetDynamicDistributionListSendAsPermission(int distributionListId)
        {
            // Returns the send-as holders for the list, typed directly as ExchangeRecipientsModel.
            return CallApi<ExchangeRecipientsModel>("GET exchange/dynamic-distribution-list/{0}/send-as-permissions", distributionListId);
        }

        /// <summary>
        /// Remove accepted user send as permission
        /// </summary>
        /// <param name="distributionListModel"></param>
        /// <returns></returns>
        public StatusModel DeleteDynamicDistributionListSendAsPermission(ExchangeRecipientsModel distributionListModel)
        {          
            // The delete passes the segment "send-as-permissions/delete", while the get and add
            // use "send-as-permissions".
            return Recipients("DELETE", "send-as-permissions/delete", distributionListModel);
        }

        /// <summary>
        /// Add accepted user send as permission
        /// </summary>
        /// <param name="distributionListModel"></param>
        /// <returns></returns>
        public StatusModel AddDynamicDistributionListSendAsPermission(ExchangeRecipientsModel distributionListModel)
        {
            // Add grants send-as through a PUT on the "send-as-permissions" segment, with the
            // model supplying the recipients.
            return Recipients("PUT", "send-as-permissions", distributionListModel);
        }
       
        public StatusModel DeleteDynamicDistributionListRule(ExchangeDynamicListRuleRemoveModel model)
        {
            // A single rule is removed through a PUT, not a DELETE, to the "rule-remove" route.
            // The path id comes from model.Id and the whole model is sent as the body.
            return CallStatus("PUT exchange/dynamic-distribution-list/{0}/rule-remove", model, model.Id);
        }
        #endregion
    }
}
