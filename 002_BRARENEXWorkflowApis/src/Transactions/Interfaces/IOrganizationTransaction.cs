/*
 * Declares the organization operations of the workflow API across Exchange, Office 365,
 * SharePoint, Skype and Active Directory tenants. It covers creating, importing, deleting and
 * transferring organizations, and reading their details, users and groups. It also covers offers,
 * customer agreements, domain suffixes, list-object mode and sync settings. Two call styles sit
 * side by side: forms that take DTOs plus a ServerRoleDto for the target role, and forms that take
 * an apiUserId for the acting user. Results come back as DTOs, as StatusDto for actions, or in a
 * few reads as DAL entities. Many names are overloaded on int parameters, so argument order
 * decides which member a call binds to.
 */
using BRARENEX.Workflow.Apis.Models.Exchange;
using BRARENEX.Workflow.Apis.Models.ExchangeServer;
using BRARENEX.Workflow.Apis.Models.Office365;
using BRARENEX.Workflow.Apis.Models.Office365Skype;
using BRARENEX.Workflow.Apis.Models.Organization;
using BRARENEX.Workflow.Apis.Models.ServerRoles;
using BRARENEX.Workflow.Apis.Models.Shared;
using BRARENEX.Workflow.Apis.Models.SharePoint;
using BRARENEX.Workflow.Apis.Models.ActiveDirectory;
using System.Collections.Generic;
using BRARENEX.Workflow.Apis.Models.ClusterConfigurations;
using BRARENEX.Workflow.Apis.Models.UserProfile;

namespace BRARENEX.Workflow.Apis.Transactions.Interfaces
{
    public interface IOrganizationTransaction
    {
        /// <summary>
        /// Search over organizations driven by OrganizationSearchDto alone, with no acting user;
        /// GetOrganizationsByFilter is the form that adds an apiUserId.
        /// </summary>
        OrganizationsDto GetAllOrganizations(OrganizationSearchDto orgSearch);

        /// <summary>
        /// Callers that leave out isAdmin pass true, so a non-admin add must pass false explicitly;
        /// the ServerRoleDto names the server role the organization goes on.
        /// </summary>
        OrganizationDto AddVirtualOrganization(OrganizationDto orgInfo, ServerRoleDto serverRoleDetails, bool isAdmin = true);

        StatusDto DeleteVirtualOrganization(OrganizationDto organizationDetails);

        /// <summary>
        /// The existence check is answered as a StatusDto, not a bool, and is keyed by the whole
        /// OrganizationDto rather than an id.
        /// </summary>
        StatusDto CheckVirtualOrganizationExistence(OrganizationDto organizationDetails);

        /// <summary>
        /// GetOrganizationDetails has three overloads: (organizationId), (organizationId, roleName)
        /// and (apiUserId, organizationId); a call with two ints binds to the last, so passing the
        /// id first still compiles but reads the wrong pair.
        /// </summary>
        OrganizationDto GetOrganizationDetails(int organizationId);

        /// <summary>The organization of that id (the distribution-list routes); null when there is none.</summary>
        OrganizationDto GetOrganizationById(int organizationId);
        /// <summary>The organization on the server role, with the address and service account of the server holding the role.</summary>
        OrganizationDto GetOrganizationByOFSId(int organizationId, int serverRoleId);
        /// <summary>
        /// This member and the next return types from BRARENEX.Workflow.Dto, written fully
        /// qualified because that namespace is not imported here.
        /// </summary>
        BRARENEX.Workflow.Dto.OrgAutoDiscoverSettingsDto GetOrgAutoDiscoverSettings(int organizationId);
        /// <summary>
        /// Both parameters are ints, server role type first and server role id second, so a swap
        /// compiles unnoticed.
        /// </summary>
        BRARENEX.Workflow.Dto.MailboxServerRecordsDto GetMailboxServerRecords(int serverRoleType, int serverRoleId);

        /// <summary>The organization of that system name; null when there is none.</summary>
        OrganizationDto GetOrganizationByName(string organizationName);

        /// <summary>The organization's row, null when there is none.</summary>
        BRARENEX.DAL.Entities.Organization GetById(int organizationId);

        /// <summary>The first organization that a host administrator owns.</summary>
        BRARENEX.DAL.Entities.Organization GetAdminOrganization();

        /// <summary>The organization with the server of its role (CurrentExchangeServerId), null when there is none.</summary>
        OrganizationDto GetOrganization(Exchange.Args.GetOrganizationArgsDto args);

