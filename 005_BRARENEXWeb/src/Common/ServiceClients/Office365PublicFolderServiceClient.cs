using System.Net.Http;
using BRARENEX.Web.Models.Exchange;
using BRARENEX.Web.Models.Office365;
using BRARENEX.Web.Models.Organizations;
using BRARENEX.Web.Models.Shared;

namespace BRARENEX.Web.Common.ServiceClients
{
    /// <summary>
    /// Typed client for the public folder endpoints of the back-end API. Every method blocks on its
    /// task's Result, so a failed call surfaces as an AggregateException rather than the inner
    /// exception, and the calling request thread waits for the full round trip.
    /// </summary>
    public class Office365PublicFolderServiceClient : ServiceClientBase
    {
        /// <summary>
        /// Each route is built once in the constructor from the prefix and never changes
        /// afterwards, so one instance always talks to a single route prefix.
        /// </summary>
        private readonly string _publicFolderUrl;
        private readonly string _getAllPublicFoldersUrl;
        private readonly string _publicFolderGeneralPropertiesUrl;
        private readonly string _publicFolderAdvancedPropertiesUrl;
        private readonly string _publicFolderEmailAddressesUrl;
        private readonly string _deletePublicFolderEmailAddressesUrl;
        private readonly string _publicFolderAcceptedSendersUrl;
        private readonly string _publicFolderRejectedSendersUrl;
        private readonly string _addPublicFolderForwardEmailAddressUrl;
        private readonly string _getPublicFolderForwardEmailAddressUrl;
        private readonly string _publicFolderPermissionsUrl;

        /// <summary>
        /// The prefix defaults to "office365", giving routes such as
        /// "office365/office365publicfolder/publicfolder". Another prefix replaces only the first
        /// segment, for example "hosted" gives "hosted/office365publicfolder/publicfolder".
        /// Those older routes are left only in the fields that no call reads; the calls read the
        /// API's routes, "office365/public-folders" and, for a folder's parts,
        /// "office365/public-folders/{0}/..." with the folder's id.
        /// </summary>
        public Office365PublicFolderServiceClient(string routePrefix = "office365")
        {
            // Shared by add (POST), update (PUT), get and delete, which differ only by HTTP verb
            // and by whether the id is appended as a path segment.
            _publicFolderUrl = $"{routePrefix}/public-folders";
            _getAllPublicFoldersUrl = $"{routePrefix}/office365publicfolder/get-all-publicfolders";
            _publicFolderGeneralPropertiesUrl = $"{routePrefix}/public-folders/{{0}}/general-properties";
            _publicFolderAdvancedPropertiesUrl = $"{routePrefix}/public-folders/{{0}}/advanced-properties";
            _publicFolderEmailAddressesUrl = $"{routePrefix}/public-folders/{{0}}/email-addresses";
            // Deleting e-mail addresses goes through its own route with POST rather than DELETE on
            // the e-mail addresses route, so the model travels in the request body.
            _deletePublicFolderEmailAddressesUrl = $"{routePrefix}/office365publicfolder/delete-publicfolder-email-addresses";
            // The API has no such route: the delete call sends a DELETE on the e-mail addresses route.
            _publicFolderAcceptedSendersUrl = $"{routePrefix}/public-folders/{{0}}/accepted-senders";
            _publicFolderRejectedSendersUrl = $"{routePrefix}/public-folders/{{0}}/rejected-senders";
            // Forwarding uses separate add and get routes instead of one route with different
            // verbs, so both fields must be kept in step with the back end.
            _addPublicFolderForwardEmailAddressUrl = $"{routePrefix}/public-folders/{{0}}/forwarding-address";
            _getPublicFolderForwardEmailAddressUrl = $"{routePrefix}/office365publicfolder/get-publicfolder-forward";
            // The API sets (PUT) and reads (GET) forwarding on one route: both calls use the add field's.
            _publicFolderPermissionsUrl = $"{routePrefix}/public-folders/{{0}}/permissions";
        }

        /// <summary>
        /// Add public folder detail
        /// </summary>
        public Office365PublicFolderModel AddPublicFolder(Office365PublicFolderModel publicFodlerDetail)
        {
            // The back end returns the created folder model, not a status, so callers read the
            // stored values, such as the id, from the result.
            var task = ExecutePostTaskAsync<Office365PublicFolderModel, Office365PublicFolderModel>(_publicFolderUrl, publicFodlerDetail);
            return task.Result;
        }

        /// <summary>
        /// Update public folder detail
        /// </summary>
        public StatusModel UpdatePublicFolder(Office365PublicFolderModel input)
        {
            var task = ExecutePutTaskAsync<Office365PublicFolderModel, StatusModel>(_publicFolderUrl, input);
            return task.Result;
        }

