/*
 * Builds client calls for mailbox operations, deriving every endpoint path from one route prefix
 * that the constructor joins to fixed path tails and stores in readonly fields. Three methods send
 * requests through the Change helper. Archive creation POSTs to a mailbox-scoped path and then
 * reads the new archive back with a second call. The general and advanced property updates PUT the
 * whole model. Mailbox listing wraps the result of SearchMailboxes with the caller's own paging
 * values, and every other public method returns null without sending anything, so callers must be
 * ready for a null result.
 */
using System;
using System.Net.Http;
using System.Runtime.CompilerServices;

using BRARENEX.Web.Models.Exchange;
using BRARENEX.Web.Models.Shared;
using System.Net.Http.Formatting;
using BRARENEX.Web.Models.QueuedOperation;
using BRARENEX.Web.Models.Organizations;

namespace BRARENEX.Web.Common.ServiceClients
{
    public partial class ExgMailboxServiceClient : ServiceClientBase
    {
        #region Service Route Definations .....

        /// <summary>
        /// Each route field is a relative path fixed once in the constructor from the prefix; being
        /// readonly, none can change afterwards, so an instance keeps addressing the prefix it was
        /// built with for its whole life.
        /// </summary>
        private readonly string AddExgMailboxRoute;
        private readonly string UpdateExgMailboxRoute;
        private readonly string DeleteExgMailboxRoute;
        private readonly string GetExgMailboxDetailRoute;
        private readonly string GetQueuedOperationsDetailRoute;
        /// <summary>
        /// Unlike its neighbours this path has no exgmailbox segment; it is also the base that
        /// AddArchiveMailbox and the two property updates extend with a mailbox id and a
        /// sub-resource name.
        /// </summary>
        private readonly string GetAllExgMailboxsRoute;
        private readonly string UpdateUserASyncSettingsRoute;
        private readonly string GetUserASyncSettingsRoute;
        private readonly string AddArchiveMailboxRoute;
        private readonly string GetAllArchiveMailboxesRoute;
        private readonly string UpdateArchiveMailboxRoute;
        private readonly string EnDisbaleArchiveMailboxRoute;
        private readonly string GetUserMailboxGeneralPropertiesDetailRoute;
        private readonly string GetUserMailboxAdvancedPropertiesRoute;
        private readonly string UpdateUserMailboxGeneralPropertiesRoute;
        private readonly string UpdateUserMailboxAdvancedPropertiesRoute;
        private readonly string UpdateRetentionPolicySettingsRoute;
        private readonly string ChangeUserMailboxPasswordRoute;
        private readonly string GetUserMailboxEmailAddressesRoute;
        private readonly string AddUserMailboxEmailAddresseRoute;
        private readonly string DeleteUserMailboxEmailAddressesRoute;
        private readonly string SetUserMailboxPrimaryEmailAddressesRoute;
        private readonly string GetUserMailboxSendOnBehalfUsersRoute;
        private readonly string DeleteUserMailboxSendOnBehalfUsersRoute;
        private readonly string AddUserMailboxSendOnBehalfUsersRoute;
        private readonly string DeleteUserMailboxAcceptedSendersRoute;
        private readonly string AddUserMailboxAcceptedSendersRoute;
        private readonly string GetUserMailboxAcceptedSendersRoute;
        private readonly string DeleteUserMailboxRejectedSendersRoute;
        private readonly string AddUserMailboxRejectedSendersRoute;
        private readonly string GetUserMailboxRejectedSendersRoute;
        private readonly string GetUserMailboxSendAsPermissionRoute;
        private readonly string DeleteUserMailboxSendAsPermissionRoute;
        private readonly string AddUserMailboxSendAsPermissionRoute;
        private readonly string GetUserMailboxFullAccessPermissionsRoute;
        private readonly string DeleteUserMailboxFullAccessPermissionsRoute;
        private readonly string AddUserMailboxFullAccessPermissionsRoute;
        private readonly string AddUserMailboxForwardEmailAddresseRoute;
        private readonly string GetUserMailboxForwardEmailAddressRoute;
        private readonly string GetUserMailboxStatsRoute;
        private readonly string GetUserMailboxLitigationHoldRoute;
        private readonly string UpdateLitigationHoldRoute;
        private readonly string GetExchangeMailboxDistributionListsRoute;
        private readonly string AddUserMailboxToListRoute;
        private readonly string RemoveUserMailboxFromListRoute;
        private readonly string CheckBulkMailboxFeasibilityRoute;
        private readonly string AddExgBulkMailboxRoute;
        private readonly string UpdateBulkExgMailboxRoute;
        private readonly string GetMailboxAutoReplySettingsRoute;
        private readonly string SetMailboxAutoReplySettingsRoute;
        private readonly string CreateExchangePstExportRequestRoute;  
        private readonly string GetnetworkSharedPathDetailsRoute;
        private readonly string CreateExchangePstImportRequestRoute;
        private readonly string GetExgMbExportReqStatRoute;
        private readonly string GetExgMbImportReqStatRoute;