        /// <summary>
        /// The id-only overload of GetOrganization, beside the args-based form above.
        /// </summary>
        OrganizationDto GetOrganization(int organizationId);

        /// <summary>Whether the organization's owner may take one more of the service (a provider's resources) within its quota.</summary>
        bool HasServicePlanQuotaAvail(int organizationId, string service);

        /// <summary>
        /// The form with no acting user; an overload that also takes apiUserId returns the same
        /// StatusDto.
        /// </summary>
        StatusDto AssignUserOrganizations(UserAssignedOrganizationsDto input);

        /// <summary>
        /// orgId is optional and is 0 when left out.
        /// </summary>
        UserOrganizationsListDto GetUserAssignedOrganizations(int userId, int orgId = 0);

        OrganizationDto GetOrganizationDetails(int organizationId, string roleName);

        /// <summary>
        /// Reads by server role id and organization name (parameter spelled orgnizationName); the
        /// overload taking organizationId, apiUserId and a search DTO returns
        /// ActiveDirectoryUsersListDto instead.
        /// </summary>
        ExchangeRecipientListDto GetOrganizationADUsers(int serverRoleId, string orgnizationName);

        /// <summary>
        /// Five ints in a row, in the order serverRoleId, orgnizationId, adTrustId,
        /// sharepointSiteId, apiUserId; any swap still compiles.
        /// </summary>
        ActiveDirectoryUsersListDto GetExistingOrganizationUsers(int serverRoleId, int orgnizationId, int adTrustId, int sharepointSiteId, int apiUserId);

        /// <summary>
        /// The overload taking organizationId, apiUserId and a searchKey string returns the same
        /// list type.
        /// </summary>
        ExchangeRecipientListDto GetOrganizationADGroups(OrganizationExistingRecipientsDto recipientsDto);

        /// <summary>
        /// The delete driven by OrganizationDeleteDto; DeleteExchangeOrganization(int, int) is the
        /// id-and-caller form.
        /// </summary>
        StatusDto DeleteExchangeOrganization(OrganizationDeleteDto orgDelDto);

        /// <summary>
        /// The Office 365 add has no isAdmin parameter, unlike the Exchange, SharePoint and Skype
        /// adds.
        /// </summary>
        O365OrganizationDto AddOffice365Organization(O365OrganizationDto orgInfo, ServerRoleDto serverRoleDetails);

        O365OrganizationsDto GetAllO365Organizations(O365OrganizationSearchDto orgSearch);

        /// <summary>
        /// Takes the organization id and acting user directly, while the SharePoint, Skype and
        /// Active Directory deletes here take an OrganizationDeleteDto.
        /// </summary>
        StatusDto DeleteOffice365Organization(int organizationId, int apiUserId);

        O365OrganizationDto GetO365OrganizationDetails(int organizationId);

        /// <summary>
        /// Connectivity is tested against serverIp together with Office365ServerRole details, not a
        /// stored role id.
        /// </summary>
        StatusDto CheckOffice365Connectivity(string serverIp, Office365ServerRole serverDetails);

        ActiveSyncPoliciesDto GetOrganizationAllActiveSyncPolicies(int organizationId);

        ExchangePfMailboxesDto GetAllOffice365OrganizationPfMailboxes(Office365PfMailboxSearchDto o365PfMailboxSearchDto);

        /// <summary>
        /// As with the Exchange and Skype adds, isAdmin is true when omitted.
        /// </summary>
        SharePointOrganizationDto AddSharePointOrganization(SharePointOrganizationDto orgInfo, ServerRoleDto serverRoleDetails, bool isAdmin = true);

        StatusDto DeleteSharePointOrganization(OrganizationDeleteDto orgDelDto);

        SharePointSiteDto ImportSharePointOrganization(SharePointSiteDto orgInfo, ServerRoleDto serverRoleDetails);

        SkypeOrganizationDto AddSkypeOrganization(SkypeOrganizationDto orgInfo, ServerRoleDto serverRoleDetails, bool isAdmin = true);

        ImportSkypeOrganizationDto ImportSkypeOrganization(ImportSkypeOrganizationDto orgInfo, ServerRoleDto serverRoleDetails);

        ActiveDirectoryOrganizationDto AddActiveDirectoryOrganization(ActiveDirectoryOrganizationDto orgInfo, ServerRoleDto serverRoleDetails);

        StatusDto DeleteSkypeOrganization(OrganizationDeleteDto orgDelDto);