        /// <summary>
        /// Delete public folder detail
        /// </summary>
        public StatusModel DeletePublicFolder(int publicFolderId)
        {
            // The id is formatted into the path with no check, so zero or a negative id is sent as
            // it stands, for example "office365/office365publicfolder/publicfolder/0".
            var task = ExecuteDeleteTaskAsync($"{_publicFolderUrl}/{publicFolderId}");
            return task.Result;
        }

        /// <summary>
        /// Get public folder detail
        /// </summary>
        public Office365PublicFolderModel GetPublicFolderDetail(int publicFolderId)
        {
            var task = ExecuteGetTaskAsync<Office365PublicFolderModel>($"{_publicFolderUrl}/{publicFolderId}");
            return task.Result;
        }

        /// <summary>
        /// Get all public folders
        /// </summary>
        /// <param name="searchDetail">The search detail</param>
        public Office365PublicFoldersModel GetAllPublicFolders(Office365PublicFolderSearchModel searchDetail)
        {
            // The search is sent as the query of a GET (a POST there adds a folder), so the search model's
            // fields reach the back end unchanged.
            var task = System.Threading.Tasks.Task.FromResult(CallApi<Office365PublicFoldersModel>("GET " + _publicFolderUrl, searchDetail));
            return task.Result;
        }

        /// <summary>
        /// Get public folder general properties detail
        /// </summary>
        public UpdateOffice365PublicFolderGeneralPropertiesModel GetPublicFolderGeneralProperties(int publicFolderId)
        {
            var task = ExecuteGetTaskAsync<UpdateOffice365PublicFolderGeneralPropertiesModel>(string.Format(_publicFolderGeneralPropertiesUrl, publicFolderId));
            return task.Result;
        }

        /// <summary>
        /// Update public folder general properties detail
        /// </summary>
        public StatusModel UpdatePublicFolderGeneralProperties(UpdateOffice365PublicFolderGeneralPropertiesModel publicFodlerDetail)
        {
            var task = ExecutePutTaskAsync<UpdateOffice365PublicFolderGeneralPropertiesModel, StatusModel>(string.Format(_publicFolderGeneralPropertiesUrl, publicFodlerDetail.PublicFolderId), publicFodlerDetail);
            return task.Result;
        }

        /// <summary>
        /// Get public folder advanced properties detail
        /// </summary>
        public Office365PublicFolderAdvancedPropertiesModel GetPublicFolderAdvancedProperties(int mailboxId)
        {
            // The id is appended to the advanced properties route even though the parameter is
            // named mailboxId, so the caller must pass the id that route expects.
            var task = ExecuteGetTaskAsync<Office365PublicFolderAdvancedPropertiesModel>(string.Format(_publicFolderAdvancedPropertiesUrl, mailboxId));
            return task.Result;
        }

        /// <summary>
        /// Update public folder advanced properties detail
        /// </summary>
        public StatusModel UpdatePublicFolderAdvancedProperties(Office365PublicFolderAdvancedPropertiesModel publicFodlerDetail)
        {
            var task = ExecutePutTaskAsync<Office365PublicFolderAdvancedPropertiesModel, StatusModel>(string.Format(_publicFolderAdvancedPropertiesUrl, publicFodlerDetail.PublicFolderId), publicFodlerDetail);
            return task.Result;
        }

        /// <summary>
        /// Get public folder email addresses
        /// </summary>
        public Office365PublicFolderEmailAddressesModel GetPublicFolderEmailAddresses(int publicFolderId)
        {
            var task = ExecuteGetTaskAsync<Office365PublicFolderEmailAddressesModel>(string.Format(_publicFolderEmailAddressesUrl, publicFolderId));
            return task.Result;
        }

        /// <summary>
        /// Add public folder email adddress
        /// </summary>
        public StatusModel AddPublicFolderEmailAddresses(Office365PublicFolderEmailAddressModel publicFodlerDetail)
        {
            var task = ExecutePostTaskAsync<Office365PublicFolderEmailAddressModel, StatusModel>(string.Format(_publicFolderEmailAddressesUrl, publicFodlerDetail.PublicFolderId), publicFodlerDetail);
            return task.Result;
        }

        /// <summary>
        /// Delete public folder email adddress
        /// </summary>
        public StatusModel DeletePublicFolderEmailAddresses(Office365PublicFolderEmailAddressModel publicFodlerDetail)
        {
            // POST to the delete route; the model names the address to remove.
            var task = ExecuteDeleteTaskAsync<Office365PublicFolderEmailAddressModel, StatusModel>(string.Format(_publicFolderEmailAddressesUrl, publicFodlerDetail.PublicFolderId), publicFodlerDetail);
            return task.Result;
        }

