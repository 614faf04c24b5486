/*
 * Client for the API's organization routes: Exchange and SharePoint organizations, their directory
 * users and groups, suffixes, statistics, user assignments, list-object mode and profile
 * templates. Each method writes one debug line and then makes one GetDetails call. The string
 * passed to that call starts with the HTTP verb and then the route, with ids joined into the route
 * and search or data models passed as the second argument. Of these methods, only
 * GetExchangeOrganizationsDetail reads shared state: the session's hosted domain name and
 * organization name.
 */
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
    public partial class OrganizationServiceClient : ServiceClientBase
    {
        public OrganizationsModel GetAllExchangeOrganizations(OrganizationSearchModel orgSearch)
        {
            // Each method here opens with a debug line like this one, and the instance is joined
            // into the text through its ToString.
            LogHelper.Debug("Invoked GetAllExchangeOrganizations method in" + this + " class");
            // The search model is the second argument, so its filters go with the GET and no id is
            // placed in the route.
            return GetDetails<OrganizationsModel, OrganizationsModel>("GET organizations/exchange", orgSearch);
        }

        public OrganizationModel AddOrganizations(OrganizationModel orgData)
        {
            LogHelper.Debug("Invoked AddOrganizations method in" + this + " class");
            // The new organization's data is POSTed, and the answer is read as an
            // OrganizationModel.
            return GetDetails<OrganizationsModel, OrganizationModel>("POST organizations/exchange", orgData);
        }

        public StatusModel DeleteOrganization(int organizationId)
        {
            LogHelper.Debug("Invoked DeleteOrganization method in" + this + " class");
            // The id sits between "organizations/" and "/exchange", so 5 gives "DELETE
            // organizations/5/exchange"; no model is sent.
            return GetDetails<OrganizationsModel, StatusModel>("DELETE organizations/" + organizationId + "/exchange");
        }

        public OrganizationModel GetExchangeOrganizationsDetail(int organizationId)
        {
            LogHelper.Debug("Invoked GetExchangeOrganizationsDetail method in" + this + " class");
            // Each session value is read twice, once for the null check and once for ToString, and
            // a missing value becomes an empty string instead of null.
            string tenantDomain =
                SessionProvider.Session.GetSessionValue(ViewConstants.HostedorgDomianName) != null
                    ? SessionProvider.Session.GetSessionValue(ViewConstants.HostedorgDomianName).ToString()
                    : string.Empty;
            string organization =
               SessionProvider.Session.GetSessionValue(ViewConstants.OrganizationName) != null
                   ? SessionProvider.Session.GetSessionValue(ViewConstants.OrganizationName).ToString()
                   : string.Empty;
            // Both values are appended to the query unencoded, so with id 7, no hosted domain and
            // organization name org1, the call is "GET
            // organizations/7?tenantDomain=&organization=org1".
            return GetDetails<OrganizationModel, OrganizationModel>("GET organizations/" + organizationId + "?tenantDomain=" + tenantDomain + "&organization=" + organization);
        }

        public ActiveDirectoryUsersListModel GetOrganizationADUsers(OrganizationAdUsersSearchModel orgUserSearch)
        {
            LogHelper.Debug("Invoked GetOrganizationADUsers method in" + this + " class");
            // The organization id is copied from the search model into the route, and the whole
            // model is sent as well.
            return GetDetails<OrganizationsModel, ActiveDirectoryUsersListModel>("GET organizations/" + orgUserSearch.OrganizationId + "/existing-users", orgUserSearch);
        }

        public ExchangeRecipientsModel GetOrganizationADGroups(ExchangeDistributionListSearchModel orgUserSearch)
        {
            LogHelper.Debug("Invoked GetOrganizationADGroups method in" + this + " class");
            // This has the same shape as the users call above, but it uses the groups route and
            // answers recipients.
            return GetDetails<OrganizationsModel, ExchangeRecipientsModel>("GET organizations/" + orgUserSearch.OrganizationId + "/groups", orgUserSearch);
        }

        public SharePointOrganizationModel AddSharePointOrganization(SharePointOrganizationModel orgData)
        {
            LogHelper.Debug("Invoked AddSharePointOrganization method in" + this + " class");
            // SharePoint organizations are created through their own route, apart from the
            // Exchange one.
            return GetDetails<SharePointOrganizationModel, SharePointOrganizationModel>("POST organizations/sharepoint", orgData);
        }

        public OrganizationsModel GetAllHostedOrganizations(OrganizationSearchModel orgSearch)
        {
            LogHelper.Debug("Invoked GetAllHostedOrganizations method in" + this + " class");
            // Unlike the Exchange list, this route has no suffix after "organizations", but it is
            // filtered by the same search model type.
            return GetDetails<OrganizationsModel, OrganizationsModel>("GET organizations", orgSearch);
        }

        public ExchangeRecipientsModel GetOrganizationExchangeUsers(int otganizationId)
        {
            LogHelper.Debug("Invoked GetOrganizationExchangeUsers method in" + this + " class");
            // string.Concat formats the int, so id 12 gives "GET
            // organizations/12/exchange/mailboxes".
            return GetDetails<OrganizationsModel, ExchangeRecipientsModel>(string.Concat(
                "GET organizations/", otganizationId, "/exchange/mailboxes"));
        }

        public ImportOrganizationModel ImportOrganizations(ImportOrganizationModel orgData)
        {
            LogHelper.Debug("Invoked ImportOrganizations method in" + this + " class");
            return GetDetails<OrganizationsModel, ImportOrganizationModel>("POST organizations/import", orgData);
        }

        public StatusModel TriggerOrganizationSync(int organizationId)
        {
            LogHelper.Debug("Invoked TriggerOrganizationSync method in" + this + " class");
            // Only the id is sent, in the route, and the answer is a status, not the organization.
            return GetDetails<OrganizationModel, StatusModel>("PUT organizations/" + organizationId + "/trigger-sync");
        }

        public StatusModel TransferExgOrganization(OrganizationSearchModel search)
        {
            LogHelper.Debug("Invoked TransferExgOrganization method in" + this + " class");
            // The transfer takes all its parameters from the search model; the route holds no id.
            return GetDetails<OrganizationModel, StatusModel>("PUT organizations/exchange/transfer", search);
        }
        public OrganizationSuffixesModel GetOrganizationSuffixes(OrganizationSuffixSearchModel input)
        {
            LogHelper.Debug("Invoked GetOrganizationSuffixes method in" + this + " class");
            // The three suffix calls share the route organizations/{id}/suffixes and differ only
            // by verb (GET, PUT, DELETE); each sends the whole input model along with the id taken
            // from it.
            return GetDetails<OrganizationSuffixSearchModel, OrganizationSuffixesModel>("GET organizations/" + input.OrganizationId + "/suffixes", input);
        }
        public StatusModel AddOrganizationSuffixes(OrganizationSuffixSearchModel input)
        {
            LogHelper.Debug("Invoked AddOrganizationSuffixes method in" + this + " class");
            return GetDetails<OrganizationSuffixSearchModel, StatusModel>("PUT organizations/" + input.OrganizationId + "/suffixes", input);
        }
        public StatusModel DeleteOrganizationSuffix(OrganizationSuffixSearchModel input)
        {
            LogHelper.Debug("Invoked DeleteOrganizationSuffix method in" + this + " class");
            // The route holds only the organization id, so which suffix goes must be carried in
            // the model that is sent.
            return GetDetails<OrganizationSuffixSearchModel, StatusModel>("DELETE organizations/" + input.OrganizationId + "/suffixes", input);
        }

        public OrganizationStatsModel GetOrganizationStats(int orgId)
        {
            // The debug text names GetHostedOrganizationStats, not this method, so log searches
            // must use that text.
            LogHelper.Debug("Invoked GetHostedOrganizationStats method in" + this + " class");
            return GetDetails<OrganizationStatsModel, OrganizationStatsModel>(string.Concat("GET organizations/", orgId, "/stats"));
        }

        public StatusModel AssignUserOrganizations(UserAssignedOrganizationsModel userAssignedOrganizations)
        {
            LogHelper.Debug("Invoked AssignUserOrganizations method in" + this + " class");
            // Assignments are POSTed as one model, while the matching read below takes the user id
            // in the route.
            return GetDetails<OrganizationStatsModel, StatusModel>("POST organizations/exchange/assign-organizations", userAssignedOrganizations);
        }
        public UserOrganizationsListModel GetUserAssignedOrganizations(int userId)
        {
            LogHelper.Debug("Invoked GetUserAssignedOrganizations method in" + this + " class");
            return GetDetails<UserOrganizationsListModel, UserOrganizationsListModel>("GET organizations/exchange/assign-organizations/" + userId);
        }

        public ListObjectDetailsModel IsListObjectModeEnabled(int organizationId)
        {
            LogHelper.Debug("Invoked IsListObjectModeEnabled method in" + this + " class");
            // GET and PUT share the list-object route, and the PUT takes its id from the model it
            // also sends.
            return GetDetails<OrganizationsModel, ListObjectDetailsModel>("GET organizations/" + organizationId + "/list-object");
        }

        public StatusModel ToggleListObjectMode(ListObjectDetailsModel listObjectDetails)
        {
            LogHelper.Debug("Invoked ToggleListObjectMode method in" + this + " class");
            return GetDetails<OrganizationsModel, StatusModel>("PUT organizations/" + listObjectDetails.OrganizationId + "/list-object", listObjectDetails);
        }

        public UserOrganizationsListModel GetUserAssignedSubOu(int organizationId)
        {
            // The debug text names GetSuperOrganizations, and the bare int organizationId is
            // passed as the second argument as well as sitting in the route.
            LogHelper.Debug("Invoked GetSuperOrganizations method in" + this + " class");
            return GetDetails<UserAssignedOrganizationsModel, UserOrganizationsListModel>("GET organizations/" + organizationId + "/sub-admin-ou", organizationId);
        }

        public UserProfileDefaultsTemplateModel GetOrganizationProfileTemplate(int organizationId)
        {
            LogHelper.Debug("Invoked GetOrganizationProfileTemplate method in" + this + " class");

            // The template is read by organization id alone, and no model is sent.
            return
                GetDetails<OrganizationModel, UserProfileDefaultsTemplateModel>(
                    "GET organizations/" + organizationId + "/profile-template");
        }
    }
}
