using System.Collections.Generic;
using BRARENEX.Web.Models.Exchange;
using BRARENEX.Web.Models.Office365;
using BRARENEX.Web.Models.Organizations;
using BRARENEX.Web.Models.Shared;

namespace BRARENEX.Web.Common.ServiceClients
{
    /// <summary>
    /// Client for the cloud-hosted distribution list routes. Each route is a relative path that
    /// starts with the prefix given to the constructor.
    /// </summary>
    public class Office365DistributionListServiceClient : ServiceClientBase
    {
        /// <summary>
        /// All route fields are set once in the constructor and are readonly. Changing the prefix
        /// therefore needs a new instance.
        /// </summary>
        private readonly string _addDistributionListUrl;
        private readonly string _getAllDistributionListsUrl;        
        private readonly string _getDistributionListDetailUrl;
        private readonly string _deleteDistributionListUrl;
        private readonly string _getDistributionListMemberUrl;
        private readonly string _deleteDistributionListMemberUrl;
        private readonly string _addDistributionListMemberUrl;
        private readonly string _getDistributionListDetailAdvancedPropertiesUrl;
        private readonly string _updateDistributionListAdvancedPropertiesUrl;
        private readonly string _getDistributionListEmailUrl;
        private readonly string _addDistributionListEmailUrl;
        private readonly string _deleteDistributionListEmailUrl;
        private readonly string _getDistributionListSendAsUrl;
        private readonly string _addDistributionListSendAsUrl;
        private readonly string _deleteDistributionListSendAsUrl;
        private readonly string _getDistributionListSendOnBehalfUserUrl;
        private readonly string _addDistributionListSendOnBehalfUsersUrl;
        private readonly string _deleteDistributionListSendOnBehalfUsersUrl;
        private readonly string _addDistributionListAcceptedSendersUrl;
        private readonly string _deleteDistributionListAcceptedSendersUrl;
        private readonly string _editDistributionListAdministratorsUrl;
        private readonly string _getDistributionListAdministratorsUrl;
        private readonly string _deleteDistributionListAdministratorsUrl;
        private readonly string _addDistributionListAdministratorsUrl;
        private readonly string _getDistributionListAcceptedSendersUrl;
        private readonly string _deleteDistributionListRejectedSendersUrl;
        private readonly string _addDistributionListRejectedSendersUrl;
        private readonly string _getDistributionListRejectedSendersUrl;
        private readonly string _setDistributionListEmailPrimaryUrl;
        
        /// <summary>
        /// The default prefix "office365" gives the API's paths such as "office365/distribution-lists".
        /// Another prefix, such as "tenant2", moves every route to "tenant2/distribution-lists/...".
        /// The prefix is joined as given, with no slash check, so a prefix ending in "/" would
        /// produce a doubled slash.
        /// </summary>
        public Office365DistributionListServiceClient(string routePrefix = "office365")
        {
            _addDistributionListUrl = routePrefix + "/distribution-lists";
            _getAllDistributionListsUrl = routePrefix + "/distribution-lists";

            // The detail path is also the common stem of every other distribution list route.
            // Renaming it here does not rename the add, delete or sub-resource paths, which spell
            // out the stem on their own.
            _getDistributionListDetailUrl = routePrefix + "/distribution-lists/{0}";
            _deleteDistributionListUrl = routePrefix + "/distribution-lists/{0}";

            _getDistributionListMemberUrl = routePrefix + "/distribution-lists/{0}/members";
            // Member listing, deletion and addition share the members path; the verb tells them
            // apart. {0} in a path is the list's id.
            _deleteDistributionListMemberUrl = routePrefix + "/distribution-lists/{0}/members";
            _addDistributionListMemberUrl = routePrefix + "/distribution-lists/{0}/members";

            // Reading and updating advanced properties share one path (GET and PUT).
            _getDistributionListDetailAdvancedPropertiesUrl = routePrefix + "/distribution-lists/{0}/properties";
            _updateDistributionListAdvancedPropertiesUrl = routePrefix + "/distribution-lists/{0}/properties";
            
            // The e-mail address paths share one stem. Setting the primary address is assigned
            // near the end of the constructor but uses this same "email-addresses" stem.
            _getDistributionListEmailUrl = routePrefix + "/distribution-lists/{0}/email-addresses";
            _addDistributionListEmailUrl = routePrefix + "/distribution-lists/{0}/email-addresses";
            _deleteDistributionListEmailUrl = routePrefix + "/distribution-lists/{0}/email-addresses";

            _getDistributionListSendAsUrl = routePrefix + "/distribution-lists/{0}/send-as-permission";
            _addDistributionListSendAsUrl = routePrefix + "/distribution-lists/{0}/send-as-permission";
            _deleteDistributionListSendAsUrl = routePrefix + "/distribution-lists/{0}/send-as-permission";

            _getDistributionListSendOnBehalfUserUrl = routePrefix + "/distribution-lists/{0}/send-on-behalf";
            _addDistributionListSendOnBehalfUsersUrl = routePrefix + "/distribution-lists/{0}/send-on-behalf";
            _deleteDistributionListSendOnBehalfUsersUrl = routePrefix + "/distribution-lists/{0}/send-on-behalf";

            // The accepted senders list path is assigned lower down, apart from its add and delete
            // paths. All three still share the "accepted-senders" segment.
            _addDistributionListAcceptedSendersUrl = routePrefix + "/distribution-lists/{0}/accepted-senders";
            _deleteDistributionListAcceptedSendersUrl = routePrefix + "/distribution-lists/{0}/accepted-senders";

            // Administrators have an edit path besides add and delete. Edit takes
            // Office365DistributionListAdminModel, while add and delete take
            // ExchangeRecipientsModel.
            _editDistributionListAdministratorsUrl = routePrefix + "/distribution-lists/{0}/administrator";
            _getDistributionListAdministratorsUrl = routePrefix + "/distributionlist/administrators";
            _deleteDistributionListAdministratorsUrl = routePrefix + "/distributionlist/administrators/delete";
            _addDistributionListAdministratorsUrl = routePrefix + "/distributionlist/administrators/add";

            _getDistributionListAcceptedSendersUrl = routePrefix + "/distribution-lists/{0}/accepted-senders";
            _deleteDistributionListRejectedSendersUrl = routePrefix + "/distribution-lists/{0}/rejected-senders";
            _addDistributionListRejectedSendersUrl = routePrefix + "/distribution-lists/{0}/rejected-senders";
            _getDistributionListRejectedSendersUrl = routePrefix + "/distribution-lists/{0}/rejected-senders";
            // This path is the e-mail addresses route (a PUT sets the primary); it stays under the same stem
            // as the other e-mail address routes.
            _setDistributionListEmailPrimaryUrl = routePrefix + "/distribution-lists/{0}/email-addresses";

        }

