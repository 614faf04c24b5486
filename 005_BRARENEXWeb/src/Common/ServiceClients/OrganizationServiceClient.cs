using BRARENEX.Common.Logging;
using BRARENEX.Web.Common.Constants;
using BRARENEX.Web.Common.Providers;
using BRARENEX.Web.Models.Exchange;
using BRARENEX.Web.Models.Organizations;
using BRARENEX.Web.Models.Shared;
using BRARENEX.Web.Models.SharePoint;
using OrganizationSearchModel = BRARENEX.Web.Models.Organizations.OrganizationSearchModel;

namespace BRARENEX.Web.Common.ServiceClients
{
    /// <summary>
    /// Organization calls; every method writes a debug log line before calling the service.
    /// </summary>
    public partial class OrganizationServiceClient : ServiceClientBase
    {
        public OrganizationsModel GetAllExchangeOrganizations(OrganizationSearchModel orgSearch)
        {
            // Concatenating "this" writes the class's ToString() into the log, which is the type
            // name unless overridden.
            LogHelper.Debug("Invoked GetAllExchangeOrganizations method in" + this + " class");
            return GetDetails<OrganizationsModel, OrganizationsModel>("Organization/GetExchangeOrganizations", orgSearch);
        }

        public OrganizationModel AddOrganizations(OrganizationModel orgData)
        {
            LogHelper.Debug("Invoked AddOrganizations method in" + this + " class");
            return GetDetails<OrganizationsModel, OrganizationModel>("Organization/AddOrganizations", orgData);
        }

        public StatusModel DeleteOrganization(int organizationId)
        {
            LogHelper.Debug("Invoked DeleteOrganization method in" + this + " class");
            return GetDetails<OrganizationsModel, StatusModel>("Organization/DeleteOrganization?organizationId=" + organizationId);
        }

        public OrganizationModel GetExchangeOrganizationsDetail(int organizationId)
        {
            LogHelper.Debug("Invoked GetExchangeOrganizationsDetail method in" + this + " class");
            // Reads the session value twice, and a missing value becomes an empty string, so the
            // query still carries "tenantDomain=" with no value.
            string tenantDomain =
                SessionProvider.Session.GetSessionValue(ViewConstants.HostedorgDomianName) != null
                    ? SessionProvider.Session.GetSessionValue(ViewConstants.HostedorgDomianName).ToString()
                    : string.Empty;
            string organization =
               SessionProvider.Session.GetSessionValue(ViewConstants.OrganizationName) != null
                   ? SessionProvider.Session.GetSessionValue(ViewConstants.OrganizationName).ToString()
                   : string.Empty;
            // Session values are appended without URL encoding, so a name containing '&' or '='
            // would split the query.
            return GetDetails<OrganizationModel, OrganizationModel>("Organization/GetExchangeOrganizationsDetail?organizationId=" + organizationId + "&tenantDomain=" + tenantDomain + "&organization=" + organization);
        }

        public ActiveDirectoryUsersListModel GetOrganizationADUsers(OrganizationAdUsersSearchModel orgUserSearch)
        {
            LogHelper.Debug("Invoked GetOrganizationADUsers method in" + this + " class");
            return GetDetails<OrganizationsModel, ActiveDirectoryUsersListModel>("Organization/GetOrganizationADUsers", orgUserSearch);
        }

        public ExchangeRecipientsModel GetOrganizationADGroups(ExchangeDistributionListSearchModel orgUserSearch)
        {
            LogHelper.Debug("Invoked GetOrganizationADGroups method in" + this + " class");
            return GetDetails<OrganizationsModel, ExchangeRecipientsModel>("Organization/GetOrganizationADGroups", orgUserSearch);
        }

        public SharePointOrganizationModel AddSharePointOrganization(SharePointOrganizationModel orgData)
        {
            LogHelper.Debug("Invoked AddSharePointOrganization method in" + this + " class");
            return GetDetails<SharePointOrganizationModel, SharePointOrganizationModel>("Organization/AddSharePointOrganization", orgData);
        }

        public OrganizationsModel GetAllHostedOrganizations(OrganizationSearchModel orgSearch)
        {
            LogHelper.Debug("Invoked GetAllHostedOrganizations method in" + this + " class");
            return GetDetails<OrganizationsModel, OrganizationsModel>("Organization/GetHostedOrganizations", orgSearch);
        }

        /// <summary>
        /// The parameter name is kept as spelled; the id is sent as "organizationId".
        /// </summary>
        public ExchangeRecipientsModel GetOrganizationExchangeUsers(int otganizationId)
        {
            LogHelper.Debug("Invoked GetOrganizationExchangeUsers method in" + this + " class");
            return GetDetails<OrganizationsModel, ExchangeRecipientsModel>(string.Concat(
                "Organization/GetOrganizationExchangeUsers?organizationId=", otganizationId));
        }