        private readonly string CancelPSTRequestRoute;

        private readonly string SetUserPhotoRoute;
        private readonly string GetUserPhotoRoute;
        private readonly string RemoveUserPhotoRoute;
        private readonly string ChangeMailboxTypeRoute;

        private readonly string GetUserEmailSignatureRoute;
        private readonly string SetUserEmailSignatureRoute;

        private readonly string UpdatedMailboxAccountSettingsRoute;
        private readonly string GetMailboxAccountSettingsRoute;

        private readonly string GetPstCleanUpSettingsRoute;


        private readonly string GetUserOWASettingsRoute;
        private readonly string UpdateUserOWASettingsRoute;
        private readonly string GetAllOWAMailboxPoliciesRoute;
        private readonly string GetOWAPolicySettingRoute;
        #endregion

        #region Constructors...
        /// <summary>
        /// NoInlining stops the JIT from inlining this constructor, and every public method below
        /// carries the same attribute, so each keeps its own frame in stack traces. The prefix
        /// defaults to exchange when the caller passes nothing.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ExgMailboxServiceClient(string routePrefix = "exchange")
            : base()
        {
            // Each path is the prefix plus a fixed tail: with the default prefix this is
            // exchange/exgmailbox/addexchangemailbox. A null prefix concatenates as an empty
            // string, giving /exgmailbox/addexchangemailbox with a leading slash.
            AddExgMailboxRoute = routePrefix + "/exgmailbox/addexchangemailbox";
            UpdateExgMailboxRoute = routePrefix + "/exgmailbox/updateexchangemailbox";
            DeleteExgMailboxRoute = routePrefix + "/exgmailbox/deleteexchangemailbox";
            GetExgMailboxDetailRoute = routePrefix + "/exgmailbox/getexchangemailboxdetail";
            // The tail is singular, GetQueuedOperationDetail, while the field name says
            // Operations; search by the tail text when tracing the endpoint.
            GetQueuedOperationsDetailRoute = routePrefix + "/exgmailbox/GetQueuedOperationDetail";
            // With the default prefix this becomes exchange/mailboxes, which the REST-style calls
            // below extend, e.g. exchange/mailboxes/42/archive-mailbox.
            GetAllExgMailboxsRoute = routePrefix + "/mailboxes";
            UpdateUserASyncSettingsRoute = routePrefix + "/exgmailbox/UpdateUserActiveSyncSettings";
            GetUserASyncSettingsRoute = routePrefix + "/exgmailbox/GetUserActiveSyncSettings";
            AddArchiveMailboxRoute = routePrefix + "/exgmailbox/addarchivemailbox";
            // Tails mix lower-case and Pascal-case spellings and are concatenated verbatim with no
            // case normalisation, so an edit must keep each tail exactly as the service expects
            // it.
            GetAllArchiveMailboxesRoute = routePrefix + "/exgmailbox/getallarchivedmailbox";

            UpdateArchiveMailboxRoute = routePrefix + "/exgmailbox/updatearchivedmailbox";
            EnDisbaleArchiveMailboxRoute = routePrefix + "/exgmailbox/en-disbalearchivemailbox";

            GetUserMailboxGeneralPropertiesDetailRoute = routePrefix + "/exgmailbox/GetUserMailboxGeneralPropertiesDetail";
            // The tail ends in PropertiesDetail although the field name ends in PropertiesRoute
            // without Detail.
            GetUserMailboxAdvancedPropertiesRoute = routePrefix + "/exgmailbox/GetUserMailboxAdvancedPropertiesDetail";

            UpdateUserMailboxGeneralPropertiesRoute = routePrefix + "/exgmailbox/UpdateUserMailboxGeneralProperties";
            UpdateUserMailboxAdvancedPropertiesRoute = routePrefix + "/exgmailbox/UpdateUserMailboxAdvancedProperties";
            UpdateRetentionPolicySettingsRoute = routePrefix + "/exgmailbox/UpdateRetentionPolicySettings";

            ChangeUserMailboxPasswordRoute = routePrefix + "/exgmailbox/ChangeUserMailboxPassword";
            GetUserMailboxEmailAddressesRoute = routePrefix + "/exgmailbox/GetUserMailboxEmailAddresses";

            // The tail is AddUserMailboxEmailAddresses, spelled differently from the field name,
            // which ends in Addresse.
            AddUserMailboxEmailAddresseRoute = routePrefix + "/exgmailbox/AddUserMailboxEmailAddresses";
            DeleteUserMailboxEmailAddressesRoute = routePrefix + "/exgmailbox/DeleteUserMailboxEmailAddresses";
            SetUserMailboxPrimaryEmailAddressesRoute = routePrefix + "/exgmailbox/SetUserMailboxPrimaryEmailAddresses";

            GetUserMailboxSendOnBehalfUsersRoute = routePrefix + "/exgmailbox/GetUserMailboxSendOnBehalfUsers";
            DeleteUserMailboxSendOnBehalfUsersRoute = routePrefix + "/exgmailbox/DeleteUserMailboxSendOnBehalfUsers";
            AddUserMailboxSendOnBehalfUsersRoute = routePrefix + "/exgmailbox/AddUserMailboxSendOnBehalfUsers";

            DeleteUserMailboxAcceptedSendersRoute = routePrefix + "/exgmailbox/DeleteUserMailboxAcceptedSenders";
            AddUserMailboxAcceptedSendersRoute = routePrefix + "/exgmailbox/AddUserMailboxAcceptedSenders";
            GetUserMailboxAcceptedSendersRoute = routePrefix + "/exgmailbox/GetUserMailboxAcceptedSenders";

            DeleteUserMailboxRejectedSendersRoute = routePrefix + "/exgmailbox/DeleteUserMailboxRejectedSenders";
            AddUserMailboxRejectedSendersRoute = routePrefix + "/exgmailbox/AddUserMailboxRejectedSenders";
            GetUserMailboxRejectedSendersRoute = routePrefix + "/exgmailbox/GetUserMailboxRejectedSenders";

            GetUserMailboxSendAsPermissionRoute = routePrefix + "/exgmailbox/GetUserMailboxSendAsPermission";
            DeleteUserMailboxSendAsPermissionRoute = routePrefix + "/exgmailbox/DeleteUserMailboxSendAsPermission";
            AddUserMailboxSendAsPermissionRoute = routePrefix + "/exgmailbox/AddUserMailboxSendAsPermission";

            GetUserMailboxFullAccessPermissionsRoute = routePrefix + "/exgmailbox/GetUserMailboxFullAccessPermissions";
            DeleteUserMailboxFullAccessPermissionsRoute = routePrefix + "/exgmailbox/DeleteUserMailboxFullAccessPermissions";
            AddUserMailboxFullAccessPermissionsRoute = routePrefix + "/exgmailbox/AddUserMailboxFullAccessPermissions";

            // The tail is AddUserMailboxForwardEmailAddress, singular and spelled differently from
            // the field name.
            AddUserMailboxForwardEmailAddresseRoute = routePrefix + "/exgmailbox/AddUserMailboxForwardEmailAddress";
            GetUserMailboxForwardEmailAddressRoute = routePrefix + "/exgmailbox/GetUserMailboxForwardEmailAddress";

            GetUserMailboxStatsRoute = routePrefix + "/exgmailbox/GetUserMailboxStats";

            GetUserMailboxLitigationHoldRoute = routePrefix + "/exgmailbox/GetUserMailboxLitigationHold";
            UpdateLitigationHoldRoute = routePrefix + "/exgmailbox/UpdateLitigationHold";

            GetExchangeMailboxDistributionListsRoute = routePrefix + "/exgmailbox/GetExchangeMailboxDistributionLists";
            AddUserMailboxToListRoute = routePrefix + "/exgmailbox/AddUserMailboxToList";
            RemoveUserMailboxFromListRoute = routePrefix + "/exgmailbox/RemoveUserMailboxFromList";

            CheckBulkMailboxFeasibilityRoute = routePrefix + "/exgmailbox/CheckBulkMailboxFeasibility";
            AddExgBulkMailboxRoute = routePrefix + "/exgmailbox/AddExgBulkMailbox";
            UpdateBulkExgMailboxRoute = routePrefix + "/exgmailbox/UpdateBulkExgMailbox";

            GetMailboxAutoReplySettingsRoute = routePrefix + "/exgmailbox/GetMailboxAutoReplySettings";
            SetMailboxAutoReplySettingsRoute = routePrefix + "/exgmailbox/SetMailboxAutoReplySettings";

            CreateExchangePstExportRequestRoute = routePrefix + "/exgmailbox/CreateExchangePstExportRequest";  

            // The tail capitalises Network while the field name begins Getnetwork; the two
            // spellings are unrelated to each other at run time.
            GetnetworkSharedPathDetailsRoute = routePrefix + "/exgmailbox/GetNetworkSharedPathDetails";

            CreateExchangePstImportRequestRoute = routePrefix + "/exgmailbox/CreateExchangePstImportRequest";

            // Import is assigned before export here, the reverse of the field order; each
            // assignment is independent, so the order has no effect.
            GetExgMbImportReqStatRoute= routePrefix + "/exgmailbox/GetExgMbImportReqStat";

            GetExgMbExportReqStatRoute = routePrefix + "/exgmailbox/GetExgMbExportReqStat";

            CancelPSTRequestRoute = routePrefix + "/exgmailbox/CancelPSTRequest";

            SetUserPhotoRoute = routePrefix + "/exgmailbox/SetUserPhoto";
            GetUserPhotoRoute = routePrefix + "/exgmailbox/GetUserPhoto";
            RemoveUserPhotoRoute = routePrefix + "/exgmailbox/RemoveUserPhoto";

            ChangeMailboxTypeRoute = routePrefix + "/exgmailbox/ChangeMailboxType";


            // The tails are GetEmailSignature and SetEmailSignature, without the User that appears
            // in both field names.
            GetUserEmailSignatureRoute = routePrefix + "/exgmailbox/GetEmailSignature";
            SetUserEmailSignatureRoute = routePrefix + "/exgmailbox/SetEmailSignature";

            UpdatedMailboxAccountSettingsRoute = routePrefix + "/exgmailbox/UpdatedMailboxAccountSettings";
            GetMailboxAccountSettingsRoute = routePrefix + "/exgmailbox/GetMailboxAccountSettings";

            // The tail GetExgMbPstCleanUpSettings matches the method name below rather than this
            // field's own name.
            GetPstCleanUpSettingsRoute = routePrefix + "/exgmailbox/GetExgMbPstCleanUpSettings";

            GetUserOWASettingsRoute = routePrefix + "/exgmailbox/GetUserOWASettings";
            UpdateUserOWASettingsRoute = routePrefix + "/exgmailbox/UpdateUserOWASettings";
            GetAllOWAMailboxPoliciesRoute = routePrefix + "/exgmailbox/GetAllOWAMailboxPolicies";
            // The tail GetUserOWAPolicySettings adds User and a plural that the field name lacks.
            GetOWAPolicySettingRoute = routePrefix + "/exgmailbox/GetUserOWAPolicySettings";
        }
        #endregion