        /// <summary>
        /// The argument and the result are both Office365DistributionListModel.
        /// </summary>
        public Office365DistributionListModel AddDistributionList(Office365DistributionListModel exchangeDistributionListDetail)
        {
            return null;
        }

        /// <summary>
        /// Get all Distribution Lists
        /// </summary>
        /// <param name="searchDetail"></param>
        /// <returns></returns>
        public Office365DistributionListsModel GetAllDistributionLists(Office365DistributionListSearchModel searchDetail)
        {
            return null;
        }

        /// <summary>
        /// Get Distribution List Details
        /// </summary>
        /// <param name="distributionListId"></param>
        /// <returns></returns>
        public Office365DistributionListModel GetDistributionListDetail(int distributionListId)
        {
            return null;
        }

        /// <summary>
        /// Get list of Distribution List members
        /// </summary>
        /// <param name="distributionListId"></param>
        /// <returns></returns>
        public ExchangeRecipientsModel GetDistributionListMembers(int distributionListId)
        {
            return null;
        }

        /// <summary>
        /// Get list of send on behalf users
        /// </summary>
        /// <param name="distributionListId"></param>
        /// <returns></returns>
        public ExchangeRecipientsModel GetDistributionListSendOnBehalfUser(int distributionListId)
        {
            return null;
        }

        /// <summary>
        /// Send-on-behalf changes take an ExchangeRecipientsModel rather than a list id, so the
        /// recipients and the target list travel in one model.
        /// </summary>
        public StatusModel DeleteDistributionListSendOnBehalfUsers(ExchangeRecipientsModel distributionListModel)
        {
            return null;
        }

        public StatusModel AddDistributionListSendOnBehalfUsers(ExchangeRecipientsModel distributionListModel)
        {
            return null;
        }

        /// <summary>
        /// The parameter name differs from its siblings, but the type is the same
        /// ExchangeRecipientsModel used by the other add and delete calls.
        /// </summary>
        public StatusModel DeleteDistributionListAcceptedSenders(ExchangeRecipientsModel listDetail)
        {
            return null;
        }

        public StatusModel AddDistributionListAcceptedSenders(ExchangeRecipientsModel distributionListModel)
        {
            return null;
        }

        /// <summary>
        /// This is the only administrator call that takes Office365DistributionListAdminModel. The
        /// other administrator calls use ExchangeRecipientsModel.
        /// </summary>
        public StatusModel EditDistributionListAdministrator(Office365DistributionListAdminModel distributionListModel)
        {
            return null;
        }

        /// <summary>
        /// Get list of Distribution List managers
        /// </summary>
        /// <param name="distributionListId"></param>
        /// <returns></returns>
        public ExchangeRecipientsModel GetDistributionListAdministrators(int distributionListId)
        {
            return null;
        }

        /// <summary>
        /// Delete Distribution List managers
        /// </summary>
        /// <param name="distributionListModel"></param>
        /// <returns></returns>
        public StatusModel DeleteDistributionListAdministrators(ExchangeRecipientsModel distributionListModel)
        {        
            return null;
        }