        /// <summary>
        /// Delete public folder detail accepted senders
        /// </summary>
        public StatusModel DeletePublicFolderAcceptedSenders(ExchangeRecipientsModel publicFodlerDetail)
        {
            // The DELETE carries the recipients model as a body, so the senders to remove are the
            // ones listed in the model, not every accepted sender.
            var task = ExecuteDeleteTaskAsync<ExchangeRecipientsModel, StatusModel>(string.Format(_publicFolderAcceptedSendersUrl, publicFodlerDetail.RecipientId), publicFodlerDetail);
            return task.Result;
        }

        /// <summary>
        /// Add public folder accepted senders
        /// </summary>
        public StatusModel AddPublicFolderAcceptedSenders(ExchangeRecipientsModel publicFodlerDetail)
        {
            var task = ExecutePutTaskAsync<ExchangeRecipientsModel, StatusModel>(string.Format(_publicFolderAcceptedSendersUrl, publicFodlerDetail.RecipientId), publicFodlerDetail);
            return task.Result;
        }

        /// <summary>
        /// Get public folder accepted senders
        /// </summary>
        public ExchangeRecipientsModel GetPublicFolderAcceptedSenders(int publicFolderId)
        {
            var task = ExecuteGetTaskAsync<ExchangeRecipientsModel>(string.Format(_publicFolderAcceptedSendersUrl, publicFolderId));
            return task.Result;
        }

        /// <summary>
        /// Delete public folder rejected senders
        /// </summary>
        public StatusModel DeletePublicFolderRejectedSenders(ExchangeRecipientsModel publicFodlerDetail)
        {
            // Same DELETE-with-body pattern as accepted senders, against the rejected senders
            // route.
            var task = ExecuteDeleteTaskAsync<ExchangeRecipientsModel, StatusModel>(string.Format(_publicFolderRejectedSendersUrl, publicFodlerDetail.RecipientId), publicFodlerDetail);
            return task.Result;
        }

        /// <summary>
        /// Add public folder detail rejected senders
        /// </summary>
        public StatusModel AddPublicFolderRejectedSenders(ExchangeRecipientsModel publicFodlerDetail)
        {
            var task = ExecutePutTaskAsync<ExchangeRecipientsModel, StatusModel>(string.Format(_publicFolderRejectedSendersUrl, publicFodlerDetail.RecipientId), publicFodlerDetail);
            return task.Result;
        }

        /// <summary>
        /// Get public folder rejected senders detail
        /// </summary>
        public ExchangeRecipientsModel GetPublicFolderRejectedSenders(int publicFolderId)
        {
            var task = ExecuteGetTaskAsync<ExchangeRecipientsModel>(string.Format(_publicFolderRejectedSendersUrl, publicFolderId));
            return task.Result;
        }

        /// <summary>
        /// Add public folder detail forward email address
        /// </summary>
        public StatusModel AddPublicFolderForwardEmailAddress(ExchangeForwardEmailModel publicFodlerDetail)
        {
            var task = ExecutePutTaskAsync<ExchangeForwardEmailModel, StatusModel>(string.Format(_addPublicFolderForwardEmailAddressUrl, publicFodlerDetail.MailboxId), publicFodlerDetail);
            return task.Result;
        }

        /// <summary>
        /// Get public folder detail forward email address
        /// </summary>
        public Office365PublicFolderForwardingModel GetPublicFolderForwardEmailAddress(int publicFolderId)
        {
            // The get result is a forwarding model, while the add call sends an
            // ExchangeForwardEmailModel to a different route, so the two shapes are not
            // interchangeable.
            var task = ExecuteGetTaskAsync<Office365PublicFolderForwardingModel>(string.Format(_addPublicFolderForwardEmailAddressUrl, publicFolderId));
            return task.Result;
        }

        /// <summary>
        /// Get public folder permission
        /// </summary>
        public Office365PfUsersListModel GetPublicFolderPermissions(int publicFolderId)
        {
            var task = ExecuteGetTaskAsync<Office365PfUsersListModel>(string.Format(_publicFolderPermissionsUrl, publicFolderId));
            return task.Result;
        }

        /// <summary>
        /// Update public folder permission
        /// </summary>
        public StatusModel UpdatePublicFolderPermissions(Office365PfUserModel publicFodlerDetail)
        {
            // Updates one user's permission per call; the get returns the whole user list for the
            // folder.
            var task = ExecutePutTaskAsync<Office365PfUserModel, StatusModel>(string.Format(_publicFolderPermissionsUrl, publicFodlerDetail.PublicFolderId), publicFodlerDetail);
            return task.Result;
        }
    }
}