        #region Public Methods...

        /// <summary>
        /// The input model is not read and no request is sent; a caller expecting the created
        /// mailbox back receives null and must check for it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ExgMailboxModel AddExgMailbox(ExgMailboxModel exgMailboxDetail)
        {
            return null;
        }

        /// <summary>
        /// The model is not read; the StatusModel result is null, so reading any member of it in
        /// the caller throws NullReferenceException.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public StatusModel UpdateExgMailbox(ExgMailboxModel exgMailboxDetail)
        {
            return null;
        }

        /// <summary>
        /// Any id, including zero or negative values, gives the same null status.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public StatusModel DeleteExgMailbox(int exgMailboxId)
        {
            return null;
        }

        /// <summary>
        /// No detail is fetched for the id; the caller receives null whatever id is passed.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ExgMailboxModel GetExgMailboxDetail(int exgMailboxId)
        {
            return null;
        }

        /// <summary>
        /// Neither mailboxId nor opType is read; any opType string, null included, yields null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public QueuedOperationModel GetQueuedOperationDetails(int mailboxId, string opType)
        {
            return null;
        }

        /// <summary>
        /// Builds the page model from SearchMailboxes(searchDetail) and copies CurrentPage and
        /// PageSize from the request. The paging fields echo what was asked even when fewer items
        /// come back: page 3 of size 20 reports 3 and 20 if the search returns only 5 mailboxes.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ExgMailboxesModel GetAllExgMailboxs(ExgMailboxSearchModel searchDetail)
        {
            // Initializer assignments run in order, so SearchMailboxes receives searchDetail
            // before CurrentPage is read; with a null searchDetail, if that call returns, reading
            // CurrentPage throws NullReferenceException.
            return new ExgMailboxesModel { Mailboxes = SearchMailboxes(searchDetail), CurrentPage = searchDetail.CurrentPage, PageSize = searchDetail.PageSize };
        }