        /// <summary>
        /// Add Distribution List managers
        /// </summary>
        /// <param name="distributionListModel"></param>
        /// <returns></returns>
        public StatusModel AddDistributionListAdministrators(ExchangeRecipientsModel distributionListModel)
        {
            return null;
        }

        /// <summary>
        /// Get list of accepted senders
        /// </summary>
        /// <param name="distributionListId"></param>
        /// <returns></returns>
        public ExchangeRecipientsModel GetDistributionListAcceptedSenders(int distributionListId)
        {
            return null;
        }

        /// <summary>
        /// DeleteDistributionListRejectedSenders
        /// </summary>
        /// <param name="distributionListModel"></param>
        /// <returns></returns>
        public StatusModel DeleteDistributionListRejectedSenders(ExchangeRecipientsModel distributionListModel)
        {
            return null;
        }

        /// <summary>
        /// AddDistributionListRejectedSenders
        /// </summary>
        /// <param name="distributionListModel"></param>
        /// <returns></returns>
        public StatusModel AddDistributionListRejectedSenders(ExchangeRecipientsModel distributionListModel)
        {
            return null;
        }

        /// <summary>
        /// Get list of Distribution List rejected senders
        /// </summary>
        /// <param name="distributionListId"></param>
        /// <returns></returns>
        public ExchangeRecipientsModel GetDistributionListRejectedSenders(int distributionListId)
        {
            return null;
        }

        /// <summary>
        /// Member removal and addition both take the same recipients model shape that
        /// GetDistributionListMembers returns.
        /// </summary>
        public StatusModel DeleteDistributionListMembers(ExchangeRecipientsModel distributionListModel)
        {
            return null;
        }

        public StatusModel AddDistributionListMembers(ExchangeRecipientsModel distributionListModel)
        {
            return null;
        }

        /// <summary>
        /// Delete a Distribution List
        /// </summary>
        /// <param name="distributionListId"></param>
        /// <returns></returns>
        public StatusModel DeleteDistributionList(int distributionListId)
        {
            return null;
        }

        /// <summary>
        /// Get DistributionList Advanced Properties Details
        /// </summary>
        /// <param name="distributionListId"></param>
        /// <returns></returns>
        public Office365DistributionListAdvancePropertiesModel GetDistributionListAdvancedPropertiesDetails(int distributionListId)
        {
            return null;
        }

        /// <summary>
        /// Update a distribution List Advanced Properties
        /// </summary>    
        /// <param name="exgMailboxDetail"></param>
        /// <returns></returns>
        public StatusModel UpdateDistributionListAdvancedProperties(Office365DistributionListAdvancePropertiesModel exgMailboxDetail)
        {
            return null;
        }

        /// <summary>
        /// Get Distribution List Email Addresses
        /// </summary>
        /// <param name="distributionListId"></param>
        /// <returns></returns>
        public Office365DistributionListEmailAddressesModel GetDistributionListEmailAddresses(int distributionListId)
        {
            return null;
        }

        /// <summary>
        /// Add Distribution List Email Addresses
        /// </summary>
        /// <param name="distributionListEmailAddressModel"></param>
        /// <returns></returns>
        public StatusModel AddDistributionListEmailAddresses(Office365DistributionListEmailAddressModel distributionListEmailAddressModel)
        {
            return null;
        }

        /// <summary>
        /// Delete Distribution List Email Addresses
        /// </summary>
        /// <param name="distributionListEmailAddressModel"></param>
        /// <returns></returns>
        public StatusModel DeleteDistributionListEmailAddresses(Office365DistributionListEmailAddressModel distributionListEmailAddressModel)
        {
            return null;
        }

        /// <summary>
        /// Set Distribution List Email Address as Primary
        /// </summary>
        /// <param name="distributionListEmailAddressModel"></param>
        /// <returns></returns>
        public StatusModel SetDistributionListPrimaryEmailAddresses(Office365DistributionListEmailAddressModel distributionListEmailAddressModel)
        {
            return null;
        }

        /// <summary>
        /// Get accepted list of send as user
        /// </summary>
        /// <param name="distributionListId"></param>
        /// <returns></returns>
        public ExchangeRecipientsModel GetDistributionListSendAsPermission(int distributionListId)
        {
            return null;
        }

        /// <summary>
        /// Remove accepted user send as permission
        /// </summary>
        /// <param name="distributionListModel"></param>
        /// <returns></returns>
        public StatusModel DeleteDistributionListSendAsPermission(ExchangeRecipientsModel distributionListModel)
        {  
            return null;
        }

        /// <summary>
        /// Add accepted user send as permission
        /// </summary>
        /// <param name="distributionListModel"></param>
        /// <returns></returns>
        public StatusModel AddDistributionListSendAsPermission(ExchangeRecipientsModel distributionListModel)
        {
            return null;
        }     
    }
}