        public ImportOrganizationModel ImportOrganizations(ImportOrganizationModel orgData)
        {
            LogHelper.Debug("Invoked ImportOrganizations method in" + this + " class");
            return GetDetails<OrganizationsModel, ImportOrganizationModel>("Organization/ImportOrganizations", orgData);
        }

        public StatusModel TriggerOrganizationSync(int organizationId)
        {
            LogHelper.Debug("Invoked TriggerOrganizationSync method in" + this + " class");
            // Only starts a sync on the service; the returned status reflects that request.
            return GetDetails<OrganizationModel, StatusModel>("Organization/TriggerOrganizationSync?organizationId=" + organizationId);
        }

        public StatusModel TransferExgOrganization(OrganizationSearchModel search)
        {
            LogHelper.Debug("Invoked TransferExgOrganization method in" + this + " class");
            return GetDetails<OrganizationModel, StatusModel>("Organization/TransferExgOrganization", search);
        }
        public OrganizationSuffixesModel GetOrganizationSuffixes(OrganizationSuffixSearchModel input)
        {
            LogHelper.Debug("Invoked GetOrganizationSuffixes method in" + this + " class");
            return GetDetails<OrganizationSuffixSearchModel, OrganizationSuffixesModel>("Organization/GetOrganizationSuffixes", input);
        }
        public StatusModel AddOrganizationSuffixes(OrganizationSuffixSearchModel input)
        {
            LogHelper.Debug("Invoked AddOrganizationSuffixes method in" + this + " class");
            return GetDetails<OrganizationSuffixSearchModel, StatusModel>("Organization/AddOrganizationSuffixes", input);
        }
        public StatusModel DeleteOrganizationSuffix(OrganizationSuffixSearchModel input)
        {
            LogHelper.Debug("Invoked DeleteOrganizationSuffix method in" + this + " class");
            return GetDetails<OrganizationSuffixSearchModel, StatusModel>("Organization/DeleteOrganizationSuffix", input);
        }

        /// <summary>
        /// The log text names GetHostedOrganizationStats, so search logs for that name and not for
        /// this method's own name.
        /// </summary>
        public OrganizationStatsModel GetOrganizationStats(int orgId)
        {
            LogHelper.Debug("Invoked GetHostedOrganizationStats method in" + this + " class");
            // The query key here is "orgId", not "organizationId" as in the other calls.
            return GetDetails<OrganizationStatsModel, OrganizationStatsModel>(string.Concat("Organization/GetOrganizationStats?orgId=", orgId));
        }

        public StatusModel AssignUserOrganizations(UserAssignedOrganizationsModel userAssignedOrganizations)
        {
            LogHelper.Debug("Invoked AssignUserOrganizations method in" + this + " class");
            return GetDetails<OrganizationStatsModel, StatusModel>("Organization/AssignUserOrganizations", userAssignedOrganizations);
        }
        public UserOrganizationsListModel GetUserAssignedOrganizations(int userId)
        {
            LogHelper.Debug("Invoked GetUserAssignedOrganizations method in" + this + " class");
            return GetDetails<UserOrganizationsListModel, UserOrganizationsListModel>("Organization/GetUserAssignedOrganizations?userId=" + userId);
        }

        public ListObjectDetailsModel IsListObjectModeEnabled(int organizationId)
        {
            LogHelper.Debug("Invoked IsListObjectModeEnabled method in" + this + " class");
            return GetDetails<OrganizationsModel, ListObjectDetailsModel>("Organization/IsListObjectModeEnabled?organizationId=" + organizationId);
        }

        public StatusModel ToggleListObjectMode(ListObjectDetailsModel listObjectDetails)
        {
            LogHelper.Debug("Invoked ToggleListObjectMode method in" + this + " class");
            return GetDetails<OrganizationsModel, StatusModel>("Organization/ToggleListObjectMode", listObjectDetails);
        }

        /// <summary>
        /// The log text says GetSuperOrganizations, so search logs for that name.
        /// </summary>
        public UserOrganizationsListModel GetUserAssignedSubOu(int organizationId)
        {
            LogHelper.Debug("Invoked GetSuperOrganizations method in" + this + " class");
            // The id is sent both in the query string and as the request body.
            return GetDetails<UserAssignedOrganizationsModel, UserOrganizationsListModel>("Organization/GetUserAssignedSubOu?organizationId=" + organizationId, organizationId);
        }

        public UserProfileDefaultsTemplateModel GetOrganizationProfileTemplate(int organizationId)
        {
            LogHelper.Debug("Invoked GetOrganizationProfileTemplate method in" + this + " class");

            return
                GetDetails<OrganizationModel, UserProfileDefaultsTemplateModel>(
                    "Organization/GetOrganizationProfileTemplate?organizationId=" + organizationId);
        }
    }
}