        /// <summary>
        /// Offers are keyed by a category string plus a server role id; UpdateOffersBillingCycle
        /// takes the same pair.
        /// </summary>
        Office365OffersDto GetOffice365Offers(string category, int serverRoleId);

        /// <summary>
        /// Takes the whole offer list yet returns a single Office365OfferDto.
        /// </summary>
        Office365OfferDto AddUpdateOffice365Offers(Office365OffersDto offersList);
        StatusDto UpdateOffersBillingCycle(string category, int serverRoleId);

        /// <summary>
        /// An offer is named by its string offerId and scoped by ownerId.
        /// </summary>
        StatusDto DeleteOffice365Offers(string offerId, int ownerId);

        ExchangeRecipientListDto GetAllListsOfUserMailboxWithDetails(int serverRoleId, string organizationName, string OuPath);

        O365CustomerListDto GetAllO365Customers(GetO365CustomerDto customerDto);

        O365OrganizationDto ImportO365Customers(O365CustomerDto customerDto);

        /// <summary>
        /// confirmationHash is required; customerMSOLId may be left out.
        /// </summary>
        O365OrganizationDto AutoImportO365Customers(string confirmationHash, string customerMSOLId = "");

        Office365PartnerListDto GetPartners(int serverRoleId);

        Office365PartnerMpnProfileDto GetPartnerByMpnId(int serverRoleId, string mpnId);

        /// <summary>
        /// ImportOrganization has two overloads, this one with a ServerRoleDto and one with an
        /// apiUserId, differing only in the second parameter's type.
        /// </summary>
        ImportOrganizationDto ImportOrganization(ImportOrganizationDto orgInfo, ServerRoleDto serverRoleDetails);

        StatusDto DeleteActiveDirectoryOrganization(OrganizationDeleteDto orgDelDto);

        /// <summary>
        /// Takes no server role details, unlike AddActiveDirectoryOrganization.
        /// </summary>
        ActiveDirectorySubOrganizationDto AddActiveDirectorySubOrganization(ActiveDirectorySubOrganizationDto orgInfo);

        /// <summary>
        /// TransferO365Organization also has a five-argument overload where oldOwnerId and
        /// newOwnerId sit next to each other, so swapping them compiles unnoticed.
        /// </summary>
        TransferO365OrganizationResponseDto TransferO365Organization(int ownerId, O365OrganizationDto organizationDetails);

        TransferO365OrganizationResponseDto TransferExgOrganization(int newOwnerId, OrganizationDto organization);

        O365ResellerRelationshipUrlDto GetResellerRelationshipUrl(int serverRoleId);

        OrganizationDto GetExchangeOrganizationDetail(int organizationId, int ownerId);

        StatusDto AddOrgGenProfileDefaults(ProfileDefaultDto input);

        OrganizationDto GetSkypeOrganizationDetail(int organizationId);

        OrganizationDto GetSharePointOrganizationDetail(int organizationId);

        StatusDto SetCustomerAgreement(CustomerAgreementDto input, O365OrganizationDto orgDetails);

        CustomerAgreementDto GetCustomerAgreement(int organizationId);

        StatusDto UpdateCustomerAgreementInDb(CustomerAgreementDto inputDto);

        OrganizationOwnersDto GetOrganizationOwners(int organizationId);

        OrganizationSuffixesDto GetOrganizationSuffixes(int organizationId, string orgOuPath);

        StatusDto ImportActiveDirectoryOrganization(ImportADOrganizationDto orgInfo, ServerRoleDto serverRoleDetails);

        ExchangeOrganizationOffersReportsDto GetOrganizationOffersReport(int organizationId);

        /// <summary>
        /// Works on directory values passed as six strings (dc, rootOu, adAdmin, adAdminPwd,
        /// orgOuPath, orgSuffix) with no organization id, unlike DeleteOrganizationSuffix; the
        /// compiler cannot catch them out of order.
        /// </summary>
        StatusDto AddOrganizationSuffixes(string dc, string rootOu, string adAdmin, string adAdminPwd, string orgOuPath, string orgSuffix);

        /// <summary>
        /// Removes the listed AdObjectDto suffixes under orgOuPath of that organization.
        /// </summary>
        StatusDto DeleteOrganizationSuffix(int organizationId, string orgOuPath, List<AdObjectDto> orgSuffix);

        /// <summary>
        /// orgId is 0 when omitted.
        /// </summary>
        OrganizationStatsDto SyncOrganizationObjectsCount(int orgId = 0);