        /// <summary>
        /// The settings model is not read; the status returned is null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public StatusModel UpdateUserASyncSettings(ExgMailboxASyncModel exgMailboxDetail)
        {
            return null;
        }

        /// <summary>
        /// No settings are read for the mailbox; the result is null for every id.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ExgMailboxASyncModel GetUserASyncSettings(int mailboxId)
        {
            return null;
        }

        /// <summary>
        /// Creates an archive with a POST to the mailbox-scoped path, then reads it back with
        /// GetExgArchiveMailboxById and returns that call's Data. If the POST result is not
        /// IsSuccessful, the read is skipped and null is returned, so null means the creation did
        /// not succeed.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ArchiveMailboxModel AddArchiveMailbox(ArchiveMailboxModel mailboxDetail)
        {
            // The body is an anonymous object with only MailboxId and ArchiveName, so other
            // properties of the model are not sent. The ternary runs the POST first, so the
            // archive returned comes from the second call, not from the input model. A null
            // mailboxDetail throws NullReferenceException before any request is made.
            return Change(HttpMethod.Post, GetAllExgMailboxsRoute + "/" + mailboxDetail.MailboxId + "/archive-mailbox", new { mailboxDetail.MailboxId, mailboxDetail.ArchiveName }).IsSuccessful ? GetExgArchiveMailboxById(mailboxDetail.MailboxId).Data : null;
        }

