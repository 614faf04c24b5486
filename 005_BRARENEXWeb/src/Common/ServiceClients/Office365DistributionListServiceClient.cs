using System.Collections.Generic;
using BRARENEX.Web.Models.BulkUpload;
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
        /// The default prefix "office365" gives paths such as "office365/distributionlist/add".
        /// Another prefix, such as "tenant2", moves every route to "tenant2/distributionlist/...".
        /// The prefix is joined as given, with no slash check, so a prefix ending in "/" would
        /// produce a doubled slash.
        /// </summary>
        public Office365DistributionListServiceClient(string routePrefix = "office365")
        {
            _addDistributionListUrl = routePrefix + "/distributionlist/add";
            _getAllDistributionListsUrl = routePrefix + "/distributionlists";

            // The detail path is also the common stem of every other distribution list route.
            // Renaming it here does not rename the add, delete or sub-resource paths, which spell
            // out the stem on their own.
            _getDistributionListDetailUrl = routePrefix + "/distributionlist";
            _deleteDistributionListUrl = routePrefix + "/distributionlist/delete";

            _getDistributionListMemberUrl = routePrefix + "/distributionlist/members";
            // Member deletion and addition are child segments of the members list path. Keep the
            // three paths in step if the list segment changes.
            _deleteDistributionListMemberUrl = routePrefix + "/distributionlist/members/delete";
            _addDistributionListMemberUrl = routePrefix + "/distributionlist/members/add";

            // Reading and updating advanced properties use separate paths; the update path adds
            // "/update" to the read path.
            _getDistributionListDetailAdvancedPropertiesUrl = routePrefix + "/distributionlist/advancedproperties";
            _updateDistributionListAdvancedPropertiesUrl = routePrefix + "/distributionlist/advancedproperties/update";
            
            // The e-mail address paths share one stem. Setting the primary address is assigned
            // near the end of the constructor but uses this same "email" stem.
            _getDistributionListEmailUrl = routePrefix + "/distributionlist/email";
            _addDistributionListEmailUrl = routePrefix + "/distributionlist/email/add";
            _deleteDistributionListEmailUrl = routePrefix + "/distributionlist/email/delete";

            _getDistributionListSendAsUrl = routePrefix + "/distributionlist/sendaspermission";
            _addDistributionListSendAsUrl = routePrefix + "/distributionlist/sendaspermission/add";
            _deleteDistributionListSendAsUrl = routePrefix + "/distributionlist/sendaspermission/delete";

            _getDistributionListSendOnBehalfUserUrl = routePrefix + "/distributionlist/sendonbehalfusers";
            _addDistributionListSendOnBehalfUsersUrl = routePrefix + "/distributionlist/sendonbehalfusers/add";
            _deleteDistributionListSendOnBehalfUsersUrl = routePrefix + "/distributionlist/sendonbehalfusers/delete";

            // The accepted senders list path is assigned lower down, apart from its add and delete
            // paths. All three still share the "acceptedsenders" segment.
            _addDistributionListAcceptedSendersUrl = routePrefix + "/distributionlist/acceptedsenders/add";
            _deleteDistributionListAcceptedSendersUrl = routePrefix + "/distributionlist/acceptedsenders/delete";

            // Administrators have an edit path besides add and delete. Edit takes
            // Office365DistributionListAdminModel, while add and delete take
            // ExchangeRecipientsModel.
            _editDistributionListAdministratorsUrl = routePrefix + "/distributionlist/administrators/edit";
            _getDistributionListAdministratorsUrl = routePrefix + "/distributionlist/administrators";
            _deleteDistributionListAdministratorsUrl = routePrefix + "/distributionlist/administrators/delete";
            _addDistributionListAdministratorsUrl = routePrefix + "/distributionlist/administrators/add";

            _getDistributionListAcceptedSendersUrl = routePrefix + "/distributionlist/acceptedsenders";
            _deleteDistributionListRejectedSendersUrl = routePrefix + "/distributionlist/rejectedsenders/delete";
            _addDistributionListRejectedSendersUrl = routePrefix + "/distributionlist/rejectedsenders/add";
            _getDistributionListRejectedSendersUrl = routePrefix + "/distributionlist/rejectedsenders";
            // This path is the "email" stem plus "/setprimary". It must stay under the same stem
            // as the other e-mail address routes.
            _setDistributionListEmailPrimaryUrl = routePrefix + "/distributionlist/email/setprimary";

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