        /// <summary>
        /// Pairs with ToggleListObjectMode, one reading the ListObjectDetailsDto and the other
        /// writing it; both have apiUserId overloads further down.
        /// </summary>
        ListObjectDetailsDto IsListObjectModeEnabled(int orgId);

        StatusDto ToggleListObjectMode(ListObjectDetailsDto listObjectDetails);
        
        O365OrganizationDto AddOffice365NonCSPOrganization(O365OrganizationDto orgInfo);
        StatusDto EnableProvisioning(OrganizationCredentialsDto input);
        UserProfileSettingsTemplateDto GetOrganizationProfileTemplate(int organizationId);

        // The forms in which OrganizationsController calls the transaction; apiUserId is the caller.
        OrganizationsDto GetOrganizationsByFilter(int apiUserId, OrganizationSearchDto orgSearch);
        /// <summary>
        /// Parameter order here is (apiUserId, organizationId), the reverse of several members in
        /// this group that put the organization id first.
        /// </summary>
        OrganizationDto GetOrganizationDetails(int apiUserId, int organizationId);
        ImportOrganizationDto ImportOrganization(ImportOrganizationDto orgInfo, int apiUserId);
        /// <summary>
        /// Exchange, SharePoint, Skype and Active Directory each get a list, Save and Delete member
        /// in this group, every one ending with apiUserId.
        /// </summary>
        OrganizationDto SaveExchangeOrganization(OrganizationDto orgInfo, int apiUserId);
        StatusDto DeleteExchangeOrganization(int organizationId, int apiUserId);
        OrganizationsDto GetExchangeOrganizations(OrganizationSearchDto orgSearch, int apiUserId);
        StatusDto TransferExgOrganization(OrganizationSearchDto search, int apiUserId);
        StatusDto AssignUserOrganizations(UserAssignedOrganizationsDto input, int apiUserId);
        UserOrganizationsListDto GetUserOrganizations(int userId, int apiUserId);
        OrganizationsDto GetSharePointOrganizations(OrganizationSearchDto orgSearch, int apiUserId);
        SharePointOrganizationDto SaveSharePointOrganization(SharePointOrganizationDto orgInfo, int apiUserId);
        StatusDto DeleteSharePointOrganization(int organizationId, int apiUserId);
        OrganizationsDto GetSkypeOrganizations(OrganizationSearchDto orgSearch, int apiUserId);
        SkypeOrganizationDto SaveSkypeOrganization(SkypeOrganizationDto orgInfo, int apiUserId);
        StatusDto DeleteSkypeOrganization(int organizationId, int apiUserId);
        ActiveDirectoryUsersListDto GetOrganizationADUsers(int organizationId, int apiUserId, OrganizationAdUsersSearchDto search);
        ExchangeRecipientListDto GetOrganizationADGroups(int organizationId, int apiUserId, string searchKey);
        OrganizationsDto GetActiveDirectoryOrganizations(OrganizationSearchDto orgSearch, int apiUserId);
        ActiveDirectoryOrganizationDto SaveActiveDirectoryOrganization(ActiveDirectoryOrganizationDto orgInfo, int apiUserId);
        ActiveDirectorySubOrganizationDto SaveActiveDirectorySubOrganization(ActiveDirectorySubOrganizationDto orgInfo, int apiUserId);
        StatusDto DeleteActiveDirectoryOrganization(int organizationId, int apiUserId);
        StatusDto TriggerOrganizationSync(int organizationId, int apiUserId);
        StatusDto ImportADOrganization(ImportADOrganizationDto orgInfo, int apiUserId);
        /// <summary>
        /// The three domain-suffix members share the shape (apiUserId, organizationId,
        /// OrganizationSuffixSearchDto).
        /// </summary>
        OrganizationSuffixesDto GetOrganizationDomainSuffixList(int apiUserId, int organizationId, OrganizationSuffixSearchDto input);
        StatusDto AddOrganizationDomainSuffix(int apiUserId, int organizationId, OrganizationSuffixSearchDto input);
        StatusDto DeleteOrganizationDomainSuffix(int apiUserId, int organizationId, OrganizationSuffixSearchDto input);
        /// <summary>
        /// Overloads IsListObjectModeEnabled(int orgId) with an extra int in front for the acting
        /// user.
        /// </summary>
        ListObjectDetailsDto IsListObjectModeEnabled(int apiUserId, int organizationId);
        StatusDto ToggleListObjectMode(int apiUserId, ListObjectDetailsDto listObjectDetails);
        List<UserOrganizationsDto> GetUserAssignedSubOu(int organizationId, int apiUserId);
        UserProfileSettingsTemplateDto GetOrganizationProfileTemplate(int apiUserId, int organizationId);
        /// <summary>
        /// Filters and sorts travel as raw strings, with page and pageSize as ints.
        /// </summary>
        OrganizationsSyncDto GetExchangeOrganizationSettings(int apiUserId, string filters, string sorts, int page, int pageSize);
        OrganizationSyncDto GetExchangeOrganizationSyncDetails(int apiUserId, int organizationId);
        /// <summary>
        /// This member, UpdateResourceSyncStatus and UpdateADSyncStatus all take the same
        /// ExgUpdateOrganizationADSyncDto.
        /// </summary>
        StatusDto UpdateExchangeOrganizationSyncDetails(int apiUserId, int organizationId, ExgUpdateOrganizationADSyncDto input);
        StatusDto UpdateResourceSyncStatus(int apiUserId, int organizationId, ExgUpdateOrganizationADSyncDto input);
        StatusDto UpdateADSyncStatus(int apiUserId, int organizationId, ExgUpdateOrganizationADSyncDto input);
        /// <summary>
        /// Named as an update, yet it returns the OrganizationSyncDto rather than a StatusDto.
        /// </summary>
        OrganizationSyncDto UpdateMailboxDatabaseName(int apiUserId, int organizationId);