        /// <summary>
        /// The search model is not read and the list result is null, so a caller must not enumerate
        /// it without a null check.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ArchiveMailboxesModel GetAllArchiveMailboxes(ArchiveMailboxSearchModel searchDetail)
        {
            return null;
        }

        /// <summary>
        /// The archive model is not read; a null status comes back.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public StatusModel UpdateArchiveMailbox(ArchiveMailboxModel mailboxDetail)
        {
            return null;
        }

        /// <summary>
        /// The model is not read, so it does not matter which state it asks for; the result is
        /// null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public StatusModel EnDisbaleArchiveMailbox(ArchiveMailboxModel mailboxDetail)
        {
            return null;
        }

        /// <summary>
        /// Returns null for every id, so a caller building an edit form from it has no data to fill
        /// in.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public UpdateUserMailboxGeneralPropertiesModel GetUserMailboxGeneralPropertiesDetail(int exgMailboxId)
        {
            return null;
        }

        /// <summary>
        /// The mailboxId is not read; null is returned.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public UserMailboxAdvancedPropertiesModel GetUserMailboxAdvancedPropertiesDetails(int mailboxId)
        {
            return null;
        }

        /// <summary>
        /// Sends the whole model with PUT to the mailbox's general-properties path and hands back
        /// whatever status Change produces, without inspecting it; the caller decides what a failed
        /// status means.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public StatusModel UpdateUserMailboxGeneralProperties(UpdateUserMailboxGeneralPropertiesModel exgMailboxDetail)
        {
            // The same model, MailboxId included, is also passed as the body; id 7 gives
            // exchange/mailboxes/7/general-properties with the default prefix. A null model throws
            // NullReferenceException while the path is built.
            return Change(HttpMethod.Put, GetAllExgMailboxsRoute + "/" + exgMailboxDetail.MailboxId + "/general-properties", exgMailboxDetail);
        }      