        // The forms O365OrganizationsController calls
        O365OrganizationsDto GetAllOrganizationsForO365(int? apiUserId, O365OrganizationSearchDto orgSearch);
        /// <summary>
        /// Returns a plain int rather than a DTO.
        /// </summary>
        int AddOrganizationSetting(OrganizationSettingsDto input);
        OrganizationSettingsDto GetOrganizationSettingByOrganizationId(int organizationId, BRARENEX.Common.Constants.OrganizationSearchType searchType);
        StatusDto DeleteOrganization(int organizationId);
        StatusDto TransferO365Organization(int organizationId, int oldOwnerId, int newOwnerId, string organizationCode, string newOrganizationCode);
        StatusDto AddUpdateCustomerAgreement(int organizationId, CustomerAgreementDto input);
        CustomerAgreementDto GetCustomerAgreementByOrganizationId(int organizationId);
        /// <summary>
        /// adProperties is typed object, so any value compiles; isStaging is the leading bool
        /// switch.
        /// </summary>
        StatusDto SetupO365ResellerOrganization(bool isStaging, int organizationId, string organizationCode, string tenantName, string email, string password, object adProperties);
        /// <summary>
        /// A third GetAllOrganizations overload, returning List&lt;OrganizationDto&gt; from
        /// apiUserId, ownerId and a search string.
        /// </summary>
        List<OrganizationDto> GetAllOrganizations(int apiUserId, int ownerId, string search);
        /// <summary>A location of the Skype users: a Skype (Lync) server role, by its id; null when there is none.</summary>
        Models.Skype.ReferencePointDto Getlocation(int locationId);
        /// <summary>Whether every address of the list (',' between them) is of one of the organization's accepted domains.</summary>
        bool CheckEmailContactDomain(int? organizationId, string emailAddresses);
        /// <summary>The search term as it searches within the user's lineage; the panel keeps no lineage, so it stays as given.</summary>
        string TranslateToLineageSearchTerm(string lineage, string searchTerm);
        // The Office 365 sync's reads (Office365ServicesTransaction).
        BRARENEX.DAL.Entities.ExchangeMailDomain GetProvisionDomainByDomain(string domainName, int apiUserId);
        /// <summary>
        /// Reads used by the Office 365 sync: organization ids as O365OrganizationDto,
        /// subscriptions per orgId, user profiles, and subscriptions expiring within renewDays.
        /// </summary>
        List<O365OrganizationDto> GetAllOrganizationIds();
        List<O365PlanSubscriptionDto> GetAllSubscriptionByOrgId(int orgId);
        List<PanelUserProfileDto> GetUserProfiles();
        /// <summary>
        /// Takes and returns nothing, so whatever it does shows only in stored state.
        /// </summary>
        void SetUserSettings();
        List<SubscriptionDto> GetSubscriptionsExpire(int renewDays);
        O365BookingDetailsDto GetO365BookingDetails(int orgId);
    }
}