        /// <summary>
        /// Same shape as the general update, differing only in the advanced-properties tail; if the
        /// path scheme changes, both methods need the same edit.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public StatusModel UpdateUserMailboxAdvancedProperties(UserMailboxAdvancedPropertiesModel exgMailboxDetail)
        {
            return Change(HttpMethod.Put, GetAllExgMailboxsRoute + "/" + exgMailboxDetail.MailboxId + "/advanced-properties", exgMailboxDetail);
        }

        /// <summary>
        /// The retention settings are not read; the status is null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public StatusModel UpdateRetentionPolicySettings(ExchangeRetentionPolicySettingModel exgMailboxDetail)
        {
            return null;
        }

        /// <summary>
        /// The password model is not read and nothing is sent; the status returned is null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public StatusModel ChangeUserMailboxPassword(UserMailboxPasswordModel exgMailboxDetail)
        {
            return null;
        }

        /// <summary>
        /// Any userMailboxId gives a null address list.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public UserMailboxEmailAddressesModel GetUserMailboxEmailAddresses(int userMailboxId)
        {
            return null;
        }

        /// <summary>
        /// The address model is not read; null status.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public StatusModel AddUserMailboxEmailAddresses(UserMailboxEmailAddressModel mailboxDetail)
        {
            return null;
        }

        /// <summary>
        /// Nothing is removed and the status is null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public StatusModel DeleteUserMailboxEmailAddresses(UserMailboxEmailAddressModel mailboxDetail)
        {
            return null;
        }

        /// <summary>
        /// The primary address is not changed; the caller receives null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public StatusModel SetUserMailboxPrimaryEmailAddresses(UserMailboxEmailAddressModel mailboxDetail)
        {
            return null;
        }

        /// <summary>
        /// Returns null rather than an empty recipients model, so callers must check for null
        /// before reading recipients.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ExchangeRecipientsModel GetUserMailboxSendOnBehalfUser(int mailboxId)
        {
            return null;
        }

        /// <summary>
        /// The recipients model is not read; null status.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public StatusModel DeleteUserMailboxSendOnBehalfUsers(ExchangeRecipientsModel mailboxDetail)
        {
            return null;
        }

        /// <summary>
        /// Nothing is added; the status is null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public StatusModel AddUserMailboxSendOnBehalfUsers(ExchangeRecipientsModel mailboxDetail)
        {
            return null;
        }

        /// <summary>
        /// The recipients model is ignored; null status.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public StatusModel DeleteUserMailboxAcceptedSenders(ExchangeRecipientsModel mailboxDetail)
        {
            return null;
        }

        /// <summary>
        /// No senders are added; null is returned.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public StatusModel AddUserMailboxAcceptedSenders(ExchangeRecipientsModel mailboxDetail)
        {
            return null;
        }

        /// <summary>
        /// Null for every mailbox id, not an empty list.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ExchangeRecipientsModel GetUserMailboxAcceptedSenders(int mailboxId)
        {
            return null;
        }

        /// <summary>
        /// The model is not read; null status.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public StatusModel DeleteUserMailboxRejectedSenders(ExchangeRecipientsModel mailboxDetail)
        {
            return null;
        }

        /// <summary>
        /// Nothing is sent; the status is null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public StatusModel AddUserMailboxRejectedSenders(ExchangeRecipientsModel mailboxDetail)
        {
            return null;
        }

        /// <summary>
        /// Returns null for any id.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ExchangeRecipientsModel GetUserMailboxRejectedSenders(int mailboxId)
        {
            return null;
        }

        /// <summary>
        /// No permission list is fetched; the result is null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ExchangeRecipientsModel GetUserMailboxSendAsPermission(int mailboxId)
        {
            return null;
        }

        /// <summary>
        /// The model is not read; null status.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public StatusModel DeleteUserMailboxSendAsPermission(ExchangeRecipientsModel mailboxDetail)
        {
            return null;
        }

        /// <summary>
        /// No permission is granted; null is returned.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public StatusModel AddUserMailboxSendAsPermission(ExchangeRecipientsModel mailboxDetail)
        {
            return null;
        }

        /// <summary>
        /// Returns null for any id, never an empty recipients model.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ExchangeRecipientsModel GetUserMailboxFullAccessPermissions(int mailboxId)
        {
            return null;
        }

        /// <summary>
        /// The model is ignored; the status is null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public StatusModel DeleteUserMailboxFullAccessPermissions(ExchangeRecipientsModel mailboxDetail)
        {
            return null;
        }

        /// <summary>
        /// Nothing is sent; null status.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public StatusModel AddUserMailboxFullAccessPermissions(ExchangeRecipientsModel mailboxDetail)
        {
            return null;
        }

        /// <summary>
        /// The forward address model is not read; null status.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public StatusModel AddUserMailboxForwardEmailAddress(ExchangeForwardEmailModel mailboxDetail)
        {
            return null;
        }

        /// <summary>
        /// Null for every mailbox id.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ExchangeForwardEmailModel GetUserMailboxForwardEmailAddress(int mailboxId)
        {
            return null;
        }

        /// <summary>
        /// No statistics are read; the caller gets null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ExchangeMailboxStatsModel GetUserMailboxStats(int exgMailboxId)
        {
            return null;
        }

        /// <summary>
        /// Returns null whatever mailboxId is passed.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ExgMailboxLitigationHoldModel GetUserMailboxLitigationHold(int mailboxId)
        {
            return null;
        }

        /// <summary>
        /// The litigation model is not read; null status.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public StatusModel UpdateLitigationHold(ExgMailboxLitigationHoldModel litigationModel)
        {
            return null;
        }

        /// <summary>
        /// No list membership is read; the result is null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ExchangeRecipientsModel GetExchangeMailboxDistributionLists(int exgMailboxId)
        {
            return null;
        }

        /// <summary>
        /// The model is not read and nothing is added; null status.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public StatusModel AddUserMailboxToList(ExchangeRecipientsModel model)
        {
            return null;
        }

        /// <summary>
        /// Nothing is removed; the status is null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public StatusModel RemoveUserMailboxFromList(ExchangeRecipientsModel model)
        {
            return null;
        }

        /// <summary>
        /// The recipients model is not checked; the feasibility result is null, so a caller cannot
        /// tell feasible from infeasible entries.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ExchangeBulkUserListModel CheckBulkMailboxFeasibility(ExchangeRecipientsModel model)
        {
            return null;
        }

        /// <summary>
        /// The bulk input is not read and no mailboxes are created; null is returned.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ExgBulkMailboxModel AddExgBulkMailbox(ExgBulkMailboxesModel inputModel)
        {
            return null;
        }

        /// <summary>
        /// The bulk edit model is ignored; null status.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public StatusModel UpdateBulkExgMailbox(ExgEditBulkMailboxModel inputBulkMailboxModel)
        {
            return null;
        }

        /// <summary>
        /// Returns null for any mailbox id.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ExchangeMailboxOutOfOfficeModel GetMailboxAutoReplySettings(int mailboxId)
        {
            return null;
        }

        /// <summary>
        /// The out-of-office model is not read; null status.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public StatusModel SetMailboxAutoReplySettings(ExchangeMailboxOutOfOfficeModel outOfOfficeModel)
        {
            return null;
        }      

        /// <summary>
        /// No export request is created; the status is null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public StatusModel CreateExchangePstExportRequest(ExchangeMailboxExportRequestModel mailboxExportRequestModel)
        {
            return null;
        }

        /// <summary>
        /// Neither serverRoleId nor fixedGUID is read; the result is null for every pair.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ExchangeNetworkSharedPathModel GetNetworkSharedPathDetails(int serverRoleId, Guid fixedGUID)
        {
            return null;
        }

        /// <summary>
        /// No import request is created; null status.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public StatusModel CreateExchangePstImportRequest(ExchangeMailboxImportRequestModel mailboxImportRequestModel)
        {
            return null;
        }

        /// <summary>
        /// Both ids are ignored; the export status result is null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ExgMbExportReqStatModel GetExgMbExportReqStat(int serverRoleId, int mailboxId)
        {
            return null;
        }

        /// <summary>
        /// Both ids are ignored; the import status result is null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ExgMbImportReqStatModel GetExgMbImportReqStat(int serverRoleId, int mailboxId)
        {
            return null;
        }
        /// <summary>
        /// Neither the id nor pstRequestType is read; any request type string gives a null status.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public StatusModel CancelPSTRequest(int mailboxId, string pstRequestType)
        {
            return null;
        }
        /// <summary>
        /// The photo model is not read and is not returned either; the result is null, not the
        /// input.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ExchangeMailboxUserPhotoModel SetUserPhoto(ExchangeMailboxUserPhotoModel model)
        {
            return null;
        }

        /// <summary>
        /// Returns null for any id, so a caller has no photo data to display.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ExchangeMailboxUserPhotoModel GetUserPhoto(int mailboxId)
        {
            return null;
        }
        /// <summary>
        /// Nothing is removed; null status.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public StatusModel RemoveUserPhoto(int mailboxId)
        {
            return null;
        }
        /// <summary>
        /// Neither argument is read; any mailboxType string gives a null status.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public StatusModel ChangeMailboxType(int mailboxId, string mailboxType)
        {
            return null;
        }

        /// <summary>
        /// Null for every mailbox id.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ExchangeMailboxEmailSignatureModel GetEmailSignature(int mailboxId)
        {
            return null;
        }

        /// <summary>
        /// The signature model is not read; the caller receives null, not the model it passed.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ExchangeMailboxEmailSignatureModel SetEmailSignature(ExchangeMailboxEmailSignatureModel model)
        {
            return null;
        }

        /// <summary>
        /// The settings model is not read; null is returned in place of the updated settings.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ExgMailboxAccountSettingModel UpdatedMailboxAccountSettings(ExgMailboxAccountSettingModel model)
        {
            return null;
        }
        /// <summary>
        /// Returns null for any mailbox id.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ExgMailboxAccountSettingModel GetMailboxAccountSettings(int mailboxId)
        {
            return null;
        }

        /// <summary>
        /// The id is not read; the clean-up settings result is null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public PstCleanUpModel GetExgMbPstCleanUpSettings(int mailboxId)
        {
            return null;
        }

        /// <summary>
        /// Null for every mailbox id.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ExgMailboxOWAModel GetUserOWASettings(int mailboxId)
        {
            return null;
        }

        /// <summary>
        /// The OWA model is not read; null status.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public StatusModel UpdateUserOWASettings(ExgMailboxOWAModel exgMailboxOWADetail)
        {
            return null;
        }

        /// <summary>
        /// The search model is ignored; the policy list is null, so callers must not enumerate it
        /// without a check.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public OWAMailboxPolicyListModel GetAllOWAMailboxPolicies(ExchangePolicySearchModel searchDetail)
        {
            return null;
        }

        /// <summary>
        /// Neither serverRoleId nor policyName is read; any name, null included, yields null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public OWAMailboxPolicyModel GetOWAPolicySetting(int serverRoleId, string policyName)
        {
            return null;
        }

        #endregion
    }       
}
