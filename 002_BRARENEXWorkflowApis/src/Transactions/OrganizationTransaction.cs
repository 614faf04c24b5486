/*
 * Keeps the Organization rows of every service type and, where a server is involved, drives that
 * server's agent as well. Public methods mostly funnel into a few helpers: List and Details filter
 * through Visible, Add and Record refuse a taken name and insert, Delete removes rows after an
 * optional server removal, and Change edits one row in a scope. OnServer and OnDirectory find the
 * server of a role and turn agent failures and exceptions into failed statuses. Most writes call
 * the server first and touch rows only on success. AddOffice365Organization instead records first
 * and deletes the row when no tenant can be made.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using BRARENEX.Common.Constants;
using BRARENEX.Common.Provisioning.Dtos;
using BRARENEX.Common.Provisioning.Dtos.ActiveDirectory;
using BRARENEX.Common.Provisioning.Dtos.Exchange;
using BRARENEX.DAL.Core;
using BRARENEX.DAL.Entities;
using BRARENEX.Provisioning.Endpoints.Interfaces;
using BRARENEX.Common.Provisioning.Dtos.Office365;
using BRARENEX.Workflow.Apis.Models.ActiveDirectory;
using BRARENEX.Workflow.Apis.Models.Exchange;
using BRARENEX.Workflow.Apis.Models.ExchangeServer;
using BRARENEX.Workflow.Apis.Models.Office365;
using BRARENEX.Workflow.Apis.Models.Office365Skype;
using BRARENEX.Workflow.Apis.Models.Organization;
using BRARENEX.Workflow.Apis.Models.ServerRoles;
using BRARENEX.Workflow.Apis.Models.SharePoint;
using BRARENEX.Workflow.Apis.Models.Shared;
using BRARENEX.Workflow.Apis.Models.UserProfile;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;
using static BRARENEX.Workflow.Apis.Transactions.OrganizationDirectory;

namespace BRARENEX.Workflow.Apis.Transactions
{
    /// <summary>
    /// Organizations (tenants) of each service, kept in the Organization rows: Exchange, SharePoint,
    /// Skype, Active Directory and Office 365. The directory, mail and Skype parts are made on the
    /// server that holds the organization's role (a ServerRoleSetting row) through its agent. A
    /// result's Code (and HttpStatus) is the HTTP status it answers with: 404 for an unknown
    /// organization, 409 for a name that is taken. What only the Office 365 partner service knows
    /// (customers, partners, connectivity) answers a failed status: the code base has no contract of
    /// that service.
    /// </summary>
    public class OrganizationTransaction : TransactionBase, IOrganizationTransaction
    {
        /// <summary>
        /// These names are stored in Organization.OrganizationType and compared exactly by List,
        /// Details, Taken, Delete and Transfer, so a row whose type text differs is invisible to
        /// the typed methods.
        /// </summary>
        public const string Exchange = "Exchange";
        public const string SharePoint = "SharePoint";
        public const string Skype = "Skype";
        public const string ActiveDirectory = "ActiveDirectory";
        public const string Office365 = "Office365";
        /// <summary>
        /// Message of every 404 for an unknown organization; some methods append the id.
        /// </summary>
        public const string OrganizationNotFound = "organization not found";
        /// <summary>
        /// Message of every partner-service method in the Office 365 region, all of which answer
        /// 502.
        /// </summary>
        public const string NoOffice365Service = "No Office 365 partner service: its contract is not in the code base";

        /// <summary>
        /// Not set by the constructor; the agent calls and the Office 365 tenant calls use it.
        /// </summary>
        public IEndpointsTransaction Endpoints { get; set; }

        public OrganizationTransaction(IErrorLogTransaction logger, string transectionName) : base(logger, transectionName)
        {
        }

        #region Organizations of every type

        /// <summary>
        /// apiUserId 0 makes Visible return every row, so this lists organizations of every type
        /// and owner, filtered only by orgSearch.
        /// </summary>
        public OrganizationsDto GetAllOrganizations(OrganizationSearchDto orgSearch) => List(null, orgSearch, 0);

        /// <summary>
        /// The same listing, limited to what apiUserId may see.
        /// </summary>
        public OrganizationsDto GetOrganizationsByFilter(int apiUserId, OrganizationSearchDto orgSearch) => List(null, orgSearch, apiUserId);

        /// <summary>
        /// Any type with no visibility limit; 404 when the id is unknown.
        /// </summary>
        public OrganizationDto GetOrganizationDetails(int organizationId) => Details(organizationId, null, 0);

        public Organization GetById(int organizationId) => OrganizationDirectory.Find(organizationId);

        /// <summary>The organization, with the address and service account of the server holding its role (the hybrid migration reads them).</summary>
        public OrganizationDto GetOrganizationById(int organizationId)
        {
            // The pair passed on comes from the same row, so GetOrganizationByOFSId, which needs
            // both to match, finds it. An unknown id gives null.
            var org = OrganizationDirectory.Find(organizationId);
            return org == null ? null : GetOrganizationByOFSId(org.Id, org.ServerRoleId);
        }

        public OrganizationDto GetOrganizationByName(string organizationName)
        {
            // Exact SystemName match with no type filter and no ordering, so when two rows share a
            // name the store decides which one is returned.
            var org = new UnitOfWork().Repository<Organization>().FirstOrDefault(x => x.SystemName == organizationName);
            return org == null ? null : ToDto(org);
        }

        public OrganizationDto GetOrganization(Exchange.Args.GetOrganizationArgsDto args)
        {
            var org = OrganizationDirectory.Find(args.OrganizationId);
            // An unknown id gives null, not a failed DTO.
            if (org == null)
            {
                return null;
            }
            var organization = ToDto(org);
            // The first server holding the organization's role becomes CurrentExchangeServerId; it
            // is 0 when no server holds the role.
            organization.CurrentExchangeServerId = new UnitOfWork().Repository<ServerRoleSetting>().Where(x => x.ServerRoleId == org.ServerRoleId).Select(x => x.ServerId).FirstOrDefault();
            return organization;
        }

        public OrganizationDto GetOrganization(int organizationId) => GetOrganization(new Exchange.Args.GetOrganizationArgsDto { OrganizationId = organizationId });

        /// <summary>Each resource link of the service's provider within the owner's quota (an owner holding no quota of it is not limited).</summary>
        public bool HasServicePlanQuotaAvail(int organizationId, string service)
        {
            var org = Find(organizationId);
            var uow = new UnitOfWork();
            // Resources whose Provider equals the service text, e.g. "Exchange".
            var resources = uow.Repository<CResource>().Where(x => x.Provider == service).Select(x => x.Id).ToList();
            // Only resources linked to a resource that has a Component are kept, each id once.
            var linked = uow.Repository<CResourceResource>().Where(x => resources.Contains(x.CResourceId) && x.Resource.Component != null).Select(x => x.CResourceId).Distinct().ToList();
            // An unknown organization gives false. With no linked resources All is true, so the
            // owner counts as having quota.
            return org != null && linked.All(id => IsQuotaOk(uow, org.OwnerId, id, "1", 0));
        }

        public Organization GetAdminOrganization()
        {
            var uow = new UnitOfWork();
            var hosts = uow.Repository<User>().Where(x => x.IsHost == true).Select(x => x.Id).ToList();
            // The organization with the lowest id whose owner is a host user; null when hosts own
            // none.
            return uow.Repository<Organization>().Where(x => hosts.Contains(x.OwnerId)).OrderBy(x => x.Id).FirstOrDefault();
        }

        public OrganizationDto GetOrganizationDetails(int organizationId, string roleName) => Details(organizationId, roleName, 0);

        public OrganizationDto GetOrganizationDetails(int apiUserId, int organizationId) => Details(organizationId, null, apiUserId);

        /// <summary>
        /// ownerId is passed as the visibility user, so the organization has to be visible to that
        /// owner.
        /// </summary>
        public OrganizationDto GetExchangeOrganizationDetail(int organizationId, int ownerId) => Details(organizationId, Exchange, ownerId);

        public OrganizationDto GetSkypeOrganizationDetail(int organizationId) => Details(organizationId, Skype, 0);

        public OrganizationDto GetSharePointOrganizationDetail(int organizationId) => Details(organizationId, SharePoint, 0);

        public OrganizationOwnersDto GetOrganizationOwners(int organizationId)
        {
            var org = Find(organizationId);
            if (org == null)
            {
                return Fail(new OrganizationOwnersDto { OrganizationId = organizationId }, HttpStatusCode.NotFound, OrganizationNotFound);
            }
            // The owner always comes first, followed by users assigned through UserOrganizations,
            // with the owner skipped if also assigned. E.g. owner 4 with assigned users 7 and 4
            // gives [4, 7].
            var owners = new List<int> { org.OwnerId };
            owners.AddRange(new UnitOfWork().Repository<UserOrganizations>().Where(x => x.OrganizationId == organizationId).Select(x => x.UserId).ToList().Where(x => x != org.OwnerId));
            return Ok(new OrganizationOwnersDto { OrganizationId = organizationId, OwnerIds = owners, IsO365Organization = org.OrganizationType == Office365 });
        }

        /// <summary>Hands the organization to the owner given in NewOwnerId.</summary>
        public StatusDto TransferExgOrganization(OrganizationSearchDto search, int apiUserId)
        {
            // ApiUserId decides through Visible whether the caller may see the organization;
            // NewOwnerId is the user it moves to.
            return TransferExgOrganization(search.NewOwnerId, new OrganizationDto { OrganizationId = search.OrganizationId, ApiUserId = apiUserId });
        }

        /// <summary>
        /// Only Exchange-type rows can move through this form, and only Office365-type rows through
        /// the next.
        /// </summary>
        public TransferO365OrganizationResponseDto TransferExgOrganization(int newOwnerId, OrganizationDto organization) =>
            Transfer(organization.OrganizationId, newOwnerId, Exchange, organization.ApiUserId);

        public TransferO365OrganizationResponseDto TransferO365Organization(int ownerId, O365OrganizationDto organizationDetails) =>
            Transfer(organizationDetails.OrganizationId, ownerId, Office365, organizationDetails.ApiUserId);

        /// <summary>
        /// apiUserId 0 passes the caller check in the overload below.
        /// </summary>
        public StatusDto AssignUserOrganizations(UserAssignedOrganizationsDto input) => AssignUserOrganizations(input, 0);

        /// <summary>Replaces the organizations (and the sub-OU in each) that the user may manage.</summary>
        public StatusDto AssignUserOrganizations(UserAssignedOrganizationsDto input, int apiUserId)
        {
            // && binds tighter than ||. The call is refused when a non-zero caller sees no
            // organization at all, or when the target user does not exist.
            if (!Visible(new UnitOfWork(), apiUserId).Any() && apiUserId != 0 || UserById(input.UserId) == null)
            {
                return Fail(new StatusDto(), HttpStatusCode.NotFound, "user not found");
            }
            // Ids from OrganizationIds and OrgDetail are merged, each kept once; null inputs count
            // as empty. E.g. [1, 2] with OrgDetail entries for 2 and 3 gives [1, 2, 3].
            var ids = (input.OrganizationIds ?? new int[0]).Union((input.OrgDetail ?? new List<OrganizationSubOu>()).Select(x => x.OrganizationId)).Distinct().ToList();
            // The deletes and inserts run in one scope, completed only at the end.
            using (var scope = new UnitOfWorkScope())
            {
                var uow = new UnitOfWork();
                var links = uow.Repository<UserOrganizations>();
                // Every existing link of the user goes first, so the call replaces the whole set;
                // an empty request leaves the user with none.
                foreach (var link in links.Where(x => x.UserId == input.UserId).ToList())
                {
                    links.Delete(link);
                }
                foreach (var id in ids)
                {
                    var org = uow.Repository<Organization>().FirstOrDefault(x => x.Id == id);
                    if (org == null)
                    {
                        // An unknown id stops the work with 404 before Complete is called.
                        return Fail(new StatusDto(), HttpStatusCode.NotFound, OrganizationNotFound + ": " + id);
                    }
                    links.Add(new UserOrganizations
                    {
                        UserId = input.UserId,
                        OrganizationId = id,
                        SystemName = org.SystemName,
                        DisplayName = org.DisplayName,
                        SubOU = input.OrgDetail?.FirstOrDefault(x => x.OrganizationId == id)?.SubOu
                    });
                }
                scope.Complete();
            }
            // The count is of distinct ids, e.g. "3 organization(s) assigned".
            return Ok(new StatusDto { Message = ids.Count + " organization(s) assigned" });
        }

        public UserOrganizationsListDto GetUserAssignedOrganizations(int userId, int orgId = 0)
        {
            // orgId 0 returns every link of the user.
            var links = new UnitOfWork().Repository<UserOrganizations>().Where(x => x.UserId == userId && (orgId == 0 || x.OrganizationId == orgId)).ToList();
            return Ok(new UserOrganizationsListDto
            {
                UserId = userId,
                UserOrganizations = links.Select(x => new UserOrganizationsDto { OrganizationId = x.OrganizationId, SystemName = x.SystemName, DisplayName = x.DisplayName, SubOu = x.SubOU }).ToList()
            });
        }

        /// <summary>The organizations of the user, their names in Message (the body the route answers).</summary>
        public UserOrganizationsListDto GetUserOrganizations(int userId, int apiUserId)
        {
            var list = GetUserAssignedOrganizations(userId);
            // E.g. links to acme and beta give "acme,beta"; no links give an empty string.
            list.Message = string.Join(",", list.UserOrganizations.Select(x => x.SystemName));
            return list;
        }

        public List<UserOrganizationsDto> GetUserAssignedSubOu(int organizationId, int apiUserId) =>
            GetUserAssignedOrganizations(apiUserId, organizationId).UserOrganizations.Where(x => !string.IsNullOrEmpty(x.SubOu)).ToList();

        public StatusDto AddOrgGenProfileDefaults(ProfileDefaultDto input)
        {
            // The whole ProfileDefaultDto, as XML, replaces the column's content. An unknown id
            // answers 404 through Change.
            return Change(input.OrganizationId, org => org.OrganizationData = ConvertToXml(input));
        }

        public UserProfileSettingsTemplateDto GetOrganizationProfileTemplate(int organizationId) => GetOrganizationProfileTemplate(0, organizationId);

        /// <summary>The user-profile template applied to the organization (or to all organizations).</summary>
        public UserProfileSettingsTemplateDto GetOrganizationProfileTemplate(int apiUserId, int organizationId)
        {
            if (Find(organizationId) == null)
            {
                // Checked first, so an unknown id answers 404 rather than a global template.
                return Fail(new UserProfileSettingsTemplateDto(), HttpStatusCode.NotFound, OrganizationNotFound);
            }
            var templates = new UnitOfWork().Repository<UserProfileSettings>()
                .Where(x => x.OrganizationId == organizationId || x.IsAppliedToAllOrganizations).ToList();
            // The organization's own template wins over one applied to all; e.g. for organization
            // 5, with rows for organization 5 and for all organizations, the former is used. With
            // only global templates, the first one found is used.
            var template = templates.FirstOrDefault(x => x.OrganizationId == organizationId) ?? templates.FirstOrDefault();
            if (template == null)
            {
                // No template still answers success, just with no TemplateId.
                return Ok(new UserProfileSettingsTemplateDto { OrganizationIds = new List<int> { organizationId } });
            }
            // OrganizationIds always holds only the requested id, even when the template applies
            // to all organizations.
            return Ok(new UserProfileSettingsTemplateDto
            {
                TemplateId = template.TemplateId,
                Name = template.Name,
                IsAppliedToAllOrganizations = template.IsAppliedToAllOrganizations,
                ApiUserId = template.ApiUserId,
                OrganizationIds = new List<int> { organizationId }
            });
        }

        public ListObjectDetailsDto IsListObjectModeEnabled(int orgId) => IsListObjectModeEnabled(0, orgId);

        public ListObjectDetailsDto IsListObjectModeEnabled(int apiUserId, int organizationId)
        {
            var org = Find(organizationId);
            // IsEnabled comes from the row, not from the directory.
            return org == null
                ? Fail(new ListObjectDetailsDto { OrganizationId = organizationId }, HttpStatusCode.NotFound, OrganizationNotFound)
                : Ok(new ListObjectDetailsDto { OrganizationId = organizationId, IsEnabled = org.IsListObjectEnabled });
        }

        public StatusDto ToggleListObjectMode(ListObjectDetailsDto listObjectDetails) => ToggleListObjectMode(0, listObjectDetails);

        /// <summary>Sets list-object mode of the organization on its directory, then in its row.</summary>
        public StatusDto ToggleListObjectMode(int apiUserId, ListObjectDetailsDto listObjectDetails)
        {
            var org = Find(listObjectDetails.OrganizationId);
            if (org == null)
            {
                return Fail(new StatusDto(), HttpStatusCode.NotFound, OrganizationNotFound);
            }
            // The directory is changed first. The row follows only when the agent succeeds, so a
            // failed agent call leaves the row at its old value.
            var status = OnDirectory(org, ad => ad.ToggleListObjectMode(new ADOrganizationListObjectModePDto { OrganizationName = org.SystemName, IsEnabled = listObjectDetails.IsEnabled }));
            return status.Success ? Change(org.Id, x => x.IsListObjectEnabled = listObjectDetails.IsEnabled) : status;
        }

        #endregion

        #region Exchange

        public OrganizationsDto GetExchangeOrganizations(OrganizationSearchDto orgSearch, int apiUserId) => List(Exchange, orgSearch, apiUserId);

        public OrganizationDto SaveExchangeOrganization(OrganizationDto orgInfo, int apiUserId)
        {
            // The caller becomes ApiUserId, which Add uses as AddedBy and, when OwnerId is 0, as
            // the owner.
            orgInfo.ApiUserId = apiUserId;
            return AddVirtualOrganization(orgInfo, null, IsHost(apiUserId));
        }

        /// <summary>Creates the organization on the Exchange server of its role, then records it.</summary>
        public OrganizationDto AddVirtualOrganization(OrganizationDto orgInfo, ServerRoleDto serverRoleDetails, bool isAdmin = true)
        {
            // Add does the name check, role choice, server call and recording. The lambda runs
            // with the server address of the chosen role.
            return Add(orgInfo, Exchange, ServerRoleNames.Exchange, serverRoleDetails,
                ip => Endpoints.GetExchangeServerEndpoint(ip).CreateVirtualOrganization(new ExchangeOrganizationPDto { OrganizationName = orgInfo.SystemName }));
        }

        public StatusDto CheckVirtualOrganizationExistence(OrganizationDto organizationDetails)
        {
            // Panel rows are checked first: a top-level Exchange row of that name, ignoring case,
            // answers 409 without asking the server.
            if (Taken(Exchange, organizationDetails.SystemName))
            {
                return Fail(new StatusDto(), HttpStatusCode.Conflict, Exists(organizationDetails.SystemName));
            }
            // A role id that is not an Exchange role is replaced by the first Exchange role that a
            // server holds.
            var roleId = RoleOf(organizationDetails.ServerRoleId, ServerRoleNames.Exchange);
            // OnServer turns a missing server and agent exceptions into failures too, and every
            // failure here answers Ok.
            var status = OnServer(roleId, ip => Endpoints.GetExchangeServerEndpoint(ip).CheckVirtualOrganizationExists(new ExchangeOrganizationPDto { OrganizationName = organizationDetails.SystemName }));
            // The agent answers success when the organization exists there.
            return status.Success ? Fail(new StatusDto(), HttpStatusCode.Conflict, Exists(organizationDetails.SystemName)) : Ok(new StatusDto());
        }

        /// <summary>
        /// ApiUserId limits the delete to organizations that caller sees.
        /// </summary>
        public StatusDto DeleteVirtualOrganization(OrganizationDto organizationDetails) =>
            DeleteExchangeOrganization(organizationDetails.OrganizationId, organizationDetails.ApiUserId);

        public StatusDto DeleteExchangeOrganization(OrganizationDeleteDto orgDelDto) => DeleteExchangeOrganization(orgDelDto.OrganizationId, orgDelDto.ApiUserId);

        /// <summary>
        /// The Exchange server drops the organization before any row is deleted, and a failure
        /// there stops the delete.
        /// </summary>
        public StatusDto DeleteExchangeOrganization(int organizationId, int apiUserId) =>
            Delete(organizationId, Exchange, apiUserId, org => OnServer(org.ServerRoleId, ip => Endpoints.GetExchangeServerEndpoint(ip).DeleteVirtualOrganization(new ExchangeOrganizationPDto { OrganizationName = org.SystemName })));

        public ImportOrganizationDto ImportOrganization(ImportOrganizationDto orgInfo, int apiUserId)
        {
            // The caller is recorded as AddedBy; the cast picks the overload below.
            orgInfo.AddedBy = apiUserId;
            return ImportOrganization(orgInfo, (ServerRoleDto)null);
        }

        /// <summary>Records an organization that exists on the Exchange server already.</summary>
        public ImportOrganizationDto ImportOrganization(ImportOrganizationDto orgInfo, ServerRoleDto serverRoleDetails)
        {
            // A role given in serverRoleDetails wins over orgInfo's own, and RoleOf checks
            // whichever is used.
            var roleId = RoleOf(serverRoleDetails?.RoleId ?? orgInfo.ServerRoleId, ServerRoleNames.Exchange);
            var status = OnServer(roleId, ip => Endpoints.GetExchangeServerEndpoint(ip).CheckVirtualOrganizationExists(new ExchangeOrganizationPDto { OrganizationName = orgInfo.SystemName }));
            // The organization must already exist on the server; otherwise the answer is 404 with
            // the agent's message.
            if (!status.Success)
            {
                return Fail(orgInfo, HttpStatusCode.NotFound, status.Message);
            }
            // Record runs its own name check and answers 409 for a taken name; the server check
            // comes before it.
            var added = Record(new OrganizationDto { SystemName = orgInfo.SystemName, DisplayName = orgInfo.DisplayName, OwnerId = orgInfo.OwnerId, ServerRoleId = roleId, AddedBy = orgInfo.AddedBy }, Exchange);
            orgInfo.OrganizationId = added.OrganizationId;
            // The chosen role is written back, so the answer shows the role actually used.
            orgInfo.ServerRoleId = roleId;
            // On success the import answer carries the new id and the role.
            return added.Success ? Ok(orgInfo) : Fail(orgInfo, HttpStatusCode.Conflict, added.Message);
        }

        /// <summary>The users of the organization's directory, as recipients.</summary>
        public ExchangeRecipientListDto GetOrganizationADUsers(int serverRoleId, string orgnizationName) =>
            Recipients(serverRoleId, orgnizationName, "user", null);

        /// <summary>
        /// serverRoleId 0 matches an organization of that name on any role in Recipients.
        /// </summary>
        public ExchangeRecipientListDto GetOrganizationADGroups(OrganizationExistingRecipientsDto recipientsDto) =>
            Recipients(recipientsDto.ServerRoleId, recipientsDto.OrganizationName, "group", recipientsDto.SearchKey);

        public ExchangeRecipientListDto GetOrganizationADGroups(int organizationId, int apiUserId, string searchKey)
        {
            var org = Find(organizationId);
            // Unlike the name-based forms, this resolves the row by id and uses its own role and
            // name.
            return org == null ? Fail(new ExchangeRecipientListDto(), HttpStatusCode.NotFound, OrganizationNotFound) : Recipients(org.ServerRoleId, org.SystemName, "group", searchKey);
        }

        public ExchangeRecipientListDto GetAllListsOfUserMailboxWithDetails(int serverRoleId, string organizationName, string OuPath) =>
            Recipients(serverRoleId, organizationName, "group", null);

        public ActiveSyncPoliciesDto GetOrganizationAllActiveSyncPolicies(int organizationId)
        {
            var org = Find(organizationId);
            if (org == null)
            {
                return Fail(new ActiveSyncPoliciesDto(), HttpStatusCode.NotFound, OrganizationNotFound);
            }
            var result = new ActiveSyncPoliciesDto { ActiveSyncPolicies = new List<ActiveSyncPolicyDto>() };
            // The lambda reports success whenever the agent call returns, so only a missing server
            // or an exception fails here.
            var status = OnServer(org.ServerRoleId, ip =>
            {
                Endpoints.GetExchangeServerEndpoint(ip).GetAllActiveSyncPoliciesSettings(new ExchangeSettingsPDto { RootOu = org.OuPath });
                return new StatusPDto { IsSucceed = true };
            });
            // Failures are answered with 502 and the agent's message.
            return status.Success ? Ok(result) : Fail(result, HttpStatusCode.BadGateway, status.Message);
        }

        /// <summary>The organization's public-folder mailboxes recorded in the panel.</summary>
        public ExchangePfMailboxesDto GetAllOffice365OrganizationPfMailboxes(Office365PfMailboxSearchDto o365PfMailboxSearchDto)
        {
            if (Find(o365PfMailboxSearchDto.OrganizationId) == null)
            {
                return Fail(new ExchangePfMailboxesDto(), HttpStatusCode.NotFound, OrganizationNotFound);
            }
            // Rows are filtered in memory by a case-insensitive substring of Name, with a null
            // Name counting as empty; an empty SearchTerm keeps every row. E.g. "sales" matches
            // "Sales-Archive".
            var mailboxes = new UnitOfWork().Repository<ExchangePfMailbox>().Where(x => x.OrganizationId == o365PfMailboxSearchDto.OrganizationId).ToList()
                .Where(x => string.IsNullOrEmpty(o365PfMailboxSearchDto.SearchTerm) || (x.Name ?? "").IndexOf(o365PfMailboxSearchDto.SearchTerm, StringComparison.OrdinalIgnoreCase) >= 0)
                .Select(x => new ExchangePfMailboxDto { Id = x.Id, Name = x.Name, OrganizationId = x.OrganizationId }).ToList();
            // TotalRecords counts the rows after the filter; there is no paging.
            return Ok(new ExchangePfMailboxesDto { ExchangePfMailboxes = mailboxes, TotalRecords = mailboxes.Count });
        }

        public ExchangeOrganizationOffersReportsDto GetOrganizationOffersReport(int organizationId)
        {
            if (Find(organizationId) == null)
            {
                return Fail(new ExchangeOrganizationOffersReportsDto(), HttpStatusCode.NotFound, OrganizationNotFound);
            }
            // Rows as recorded in the panel; no server is asked.
            var reports = new UnitOfWork().Repository<ExchangeOrganizationOffersReport>().Where(x => x.OrganizationId == organizationId).ToList()
                .Select(x => new ExchangeOrganizationOffersReportDto { OrganizationId = x.OrganizationId, CResourceId = x.CResourceId, CResourceName = x.CResourceName, CResourceUsedQty = x.CResourceUsedQty }).ToList();
            return Ok(new ExchangeOrganizationOffersReportsDto { ExchangeOrganizationOffersReports = reports, TotalRecords = reports.Count });
        }

        /// <summary>Counts the objects of the organization's directory.</summary>
        public OrganizationStatsDto SyncOrganizationObjectsCount(int orgId = 0)
        {
            var org = Find(orgId);
            if (org == null)
            {
                return Fail(new OrganizationStatsDto(), HttpStatusCode.NotFound, OrganizationNotFound);
            }
            // Captured by the lambda so that the counts survive past OnDirectory.
            OrganizationStatsPDto stats = null;
            var status = OnDirectory(org, ad =>
            {
                // OrganizationName is the top organization's name from OrganizationDirectory.Top,
                // while OuPath is this row's own. A sub-OU row is therefore counted within its own
                // OU under its top organization's name.
                stats = ad.GetOrganizationStats(new OrganizationStatsInputPDto { OrganizationName = OrganizationDirectory.Top(org).SystemName, OuPath = org.OuPath });
                // A null answer counts as a failure, which then answers 502.
                return new StatusPDto { IsSucceed = stats != null };
            });
            if (!status.Success)
            {
                return Fail(new OrganizationStatsDto(), HttpStatusCode.BadGateway, status.Message);
            }
            // The last-sync time, in UTC, is stamped only after the counts came back.
            Change(org.Id, x => x.UTCLastSyncedDate = DateTime.UtcNow);
            return Ok(new OrganizationStatsDto
            {
                OrganizationDn = stats.OrganizationDn,
                TotalUsers = stats.TotalUsers,
                TotalGroups = stats.TotalGroups,
                TotalContacts = stats.TotalContacts,
                TotalSubOus = stats.TotalSubOus
            });
        }

        public StatusDto TriggerOrganizationSync(int organizationId, int apiUserId)
        {
            // Runs the full count, including its 404 for an unknown id and its sync stamp.
            var stats = SyncOrganizationObjectsCount(organizationId);
            if (stats.Success)
            {
                // E.g. "Organization synchronized: 12 users, 3 groups, 0 contacts". Sub-OU counts
                // stay in TotalSubOus only.
                stats.Message = "Organization synchronized: " + stats.TotalUsers + " users, " + stats.TotalGroups + " groups, " + stats.TotalContacts + " contacts";
            }
            return stats;
        }

        #endregion

        #region SharePoint

        public OrganizationsDto GetSharePointOrganizations(OrganizationSearchDto orgSearch, int apiUserId) => List(SharePoint, orgSearch, apiUserId);

        public SharePointOrganizationDto SaveSharePointOrganization(SharePointOrganizationDto orgInfo, int apiUserId)
        {
            orgInfo.ApiUserId = apiUserId;
            return AddSharePointOrganization(orgInfo, null, IsHost(apiUserId));
        }

        /// <summary>Records the organization; its sites are made on the SharePoint server later.</summary>
        public SharePointOrganizationDto AddSharePointOrganization(SharePointOrganizationDto orgInfo, ServerRoleDto serverRoleDetails, bool isAdmin = true) =>
            Add(orgInfo, SharePoint, ServerRoleNames.SharePoint, serverRoleDetails, null);

        public StatusDto DeleteSharePointOrganization(OrganizationDeleteDto orgDelDto) => DeleteSharePointOrganization(orgDelDto.OrganizationId, orgDelDto.ApiUserId);

        /// <summary>
        /// No server removal: Delete removes only the rows, links and suffixes.
        /// </summary>
        public StatusDto DeleteSharePointOrganization(int organizationId, int apiUserId) => Delete(organizationId, SharePoint, apiUserId, null);

        /// <summary>Records an organization for a site that exists on the SharePoint server.</summary>
        public SharePointSiteDto ImportSharePointOrganization(SharePointSiteDto orgInfo, ServerRoleDto serverRoleDetails)
        {
            // DisplayName is left empty, so Record stores SystemName as the display name.
            var added = Add(new SharePointOrganizationDto { SystemName = orgInfo.SystemName, OwnerId = orgInfo.OwnerId, ServerRoleId = orgInfo.ServerRoleId }, SharePoint, ServerRoleNames.SharePoint, serverRoleDetails, null);
            orgInfo.OrganizationId = added.OrganizationId;
            // Without a create step Add fails only on a taken name, so 409 matches its failure.
            return added.Success ? Ok(orgInfo) : Fail(orgInfo, HttpStatusCode.Conflict, added.Message);
        }

        #endregion

        #region Skype

        public OrganizationsDto GetSkypeOrganizations(OrganizationSearchDto orgSearch, int apiUserId) => List(Skype, orgSearch, apiUserId);

        public SkypeOrganizationDto SaveSkypeOrganization(SkypeOrganizationDto orgInfo, int apiUserId)
        {
            orgInfo.ApiUserId = apiUserId;
            return AddSkypeOrganization(orgInfo, null, IsHost(apiUserId));
        }

        /// <summary>Records the organization; its SIP domains are added on the Skype server later.</summary>
        public SkypeOrganizationDto AddSkypeOrganization(SkypeOrganizationDto orgInfo, ServerRoleDto serverRoleDetails, bool isAdmin = true)
        {
            // A missing DefaultDomain takes the SIP domain.
            orgInfo.DefaultDomain = orgInfo.DefaultDomain ?? orgInfo.SipDomain;
            // Skype organizations use the Lync role name, and no server call is made.
            return Add(orgInfo, Skype, ServerRoleNames.Lync, serverRoleDetails, null);
        }

        public ImportSkypeOrganizationDto ImportSkypeOrganization(ImportSkypeOrganizationDto orgInfo, ServerRoleDto serverRoleDetails)
        {
            // Add is called directly, so DefaultDomain is not filled from the SIP domain here.
            var added = Add(new SkypeOrganizationDto { SystemName = orgInfo.OrganizationName, OwnerId = orgInfo.OwnerId, ServerRoleId = orgInfo.ServerRoleId, SipDomain = orgInfo.SIPDomain, AddedBy = orgInfo.AddedBy }, Skype, ServerRoleNames.Lync, serverRoleDetails, null);
            orgInfo.OrganizationId = added.OrganizationId;
            return added.Success ? Ok(orgInfo) : Fail(orgInfo, HttpStatusCode.Conflict, added.Message);
        }

        public StatusDto DeleteSkypeOrganization(OrganizationDeleteDto orgDelDto) => DeleteSkypeOrganization(orgDelDto.OrganizationId, orgDelDto.ApiUserId);

        /// <summary>
        /// Only rows are removed, as for SharePoint.
        /// </summary>
        public StatusDto DeleteSkypeOrganization(int organizationId, int apiUserId) => Delete(organizationId, Skype, apiUserId, null);

        #endregion

        #region Active Directory

        public OrganizationsDto GetActiveDirectoryOrganizations(OrganizationSearchDto orgSearch, int apiUserId) => List(ActiveDirectory, orgSearch, apiUserId);

        public ActiveDirectoryOrganizationDto SaveActiveDirectoryOrganization(ActiveDirectoryOrganizationDto orgInfo, int apiUserId)
        {
            orgInfo.ApiUserId = apiUserId;
            return AddActiveDirectoryOrganization(orgInfo, null);
        }

        /// <summary>Creates the organization's OU on the directory of its role, then records it.</summary>
        public ActiveDirectoryOrganizationDto AddActiveDirectoryOrganization(ActiveDirectoryOrganizationDto orgInfo, ServerRoleDto serverRoleDetails)
        {
            // E.g. SystemName "acme" with no OuPath gives "OU=acme".
            orgInfo.OuPath = orgInfo.OuPath ?? "OU=" + orgInfo.SystemName;
            // A missing DefaultDomain takes the suffix.
            orgInfo.DefaultDomain = orgInfo.DefaultDomain ?? orgInfo.OrganizationSuffix;
            // The OU is created on the directory first, so a failure there answers before any row
            // exists.
            var added = Add(orgInfo, ActiveDirectory, ServerRoleNames.ActiveDirectory, serverRoleDetails,
                ip => Endpoints.GetActiveDirectoryEndpoint(ip).CreateActiveDirectoryOrganization(new ActiveDirectoryOrganizationPDto { OrganizationName = orgInfo.SystemName }));
            if (added.Success && !string.IsNullOrEmpty(orgInfo.OrganizationSuffix))
            {
                // Runs only after the row exists, since the suffix method looks the organization
                // up by id. Its status does not change the answer, which stays Add's.
                AddOrganizationDomainSuffix(orgInfo.ApiUserId, added.OrganizationId, new OrganizationSuffixSearchDto { OrgSuffix = orgInfo.OrganizationSuffix, OuPath = orgInfo.OuPath });
            }
            return added;
        }

        /// <summary>Creates a sub-OU in the organization's OU; the sub-OU is recorded under its parent.</summary>
        public ActiveDirectorySubOrganizationDto SaveActiveDirectorySubOrganization(ActiveDirectorySubOrganizationDto orgInfo, int apiUserId)
        {
            var parent = Find(orgInfo.OrganizationId);
            if (parent == null)
            {
                return SubOuResult(orgInfo, Fail(new StatusDto(), HttpStatusCode.NotFound, OrganizationNotFound));
            }
            // An empty ParentOu places the sub-OU directly under the parent's own OU.
            var parentOu = string.IsNullOrEmpty(orgInfo.ParentOu) ? parent.OuPath : orgInfo.ParentOu;
            // The directory call names the top organization, whatever the parent's depth.
            var status = OnDirectory(parent, ad => ad.CreateAdSubOu(new OrganizationSubOuPDto { OrganizationName = OrganizationDirectory.Top(parent).SystemName, ParentOu = parentOu, Name = orgInfo.SystemName }));
            if (status.Success)
            {
                using (var scope = new UnitOfWorkScope())
                {
                    // The row inherits the parent's owner and role, and its OuPath is built from
                    // the name and the parent OU; e.g. "sales" under "OU=acme" gives
                    // "OU=sales,OU=acme". No name check is made here, and Taken ignores child
                    // rows.
                    new UnitOfWork().Repository<Organization>().Add(new Organization
                    {
                        SystemName = orgInfo.SystemName,
                        DisplayName = orgInfo.SystemName,
                        OrganizationType = ActiveDirectory,
                        ParentId = parent.Id,
                        OwnerId = parent.OwnerId,
                        AddedBy = apiUserId,
                        ServerRoleId = parent.ServerRoleId,
                        OuPath = "OU=" + orgInfo.SystemName + "," + parentOu,
                        CreatedDate = DateTime.Now
                    });
                    scope.Complete();
                }
                // Success is reported as 201.
                status.HttpStatus = HttpStatusCode.Created;
            }
            return SubOuResult(orgInfo, status);
        }

        /// <summary>
        /// apiUserId 0 is recorded as AddedBy.
        /// </summary>
        public ActiveDirectorySubOrganizationDto AddActiveDirectorySubOrganization(ActiveDirectorySubOrganizationDto orgInfo) =>
            SaveActiveDirectorySubOrganization(orgInfo, 0);

        public StatusDto DeleteActiveDirectoryOrganization(OrganizationDeleteDto orgDelDto) => DeleteActiveDirectoryOrganization(orgDelDto.OrganizationId, orgDelDto.ApiUserId);

        /// <summary>
        /// A sub-OU row (ParentId not 0) skips the directory call, while a top-level row has its
        /// organization removed from the directory first.
        /// </summary>
        public StatusDto DeleteActiveDirectoryOrganization(int organizationId, int apiUserId) =>
            Delete(organizationId, ActiveDirectory, apiUserId, org => org.ParentId != 0 ? new StatusDto { Success = true } :
                OnServer(org.ServerRoleId, ip => Endpoints.GetActiveDirectoryEndpoint(ip).DeleteActiveDirectoryOrganization(new ActiveDirectoryOrganizationPDto { OrganizationName = org.SystemName })));

        public StatusDto ImportADOrganization(ImportADOrganizationDto orgInfo, int apiUserId)
        {
            orgInfo.ApiUserId = apiUserId;
            // The caller is both the owner candidate below and AddedBy.
            orgInfo.AddedBy = apiUserId;
            return ImportActiveDirectoryOrganization(orgInfo, null);
        }

        /// <summary>Records an organization whose OU exists on the directory already.</summary>
        public StatusDto ImportActiveDirectoryOrganization(ImportADOrganizationDto orgInfo, ServerRoleDto serverRoleDetails)
        {
            var roleId = RoleOf(serverRoleDetails?.RoleId ?? orgInfo.ServerRoleId, ServerRoleNames.ActiveDirectory);
            var status = OnServer(roleId, ip => Endpoints.GetActiveDirectoryEndpoint(ip).CheckOrganizationExists(new ActiveDirectoryOrganizationPDto { OrganizationName = orgInfo.OrganizationName }));
            if (!status.Success)
            {
                // The failed status itself is returned, now with 404.
                return Fail(status, HttpStatusCode.NotFound, status.Message);
            }
            // The caller owns the organization when AddForMe is set or no owner is given; e.g.
            // OwnerId 0 with ApiUserId 9 gives owner 9.
            var owner = orgInfo.AddForMe || orgInfo.OwnerId == 0 ? orgInfo.ApiUserId : orgInfo.OwnerId;
            // OuPath is "OU=" plus the name, as for created organizations.
            var added = Record(new OrganizationDto { SystemName = orgInfo.OrganizationName, DisplayName = orgInfo.OrganizationName, OwnerId = owner, ServerRoleId = roleId, AddedBy = orgInfo.AddedBy, OuPath = "OU=" + orgInfo.OrganizationName, DefaultDomain = orgInfo.OrganizationSuffix }, ActiveDirectory);
            // The new id comes back as text in Message, e.g. "42".
            return added.Success ? Ok(new StatusDto { Message = added.OrganizationId.ToString() }) : Fail(new StatusDto(), HttpStatusCode.Conflict, added.Message);
        }

        /// <summary>The users of the organization's directory.</summary>
        public ActiveDirectoryUsersListDto GetExistingOrganizationUsers(int serverRoleId, int orgnizationId, int adTrustId, int sharepointSiteId, int apiUserId)
        {
            var org = Find(orgnizationId);
            // The organization id alone selects the directory and OU, with no search key.
            return org == null ? Fail(new ActiveDirectoryUsersListDto(), HttpStatusCode.NotFound, OrganizationNotFound) : Users(org, null);
        }

        public ActiveDirectoryUsersListDto GetOrganizationADUsers(int organizationId, int apiUserId, OrganizationAdUsersSearchDto search)
        {
            var org = Find(organizationId);
            // A null search means no key, so every user is listed.
            return org == null ? Fail(new ActiveDirectoryUsersListDto(), HttpStatusCode.NotFound, OrganizationNotFound) : Users(org, search?.SearchKey);
        }

        #endregion

        #region Organization suffixes

        public OrganizationSuffixesDto GetOrganizationSuffixes(int organizationId, string orgOuPath)
        {
            if (Find(organizationId) == null)
            {
                return Fail(new OrganizationSuffixesDto(), HttpStatusCode.NotFound, OrganizationNotFound);
            }
            // An empty orgOuPath returns every suffix of the organization; otherwise only suffixes
            // recorded at exactly that path are returned.
            var suffixes = new UnitOfWork().Repository<OrganizationSuffix>().Where(x => x.OrganizationId == organizationId).ToList()
                .Where(x => string.IsNullOrEmpty(orgOuPath) || x.OuPath == orgOuPath).Select(x => x.Suffix).ToList();
            return Ok(new OrganizationSuffixesDto { OrganizationSuffixes = suffixes });
        }

        /// <summary>
        /// A null input behaves like an empty path.
        /// </summary>
        public OrganizationSuffixesDto GetOrganizationDomainSuffixList(int apiUserId, int organizationId, OrganizationSuffixSearchDto input) =>
            GetOrganizationSuffixes(organizationId, input?.OuPath);

        /// <summary>Adds the UPN suffix on the directory given by its credentials (the OU's organization).</summary>
        public StatusDto AddOrganizationSuffixes(string dc, string rootOu, string adAdmin, string adAdminPwd, string orgOuPath, string orgSuffix)
        {
            // The organization is found by an exact OuPath match, and the first match is used.
            var org = new UnitOfWork().Repository<Organization>().Where(x => x.OuPath == orgOuPath).ToList().FirstOrDefault();
            if (org == null)
            {
                return Fail(new StatusDto(), HttpStatusCode.NotFound, OrganizationNotFound);
            }
            // The OU path given stays the suffix's path.
            return AddOrganizationDomainSuffix(0, org.Id, new OrganizationSuffixSearchDto { OuPath = orgOuPath, OrgSuffix = orgSuffix });
        }

        public StatusDto AddOrganizationDomainSuffix(int apiUserId, int organizationId, OrganizationSuffixSearchDto input)
        {
            var org = Find(organizationId);
            if (org == null)
            {
                return Fail(new StatusDto(), HttpStatusCode.NotFound, OrganizationNotFound);
            }
            // A missing input or a blank suffix answers 400.
            if (string.IsNullOrWhiteSpace(input?.OrgSuffix))
            {
                return Fail(new StatusDto(), HttpStatusCode.BadRequest, "OrgSuffix is required");
            }
            // An empty OuPath puts the suffix at the organization's own OU.
            var ouPath = string.IsNullOrEmpty(input.OuPath) ? org.OuPath : input.OuPath;
            // A suffix already recorded at that path in any case answers 409; e.g. "Example.org"
            // is refused when "example.org" is recorded.
            if (GetOrganizationSuffixes(organizationId, ouPath).OrganizationSuffixes.Contains(input.OrgSuffix, StringComparer.OrdinalIgnoreCase))
            {
                return Fail(new StatusDto(), HttpStatusCode.Conflict, "Suffix " + input.OrgSuffix + " already exists");
            }
            // The directory gets the suffix first, and the row is written only after that
            // succeeds.
            var status = OnDirectory(org, ad => ad.CreateOrganizationSuffixes(new ADOrganizationUpnSuffixesPDto { OrganizationName = org.SystemName, OuPath = ouPath, Suffixes = new List<string> { input.OrgSuffix } }));
            if (!status.Success)
            {
                return status;
            }
            using (var scope = new UnitOfWorkScope())
            {
                // Recorded at the resolved path, so the duplicate check above finds it next time.
                new UnitOfWork().Repository<OrganizationSuffix>().Add(new OrganizationSuffix { OrganizationId = organizationId, OuPath = ouPath, Suffix = input.OrgSuffix });
                scope.Complete();
            }
            return Ok(new StatusDto { Message = "Suffix " + input.OrgSuffix + " added" });
        }

        public StatusDto DeleteOrganizationSuffix(int organizationId, string orgOuPath, List<AdObjectDto> orgSuffix)
        {
            // An empty or null list answers success.
            StatusDto status = Ok(new StatusDto());
            foreach (var suffix in orgSuffix ?? new List<AdObjectDto>())
            {
                // The same OU path is used for every suffix; each object's Name is the suffix.
                status = DeleteOrganizationDomainSuffix(0, organizationId, new OrganizationSuffixSearchDto { OuPath = orgOuPath, OrgSuffix = suffix.Name });
                if (!status.Success)
                {
                    // The first failure stops the loop and is returned, while suffixes removed
                    // before it stay removed.
                    break;
                }
            }
            return status;
        }

        public StatusDto DeleteOrganizationDomainSuffix(int apiUserId, int organizationId, OrganizationSuffixSearchDto input)
        {
            var org = Find(organizationId);
            if (org == null)
            {
                return Fail(new StatusDto(), HttpStatusCode.NotFound, OrganizationNotFound);
            }
            // The lookup, directory call and row deletes share one scope; a missing match or a
            // directory failure returns before Complete.
            using (var scope = new UnitOfWorkScope())
            {
                var suffixes = new UnitOfWork().Repository<OrganizationSuffix>();
                // Matching ignores case, and an empty OuPath matches the suffix at every path.
                var rows = suffixes.Where(x => x.OrganizationId == organizationId).ToList()
                    .Where(x => string.Equals(x.Suffix, input?.OrgSuffix, StringComparison.OrdinalIgnoreCase) && (string.IsNullOrEmpty(input.OuPath) || x.OuPath == input.OuPath)).ToList();
                if (rows.Count == 0)
                {
                    // When nothing matched the answer is 404, and no directory call is made.
                    return Fail(new StatusDto(), HttpStatusCode.NotFound, "suffix not found");
                }
                // The directory call names the path and suffix of the first matching row.
                var status = OnDirectory(org, ad => ad.DeleteOrganizationSuffixes(new ADOrganizationUpnSuffixesPDto { OrganizationName = org.SystemName, OuPath = rows[0].OuPath, Suffixes = new List<string> { rows[0].Suffix } }));
                if (!status.Success)
                {
                    return status;
                }
                // Rows are deleted only after the directory call succeeded.
                rows.ForEach(suffixes.Delete);
                scope.Complete();
            }
            return Ok(new StatusDto { Message = "Suffix " + input.OrgSuffix + " deleted" });
        }

        #endregion

        #region Office 365

        public O365OrganizationsDto GetAllO365Organizations(O365OrganizationSearchDto orgSearch)
        {
            // apiUserId 0: every Office 365 row, paged and filtered the way List does.
            var list = List(Office365, orgSearch, 0);
            // The entities are loaded once so that each listed DTO can be mapped back to its row
            // by id. List returns only rows of this table, so First finds one.
            var rows = new UnitOfWork().Repository<Organization>().Where(x => x.OrganizationType == Office365).ToList();
            return Ok(new O365OrganizationsDto
            {
                Organizations = list.Organizations.Select(x => ToO365(rows.First(r => r.Id == x.OrganizationId))).ToList(),
                TotalRecords = list.TotalRecords
            });
        }

        public O365OrganizationDto GetO365OrganizationDetails(int organizationId)
        {
            var org = Find(organizationId);
            // A row of another type answers 404, just like an unknown id.
            return org == null || org.OrganizationType != Office365
                ? Fail(new O365OrganizationDto { OrganizationId = organizationId }, HttpStatusCode.NotFound, OrganizationNotFound)
                : Ok(ToO365(org));
        }

        /// <summary>Records the Office 365 tenant with its sign-in data (OrganizationData).</summary>
        public O365OrganizationDto AddOffice365Organization(O365OrganizationDto orgInfo, ServerRoleDto serverRoleDetails)
        {
            // SystemName falls back to PrimaryDomainPrefix for both names, and Record refuses a
            // taken name with 409.
            var added = Record(new OrganizationDto
            {
                SystemName = orgInfo.SystemName ?? orgInfo.PrimaryDomainPrefix,
                DisplayName = orgInfo.SystemName ?? orgInfo.PrimaryDomainPrefix,
                OwnerId = orgInfo.OwnerId,
                AddedBy = orgInfo.AddedBy,
                ServerRoleId = serverRoleDetails?.RoleId ?? orgInfo.ServerRoleId,
                DefaultDomain = orgInfo.DefaultDomain
            }, Office365);
            // A taken name answers before any tenant call.
            if (!added.Success)
            {
                return Fail(orgInfo, HttpStatusCode.Conflict, added.Message);
            }
            // The Office 365 fields and the sign-in XML are written in a second step, once the row
            // exists.
            Change(added.OrganizationId, org =>
            {
                org.Provider = orgInfo.Provider;
                org.OrganizationMSOLId = orgInfo.OrganizationMSOLId;
                org.BillingCycleType = orgInfo.BillingCycleType;
                org.AgreementAccepted = orgInfo.AgreementAccepted;
                // OrganizationData is replaced as a whole. IsO365NonCsp comes from the provider,
                // with an empty string when none is given.
                org.OrganizationData = ConvertToXml(new OrganizationData
                {
                    UserName = orgInfo.UserName,
                    Password = orgInfo.Password,
                    Domain = orgInfo.DefaultDomain,
                    DomainPrefix = orgInfo.PrimaryDomainPrefix,
                    IsO365NonCsp = IsNonCSProvider(orgInfo.Provider ?? "")
                });
            });
            // The row is read again so that the tenant call sees the fields just stored.
            var tenant = Office365Tenant.Run(Endpoints, Find(added.OrganizationId), new StatusDto(), o => o.CreateTenant(new Office365TenantPDto
            {
                TenantName = added.SystemName, DefaultDomain = orgInfo.DefaultDomain, AdminUserName = orgInfo.UserName, AdminPassword = orgInfo.Password
            }));
            if (!tenant.Success)
            {
                // The row is removed again, with no visibility limit and no tenant call, so a
                // failed tenant leaves no row behind. The answer keeps the tenant's status and
                // message.
                Delete(added.OrganizationId, Office365, 0, null);
                return Fail(orgInfo, tenant.HttpStatus, tenant.Message);
            }
            // The answer is rebuilt from the stored row.
            return GetO365OrganizationDetails(added.OrganizationId);
        }

        public O365OrganizationDto AddOffice365NonCSPOrganization(O365OrganizationDto orgInfo) => AddOffice365Organization(orgInfo, null);

        /// <summary>
        /// The tenant is deleted first, and its failure stops the row delete.
        /// </summary>
        public StatusDto DeleteOffice365Organization(int organizationId, int apiUserId) =>
            Delete(organizationId, Office365, apiUserId, org => Office365Tenant.Run(Endpoints, org, new StatusDto(), o => o.DeleteTenant(new Office365TenantPDto { TenantName = org.SystemName })));

        /// <summary>Stores the sign-in of the tenant so that it can be provisioned.</summary>
        public StatusDto EnableProvisioning(OrganizationCredentialsDto input)
        {
            return Change(input.OrganizationId, org =>
            {
                // The stored XML is read, two fields changed and written back, so its other fields
                // are kept.
                var data = GetOrganizationData(org.OrganizationData);
                data.O365UserName = input.UserName;
                data.O365Password = input.Password;
                org.OrganizationData = ConvertToXml(data);
            });
        }

        public StatusDto SetCustomerAgreement(CustomerAgreementDto input, O365OrganizationDto orgDetails)
        {
            // An id in orgDetails wins over the one in input.
            input.OrganizationId = orgDetails?.OrganizationId ?? input.OrganizationId;
            return UpdateCustomerAgreementInDb(input);
        }

        public CustomerAgreementDto GetCustomerAgreement(int organizationId)
        {
            var org = Find(organizationId);
            if (org == null)
            {
                return Fail(new CustomerAgreementDto(), HttpStatusCode.NotFound, OrganizationNotFound);
            }
            // An empty column answers 404 with the organization id; otherwise the stored XML is
            // read back into the DTO.
            return string.IsNullOrEmpty(org.CustomerAgreement)
                ? Fail(new CustomerAgreementDto { OrganizationId = organizationId }, HttpStatusCode.NotFound, "no customer agreement")
                : Ok((CustomerAgreementDto)ConvertFromXml(org.CustomerAgreement, typeof(CustomerAgreementDto)));
        }

        public StatusDto UpdateCustomerAgreementInDb(CustomerAgreementDto inputDto)
        {
            // An unset date, DateTime's default, becomes the current UTC time.
            if (inputDto.DateAgreed == default(DateTime))
            {
                inputDto.DateAgreed = DateTime.UtcNow;
            }
            return Change(inputDto.OrganizationId, org =>
            {
                // The new agreement replaces any earlier one, and acceptance is recorded with it.
                org.CustomerAgreement = ConvertToXml(new CustomerAgreementDto
                {
                    OrganizationId = inputDto.OrganizationId,
                    FirstName = inputDto.FirstName,
                    LastName = inputDto.LastName,
                    EmailAddress = inputDto.EmailAddress,
                    PhoneNumber = inputDto.PhoneNumber,
                    DateAgreed = inputDto.DateAgreed
                });
                org.AgreementAccepted = true;
            });
        }

        /// <summary>The offer catalogue (Office365Offers), of the region given as category.</summary>
        public Office365OffersDto GetOffice365Offers(string category, int serverRoleId) => Ok(new Office365OffersDto
        {
            Category = category,
            ServerRoleId = serverRoleId,
            Offers = Office365Offers.Load().Where(x => string.IsNullOrEmpty(category) || string.Equals(x.Region, category, StringComparison.OrdinalIgnoreCase)).ToList()
        });

        /// <summary>Adds each offer of the list to the catalogue, or replaces the one of its region and product.</summary>
        public Office365OfferDto AddUpdateOffice365Offers(Office365OffersDto offersList)
        {
            // Office365Offers.Save receives the list as given; the answer is an empty offer marked
            // successful.
            Office365Offers.Save(offersList.Offers);
            return Ok(new Office365OfferDto());
        }

        /// <summary>Moves the offers of the category to the next billing cycle (monthly and annual alternate).</summary>
        public StatusDto UpdateOffersBillingCycle(string category, int serverRoleId)
        {
            // All flips are saved together in one scope.
            using (var scope = new UnitOfWorkScope())
            {
                var rows = new UnitOfWork().Repository<Office365Offer>();
                // Only offers of that role with exactly that category change.
                var offers = rows.Where(x => x.ServerRoleId == serverRoleId && x.Category == category).ToList();
                foreach (var offer in offers)
                {
                    // "monthly" in any case becomes "annual"; anything else, null included,
                    // becomes "monthly". E.g. "Annual" gives "monthly".
                    offer.BillingCycle = string.Equals(offer.BillingCycle, "monthly", StringComparison.OrdinalIgnoreCase) ? "annual" : "monthly";
                    rows.Update(offer);
                }
                scope.Complete();
                // The count is of offers flipped, and 0 still answers success.
                return Ok(new StatusDto { Message = offers.Count + " offer(s) updated" });
            }
        }

        public StatusDto DeleteOffice365Offers(string offerId, int ownerId)
        {
            using (var scope = new UnitOfWorkScope())
            {
                var rows = new UnitOfWork().Repository<Office365Offer>();
                // Every row with that OfferId is removed, whatever its owner; when none is found
                // the answer is 404.
                var offers = rows.Where(x => x.OfferId == offerId).ToList();
                if (offers.Count == 0)
                {
                    return Fail(new StatusDto(), HttpStatusCode.NotFound, "offer not found");
                }
                offers.ForEach(rows.Delete);
                scope.Complete();
            }
            return Ok(new StatusDto());
        }

        /// <summary>
        /// Every partner-service method below answers 502 with NoOffice365Service. List answers
        /// carry an empty list so that callers can still iterate them.
        /// </summary>
        public StatusDto CheckOffice365Connectivity(string serverIp, Office365ServerRole serverDetails) =>
            Fail(new StatusDto(), HttpStatusCode.BadGateway, NoOffice365Service);

        public O365CustomerListDto GetAllO365Customers(GetO365CustomerDto customerDto) =>
            Fail(new O365CustomerListDto { Customers = new List<O365CustomerDto>() }, HttpStatusCode.BadGateway, NoOffice365Service);

        public O365OrganizationDto ImportO365Customers(O365CustomerDto customerDto) =>
            Fail(new O365OrganizationDto(), HttpStatusCode.BadGateway, NoOffice365Service);

        public O365OrganizationDto AutoImportO365Customers(string confirmationHash, string customerMSOLId = "") =>
            Fail(new O365OrganizationDto(), HttpStatusCode.BadGateway, NoOffice365Service);

        public Office365PartnerListDto GetPartners(int serverRoleId) =>
            Fail(new Office365PartnerListDto { Partners = new List<Office365PartnerMpnProfileDto>() }, HttpStatusCode.BadGateway, NoOffice365Service);

        public Office365PartnerMpnProfileDto GetPartnerByMpnId(int serverRoleId, string mpnId) =>
            Fail(new Office365PartnerMpnProfileDto { MpnId = mpnId }, HttpStatusCode.BadGateway, NoOffice365Service);

        public O365ResellerRelationshipUrlDto GetResellerRelationshipUrl(int serverRoleId) =>
            Fail(new O365ResellerRelationshipUrlDto(), HttpStatusCode.BadGateway, NoOffice365Service);

        #endregion

        #region The forms O365OrganizationsController calls

        public O365OrganizationsDto GetAllOrganizationsForO365(int? apiUserId, O365OrganizationSearchDto orgSearch)
        {
            // A null apiUserId counts as 0, so every Office 365 organization is listed.
            var list = List(Office365, orgSearch, apiUserId ?? 0);
            // Each listed DTO is mapped again from a fresh Find of its row.
            return Ok(new O365OrganizationsDto { Organizations = list.Organizations.Select(x => ToO365(Find(x.OrganizationId))).ToList(), TotalRecords = list.TotalRecords });
        }

        /// <summary>Adds the Office 365 organization with its tenant; its id. A refusal is the request's answer.</summary>
        public int AddOrganizationSetting(OrganizationSettingsDto input) => SkypeServerCommunication.Check(AddOffice365Organization(input, null)).OrganizationId;

        public OrganizationSettingsDto GetOrganizationSettingByOrganizationId(int organizationId, OrganizationSearchType searchType)
        {
            // The cast holds because ToO365 builds an OrganizationSettingsDto.
            var org = (OrganizationSettingsDto)SkypeServerCommunication.Check(GetO365OrganizationDetails(organizationId));
            // The credentials-only answer prefers the provisioning sign-in stored by
            // EnableProvisioning, then the user name from creation.
            return searchType == OrganizationSearchType.WithOnlyCredentialsSettings
                ? Ok(new OrganizationSettingsDto { OrganizationId = org.OrganizationId, SystemName = org.SystemName, UserName = GetOrganizationData(Find(organizationId).OrganizationData).O365UserName ?? org.UserName })
                : org;
        }

        /// <summary>
        /// apiUserId 0 deletes regardless of owner, with the tenant removed first.
        /// </summary>
        public StatusDto DeleteOrganization(int organizationId) => SkypeServerCommunication.Check(DeleteOffice365Organization(organizationId, 0));

        /// <summary>
        /// ApiUserId stays 0, so Transfer applies no visibility limit. The old owner it reports
        /// comes from the row, not from oldOwnerId.
        /// </summary>
        public StatusDto TransferO365Organization(int organizationId, int oldOwnerId, int newOwnerId, string organizationCode, string newOrganizationCode) =>
            SkypeServerCommunication.Check(TransferO365Organization(newOwnerId, new O365OrganizationDto { OrganizationId = organizationId, OwnerId = oldOwnerId }));

        public StatusDto AddUpdateCustomerAgreement(int organizationId, CustomerAgreementDto input)
        {
            // The route's id overrides any id in the body.
            input.OrganizationId = organizationId;
            return SkypeServerCommunication.Check(UpdateCustomerAgreementInDb(input));
        }

        public CustomerAgreementDto GetCustomerAgreementByOrganizationId(int organizationId) => GetCustomerAgreement(organizationId);

        /// <summary>Stores the partner sign-in (email and password) of the tenant, so that it can be provisioned.</summary>
        public StatusDto SetupO365ResellerOrganization(bool isStaging, int organizationId, string organizationCode, string tenantName, string email, string password, object adProperties) =>
            SkypeServerCommunication.Check(EnableProvisioning(new OrganizationCredentialsDto { OrganizationId = organizationId, UserName = email, Password = password }));

        /// <summary>
        /// List's paging rules apply, so without a PageSize every match is returned.
        /// </summary>
        public List<OrganizationDto> GetAllOrganizations(int apiUserId, int ownerId, string search) =>
            List(null, new OrganizationSearchDto { OwnerId = ownerId, SearchTerm = search }, apiUserId).Organizations.ToList();

        #endregion

        #region Helpers

        /// <summary>
        /// A queryable over every organization row of the given unit of work.
        /// </summary>
        static IQueryable<Organization> Rows(UnitOfWork uow) => uow.Repository<Organization>();

        static Organization Find(int organizationId) => OrganizationDirectory.Find(organizationId);

        /// <summary>
        /// Each call opens its own unit of work.
        /// </summary>
        static User UserById(int userId) => new UnitOfWork().Repository<User>().FirstOrDefault(x => x.Id == userId);

        /// <summary>
        /// False when no user has that id.
        /// </summary>
        static bool IsHost(int apiUserId) => UserById(apiUserId)?.IsHost == true;

        /// <summary>
        /// E.g. "Organization acme already exists"; this is the 409 message of Add, Record and the
        /// existence check.
        /// </summary>
        static string Exists(string name) => "Organization " + name + " already exists";

        /// <summary>
        /// Only top-level rows of the same type count, compared in memory ignoring case. With an
        /// Exchange row "Acme", "acme" is taken for Exchange but free for SharePoint, and a sub-OU
        /// of that name does not block it.
        /// </summary>
        static bool Taken(string type, string systemName) =>
            Rows(new UnitOfWork()).Where(x => x.OrganizationType == type && x.ParentId == 0).Select(x => x.SystemName).ToList()
                .Contains(systemName, StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// The organizations the caller sees: all for the host (or an internal call, id 0), else the
        /// ones the caller owns, those of the users it created, and those assigned to it.
        /// </summary>
        static IEnumerable<Organization> Visible(UnitOfWork uow, int apiUserId)
        {
            // Every row is loaded before filtering, so the filters in List and Details run in
            // memory.
            var all = Rows(uow).ToList();
            // apiUserId 0 marks an internal call.
            if (apiUserId == 0 || IsHost(apiUserId))
            {
                return all;
            }
            // The caller itself and every user it created count as owners; users created by those
            // users do not.
            var owners = new HashSet<int>(uow.Repository<User>().Where(x => x.CreatedBy == apiUserId || x.Id == apiUserId).Select(x => x.Id).ToList());
            var assigned = new HashSet<int>(uow.Repository<UserOrganizations>().Where(x => x.UserId == apiUserId).Select(x => x.OrganizationId).ToList());
            // E.g. caller 9, which created user 12, sees rows owned by 9 or 12 and rows assigned
            // to 9.
            return all.Where(x => owners.Contains(x.OwnerId) || assigned.Contains(x.Id));
        }

        OrganizationsDto List(string type, OrganizationSearchDto search, int apiUserId)
        {
            var uow = new UnitOfWork();
            // A null type keeps every type.
            var rows = Visible(uow, apiUserId).Where(x => type == null || x.OrganizationType == type);
            if (search != null)
            {
                // Zero ids and an empty term turn their filter off. The term matches SystemName or
                // DisplayName as a case-insensitive substring.
                rows = rows.Where(x => (search.OwnerId == 0 || x.OwnerId == search.OwnerId) && (search.OrganizationId == 0 || x.Id == search.OrganizationId)
                    && (string.IsNullOrEmpty(search.SearchTerm) || (x.SystemName ?? "").IndexOf(search.SearchTerm, StringComparison.OrdinalIgnoreCase) >= 0
                        || (x.DisplayName ?? "").IndexOf(search.SearchTerm, StringComparison.OrdinalIgnoreCase) >= 0));
            }
            // Ordering by id keeps pages stable between calls.
            var matching = rows.OrderBy(x => x.Id).ToList();
            // PageNumber 3 with PageSize 10 skips 20 rows and takes 10. PageNumber 0 or 1 gives
            // the first page, and PageSize 0 returns every match.
            var page = search != null && search.PageSize > 0 ? matching.Skip(Math.Max(search.PageNumber - 1, 0) * search.PageSize).Take(search.PageSize) : matching;
            // TotalRecords counts the matches before paging.
            return Ok(new OrganizationsDto { Organizations = page.Select(ToDto).ToList(), TotalRecords = matching.Count });
        }

        OrganizationDto Details(int organizationId, string type, int apiUserId)
        {
            // A row of another type, or one outside the caller's view, answers 404 the same as an
            // unknown id.
            var org = Visible(new UnitOfWork(), apiUserId).FirstOrDefault(x => x.Id == organizationId && (type == null || x.OrganizationType == type));
            return org == null ? Fail(new OrganizationDto { OrganizationId = organizationId }, HttpStatusCode.NotFound, OrganizationNotFound) : Ok(ToDto(org));
        }

        #region Exchange hybrid migration

        public OrganizationDto GetOrganizationByOFSId(int organizationId, int serverRoleId)
        {
            // Both the id and the role must match; otherwise the result is null.
            var org = new UnitOfWork().Repository<Organization>().FirstOrDefault(x => x.Id == organizationId && x.ServerRoleId == serverRoleId);
            if (org == null)
            {
                return null;
            }
            var organization = ToDto(org);
            // The autodiscover fields come from the server holding the organization's role and
            // from its first credential.
            var settings = GetOrgAutoDiscoverSettings(org.Id);
            // MachineName, the server's address, is what AutoDiscoverUrl holds.
            organization.AutoDiscoverUrl = settings.MachineName;
            organization.AutoDiscoverUsername = settings.ServiceUserName;
            organization.AutoDiscoverPassword = settings.ServicePassword;
            organization.AutoDiscoverDomain = settings.ServiceDomainName;
            return organization;
        }

        /// <summary>The server holding the organization's role and its first credential, the password encrypted as the callers decrypt it.</summary>
        public BRARENEX.Workflow.Dto.OrgAutoDiscoverSettingsDto GetOrgAutoDiscoverSettings(int organizationId)
        {
            var uow = new UnitOfWork();
            var org = OrganizationDirectory.Find(organizationId);
            // The first server of the role, or 0 when none holds it; the server and credential
            // lookups then find nothing and their fields stay null.
            var serverId = uow.Repository<ServerRoleSetting>().Where(x => x.ServerRoleId == org.ServerRoleId).Select(x => x.ServerId).FirstOrDefault();
            var server = uow.Repository<Server>().FirstOrDefault(x => x.Id == serverId);
            // Only the first credential of the server is used.
            var credential = uow.Repository<ServerCredential>().FirstOrDefault(x => x.ServerId == serverId);
            // A null or empty password is passed through as it is; any other password is returned
            // encrypted by EncryptionHelper.
            return new BRARENEX.Workflow.Dto.OrgAutoDiscoverSettingsDto
            {
                MachineName = server?.Ip,
                ServiceUserName = credential?.UserName,
                ServicePassword = string.IsNullOrEmpty(credential?.Password) ? credential?.Password : BRARENEX.Common.Constants.EncryptionHelper.Encrypt(credential.Password),
                ServiceDomainName = server?.Domain,
                LocalDomain = org.DefaultDomain
            };
        }

        /// <summary>
        /// The first mailbox database entity of the role, or null.
        /// </summary>
        public BRARENEX.Workflow.Dto.MailboxServerRecordsDto GetMailboxServerRecords(int serverRoleType, int serverRoleId) => new BRARENEX.Workflow.Dto.MailboxServerRecordsDto
        {
            ServerRoleId = serverRoleId,
            MailboxSkus = new UnitOfWork().Repository<ExgMailboxDatabase>().FirstOrDefault(x => x.ServerRoleId == serverRoleId)
        };

        #endregion

        /// <summary>
        /// Owner name and email come from two separate user lookups. IsManagedAndConfigured is true
        /// whenever a server role is recorded.
        /// </summary>
        static OrganizationDto ToDto(Organization org) => new OrganizationDto
        {
            OrganizationId = org.Id,
            SystemName = org.SystemName,
            DisplayName = org.DisplayName,
            OrganizationType = org.OrganizationType,
            OwnerId = org.OwnerId,
            OwnerName = UserById(org.OwnerId)?.UserName,
            ContactEmail = UserById(org.OwnerId)?.Email,
            ServerRoleId = org.ServerRoleId,
            ParentId = org.ParentId,
            OuPath = org.OuPath,
            DefaultDomain = org.DefaultDomain,
            IsListObjectEnabled = org.IsListObjectEnabled,
            IsManagedAndConfigured = org.ServerRoleId != 0,
            CreatedDate = org.CreatedDate
        };

        O365OrganizationDto ToO365(Organization org)
        {
            // The sign-in XML supplies the domain prefix and user name; the password is not copied
            // into the answer.
            var data = GetOrganizationData(org.OrganizationData);
            // The object built is an OrganizationSettingsDto, which
            // GetOrganizationSettingByOrganizationId casts back to. OwnersIds joins
            // GetOrganizationOwners, e.g. "4,7".
            return new OrganizationSettingsDto
            {
                OrganizationId = org.Id,
                OwnerId = org.OwnerId,
                OwnerName = UserById(org.OwnerId)?.UserName,
                ServerRoleId = org.ServerRoleId,
                Provider = org.Provider,
                SystemName = org.SystemName,
                DefaultDomain = org.DefaultDomain,
                PrimaryDomainPrefix = data.DomainPrefix,
                OrganizationMSOLId = org.OrganizationMSOLId,
                BillingCycleType = org.BillingCycleType,
                AgreementAccepted = org.AgreementAccepted,
                UserName = data.UserName,
                OwnersIds = string.Join(",", GetOrganizationOwners(org.Id).OwnerIds)
            };
        }

        /// <summary>
        /// The id of a server role of that name: the one given when it is one, else the first that a
        /// server holds (0 when none does).
        /// </summary>
        static int RoleOf(int serverRoleId, string roleName)
        {
            var uow = new UnitOfWork();
            // Every role id that carries the name.
            var roles = uow.Repository<ServerRole>().Where(x => x.Name == roleName).Select(x => x.Id).ToList();
            // E.g. with Exchange roles 3 and 5, where only 5 is held by a server: 3 is returned as
            // given even though no server holds it, while 0 or 8 gives 5.
            if (roles.Contains(serverRoleId))
            {
                return serverRoleId;
            }
            var held = uow.Repository<ServerRoleSetting>().Select(x => x.ServerRoleId).ToList();
            // When no role of that name is held, the result is 0.
            return roles.FirstOrDefault(held.Contains);
        }

        /// <summary>Runs an agent operation on the server of the role; its failure or fault becomes a failed status.</summary>
        StatusDto OnServer(int serverRoleId, Func<string, StatusPDto> operation)
        {
            // When the role has no server address the answer is 400 with NoServer, and nothing
            // runs.
            var ip = OrganizationDirectory.ServerIp(serverRoleId);
            if (ip == null)
            {
                return Fail(new StatusDto(), HttpStatusCode.BadRequest, OrganizationDirectory.NoServer);
            }
            try
            {
                var result = operation(ip);
                // A null result or IsSucceed false answers 502 with the agent's errors joined by
                // "; ", e.g. "a; b".
                return result != null && result.IsSucceed ? Ok(new StatusDto()) : Fail(new StatusDto(), HttpStatusCode.BadGateway, string.Join("; ", result?.Errors ?? new List<string>()));
            }
            catch (Exception ex)
            {
                // Exceptions from the agent call, or from anything the lambda does, answer 502
                // with their message.
                return Fail(new StatusDto(), HttpStatusCode.BadGateway, ex.Message);
            }
        }

        StatusDto OnDirectory(Organization org, Func<IActiveDirectoryEndpoint, StatusPDto> operation) =>
            OnServer(org.ServerRoleId, ip =>
            {
                // The endpoint is disposed after each operation; an exception inside it reaches
                // OnServer's catch.
                using (var ad = Endpoints.GetActiveDirectoryEndpoint(ip))
                {
                    return operation(ad);
                }
            });

        /// <summary>
        /// Refuses a taken name (409), makes the organization on its server when create is given,
        /// then records it.
        /// </summary>
        T Add<T>(T orgInfo, string type, string roleName, ServerRoleDto serverRoleDetails, Func<string, StatusPDto> create) where T : OrganizationDto
        {
            // Checked before the server call, so a taken name never reaches the server.
            if (Taken(type, orgInfo.SystemName))
            {
                return Fail(orgInfo, HttpStatusCode.Conflict, Exists(orgInfo.SystemName));
            }
            // A role given in serverRoleDetails wins over the DTO's own, and RoleOf then checks
            // it.
            orgInfo.ServerRoleId = RoleOf(serverRoleDetails?.RoleId ?? orgInfo.ServerRoleId, roleName);
            if (create != null)
            {
                // A server failure keeps its HTTP status and message, and nothing is recorded.
                // With no create step the server is not contacted at all.
                var status = OnServer(orgInfo.ServerRoleId, create);
                if (!status.Success)
                {
                    return Fail(orgInfo, status.HttpStatus, status.Message);
                }
            }
            // AddedBy is always the caller, and OwnerId falls back to the caller when 0.
            orgInfo.AddedBy = orgInfo.ApiUserId;
            if (orgInfo.OwnerId == 0)
            {
                orgInfo.OwnerId = orgInfo.ApiUserId;
            }
            // Record checks the name again before inserting.
            var added = Record(orgInfo, type);
            // These are copied back even when Record failed, which leaves the id 0.
            orgInfo.OrganizationId = added.OrganizationId;
            orgInfo.CreatedDate = added.CreatedDate;
            orgInfo.OrganizationType = type;
            // A failed Record answers 409.
            return added.Success ? Ok(orgInfo) : Fail(orgInfo, HttpStatusCode.Conflict, added.Message);
        }

        OrganizationDto Record(OrganizationDto orgInfo, string type)
        {
            // The name check runs here too, so direct callers such as the import methods are
            // covered.
            if (Taken(type, orgInfo.SystemName))
            {
                return Fail(new OrganizationDto(), HttpStatusCode.Conflict, Exists(orgInfo.SystemName));
            }
            // An empty DisplayName takes SystemName. CreatedDate is local time, not UTC.
            var row = new Organization
            {
                SystemName = orgInfo.SystemName,
                DisplayName = string.IsNullOrEmpty(orgInfo.DisplayName) ? orgInfo.SystemName : orgInfo.DisplayName,
                OrganizationType = type,
                OwnerId = orgInfo.OwnerId,
                AddedBy = orgInfo.AddedBy,
                ServerRoleId = orgInfo.ServerRoleId,
                OuPath = orgInfo.OuPath,
                DefaultDomain = orgInfo.DefaultDomain,
                CreatedDate = DateTime.Now
            };
            using (var scope = new UnitOfWorkScope())
            {
                new UnitOfWork().Repository<Organization>().Add(row);
                scope.Complete();
            }
            // The answer is the DTO of the inserted row.
            return Ok(ToDto(row));
        }

        /// <summary>Removes the organization from its server when remove is given, then its rows and sub-OUs.</summary>
        StatusDto Delete(int organizationId, string type, int apiUserId, Func<Organization, StatusDto> remove)
        {
            // Both the type and the caller's visibility have to match; otherwise the answer is
            // 404.
            var org = Visible(new UnitOfWork(), apiUserId).FirstOrDefault(x => x.Id == organizationId && x.OrganizationType == type);
            if (org == null)
            {
                return Fail(new StatusDto(), HttpStatusCode.NotFound, OrganizationNotFound);
            }
            // remove is optional; a failure from it stops the delete with its own status.
            var status = remove?.Invoke(org);
            if (status != null && !status.Success)
            {
                return status;
            }
            using (var scope = new UnitOfWorkScope())
            {
                var uow = new UnitOfWork();
                // The row and every row whose ParentId is its id are deleted together.
                foreach (var row in Rows(uow).Where(x => x.Id == organizationId || x.ParentId == organizationId).ToList())
                {
                    uow.Repository<Organization>().Delete(row);
                }
                // Assignments and suffixes recorded under the deleted id are removed in the same
                // scope.
                foreach (var link in uow.Repository<UserOrganizations>().Where(x => x.OrganizationId == organizationId).ToList())
                {
                    uow.Repository<UserOrganizations>().Delete(link);
                }
                foreach (var suffix in uow.Repository<OrganizationSuffix>().Where(x => x.OrganizationId == organizationId).ToList())
                {
                    uow.Repository<OrganizationSuffix>().Delete(suffix);
                }
                scope.Complete();
            }
            return Ok(new StatusDto { Message = "Organization " + org.SystemName + " deleted" });
        }

        StatusDto Change(int organizationId, Action<Organization> change)
        {
            // Load, change and save run in one scope; an unknown id answers 404 and change never
            // runs.
            using (var scope = new UnitOfWorkScope())
            {
                var rows = new UnitOfWork().Repository<Organization>();
                var org = rows.FirstOrDefault(x => x.Id == organizationId);
                if (org == null)
                {
                    return Fail(new StatusDto(), HttpStatusCode.NotFound, OrganizationNotFound);
                }
                // change runs on the loaded entity before Update, so whatever it sets is saved.
                change(org);
                rows.Update(org);
                scope.Complete();
            }
            return Ok(new StatusDto());
        }

        TransferO365OrganizationResponseDto Transfer(int organizationId, int newOwnerId, string type, int apiUserId)
        {
            // The result names the organization and the new owner even when the transfer fails.
            var result = new TransferO365OrganizationResponseDto { OrganizationId = organizationId, NewOwnerId = newOwnerId };
            var org = Visible(new UnitOfWork(), apiUserId).FirstOrDefault(x => x.Id == organizationId && x.OrganizationType == type);
            if (org == null)
            {
                return Fail(result, HttpStatusCode.NotFound, OrganizationNotFound);
            }
            // The new owner must exist; otherwise the answer is 404 and nothing changes.
            if (UserById(newOwnerId) == null)
            {
                return Fail(result, HttpStatusCode.NotFound, "user not found");
            }
            // OldOwnerId is read from the row before the change.
            result.OldOwnerId = org.OwnerId;
            // Only OwnerId changes; assignments in UserOrganizations stay as they were.
            Change(organizationId, x => x.OwnerId = newOwnerId);
            result.Message = "Organization " + org.SystemName + " transferred";
            return Ok(result);
        }

        ActiveDirectorySubOrganizationDto SubOuResult(ActiveDirectorySubOrganizationDto orgInfo, StatusDto status)
        {
            // The status is copied both into the nested result and onto the DTO's own fields.
            orgInfo.AdSubOuUserCreationResult = status;
            orgInfo.Success = status.Success;
            orgInfo.Code = status.Code;
            orgInfo.Message = status.Message;
            return orgInfo;
        }

        List<AdObjectPDto> Objects(Organization org, string objectType, string searchKey, out StatusDto status)
        {
            OrganizationObjectsPDto found = null;
            // found stays null when the directory returns nothing or the call fails; the caller
            // then gets an empty list and a failed status through out.
            status = OnDirectory(org, ad =>
            {
                // The search covers the row's own OU path for the object type given, "user" or
                // "group".
                found = ad.GetOrganizationObjects(new OrganizationObjectSearchPDto { OrganizationName = org.SystemName, OuPath = org.OuPath, ObjectType = objectType, SearchKey = searchKey });
                return new StatusPDto { IsSucceed = found != null };
            });
            // Never null.
            return found?.Objects ?? new List<AdObjectPDto>();
        }

        ActiveDirectoryUsersListDto Users(Organization org, string searchKey)
        {
            var users = Objects(org, "user", searchKey, out var status);
            var list = new ActiveDirectoryUsersListDto
            {
                Users = users.Select(x => new AdObjectDto { Name = x.Name, DisplayName = x.DisplayName, ObjectType = x.ObjectType, OuPath = x.OuPath, UserPrincipalName = x.UserPrincipalName, EmailAddress = x.EmailAddress, IsEnabled = x.IsEnabled }).ToList()
            };
            // Failures keep OnServer's HTTP status and message.
            return status.Success ? Ok(list) : Fail(list, status.HttpStatus, status.Message);
        }

        ExchangeRecipientListDto Recipients(int serverRoleId, string organizationName, string objectType, string searchKey)
        {
            // A top-level row of that name is looked up, on any role when serverRoleId is 0. When
            // none exists, a transient Organization holding only the name and role is queried,
            // with a null OuPath, and nothing is saved.
            var org = Rows(new UnitOfWork()).FirstOrDefault(x => x.SystemName == organizationName && x.ParentId == 0 && (serverRoleId == 0 || x.ServerRoleId == serverRoleId))
                ?? new Organization { SystemName = organizationName, ServerRoleId = serverRoleId };
            var objects = Objects(org, objectType, searchKey, out var status);
            // DisplayName falls back to Name, and EmailAddress to the user principal name.
            var list = new ExchangeRecipientListDto
            {
                ExchangeRecipients = objects.Select(x => new Models.ExchangeServer.ExchangeRecipientDto { DisplayName = x.DisplayName ?? x.Name, EmailAddress = x.EmailAddress ?? x.UserPrincipalName }).ToList()
            };
            return status.Success ? Ok(list) : Fail(list, status.HttpStatus, status.Message);
        }


        #endregion

        #region Exchange settings of the organizations (ExgConfTransaction keeps them)

        /// <summary>
        /// A new ExgConfTransaction with this logger on each use.
        /// </summary>
        ExgConfTransaction ExchangeSettings => new ExgConfTransaction(_logger, nameof(ExgConfTransaction));

        public OrganizationsSyncDto GetExchangeOrganizationSettings(int apiUserId, string filters, string sorts, int page, int pageSize) =>
            ExchangeSettings.GetAllExchangeOrganizations(new OrganizationSyncSearchDto { Filters = filters, Sorts = sorts, Page = page, PageSize = pageSize });

        public OrganizationSyncDto GetExchangeOrganizationSyncDetails(int apiUserId, int organizationId) => ExchangeSettings.GetOrganizationDetails(organizationId);

        public StatusDto UpdateExchangeOrganizationSyncDetails(int apiUserId, int organizationId, ExgUpdateOrganizationADSyncDto input)
        {
            var org = ExchangeSettings.GetOrganizationDetails(organizationId);
            // Only the mailbox database name comes from input; both sync flags are copied from the
            // current settings, so this call keeps them.
            return ExchangeSettings.UpdateOrganizationSyncStatus(new ExgUpdateOrganizationADSyncDto { OrganizationId = organizationId, MailboxDatabaseName = input.MailboxDatabaseName, IsADSync = org.IsADSync, IsResourceSync = org.IsResourceSync });
        }

        public StatusDto UpdateResourceSyncStatus(int apiUserId, int organizationId, ExgUpdateOrganizationADSyncDto input)
        {
            // The current settings are read first so that the flag not being changed can be
            // carried over.
            var org = ExchangeSettings.GetOrganizationDetails(organizationId);
            // The resource flag comes from input and the AD flag is kept; the mailbox database
            // name is not sent.
            return ExchangeSettings.UpdateOrganizationSyncStatus(new ExgUpdateOrganizationADSyncDto { OrganizationId = organizationId, IsADSync = org.IsADSync, IsResourceSync = input.IsResourceSync });
        }

        public StatusDto UpdateADSyncStatus(int apiUserId, int organizationId, ExgUpdateOrganizationADSyncDto input)
        {
            var org = ExchangeSettings.GetOrganizationDetails(organizationId);
            // The AD flag comes from input and the resource flag is kept.
            return ExchangeSettings.UpdateOrganizationSyncStatus(new ExgUpdateOrganizationADSyncDto { OrganizationId = organizationId, IsADSync = input.IsADSync, IsResourceSync = org.IsResourceSync });
        }

        public OrganizationSyncDto UpdateMailboxDatabaseName(int apiUserId, int organizationId) =>
            ExchangeSettings.UpdateOrgMailboxDatabaseName(new OrganizationSearchDto { OrganizationId = organizationId });

        #endregion

        public string TranslateToLineageSearchTerm(string lineage, string searchTerm) => searchTerm;

        public Models.Skype.ReferencePointDto Getlocation(int locationId)
        {
            // The id must be a server role named for Lync; anything else gives null.
            var role = new UnitOfWork().Repository<ServerRole>().FirstOrDefault(x => x.Id == locationId && x.Name == ServerRoleNames.Lync);
            return role == null ? null : new Models.Skype.ReferencePointDto { Id = role.Id, Name = role.Name };
        }

        public bool CheckEmailContactDomain(int? organizationId, string emailAddresses)
        {
            // Only enabled mail domains of that organization count.
            var domains = new UnitOfWork().Repository<ExchangeMailDomain>().Where(x => x.OrganizationId == organizationId && x.IsEnabled).Select(x => x.DomainName).ToList();
            return (emailAddresses ?? "").Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries)
                .All(address => domains.Contains(address.Split('@').Last(), StringComparer.OrdinalIgnoreCase));
        }

        /// <summary>The mail domain of that name (apiUserId aside: the sync runs for the panel).</summary>
        public ExchangeMailDomain GetProvisionDomainByDomain(string domainName, int apiUserId) =>
            new UnitOfWork().Repository<ExchangeMailDomain>().Where(x => x.DomainName == domainName).FirstOrDefault();

        /// <summary>The Office 365 organizations, with their parent and last sync (never synced: the smallest date).</summary>
        public List<O365OrganizationDto> GetAllOrganizationIds() =>
            new UnitOfWork().Repository<Organization>().Where(x => x.OrganizationType == Office365).ToList()
                .Select(x => new O365OrganizationDto { Id = x.Id, SystemName = x.SystemName, OwnerId = x.OwnerId, ParentOrgId = x.ParentId, UTCLastSyncedDate = x.UTCLastSyncedDate ?? DateTime.MinValue }).ToList();

        /// <summary>The plans sold to the organization's owner, on the server that holds the organization's role.</summary>
        public List<O365PlanSubscriptionDto> GetAllSubscriptionByOrgId(int orgId)
        {
            var uow = new UnitOfWork();
            var org = Find(orgId);
            if (org == null)
            {
                return new List<O365PlanSubscriptionDto>();
            }
            // The first server of the role, or 0 when none holds it.
            var serverId = uow.Repository<ServerRoleSetting>().Where(x => x.ServerRoleId == org.ServerRoleId).Select(x => x.ServerId).FirstOrDefault();
            // Every plan sold to the owner is listed, not only plans of this organization. Status
            // is 1 for an active plan and 0 for a disabled one.
            return uow.Repository<SoldPlan>().Where(x => x.UserId == org.OwnerId).ToList()
                .Select(x => new O365PlanSubscriptionDto { PlanId = x.PlanId, ServerId = serverId, Status = x.IsDisabled ? 0 : 1 }).ToList();
        }

        /// <summary>The panel users that hold permissions, each with its permission categories as groups.</summary>
        public List<PanelUserProfileDto> GetUserProfiles()
        {
            var uow = new UnitOfWork();
            var categories = uow.Repository<PermissionCategory>().ToList().ToDictionary(x => x.Id);
            // Permissions are grouped per user. Those naming an unknown category are dropped, so a
            // user can appear with an empty group list.
            return uow.Repository<UserPermission>().ToList().GroupBy(x => x.UserId)
                .Select(g => new PanelUserProfileDto { Id = g.Key, UserProfileGroups = g.Where(x => categories.ContainsKey(x.PermissionCategoryId)).Select(x => new PanelUserProfileGroupDto { PermissionGroup = categories[x.PermissionCategoryId] }).ToList() }).ToList();
        }

        /// <summary>Records the back-office organization of the Office 365 sync: the first Office 365 organization.</summary>
        public void SetUserSettings()
        {
            // The lowest id wins; nothing is stored when there is no Office 365 organization.
            var first = GetAllOrganizationIds().OrderBy(x => x.Id).FirstOrDefault();
            if (first != null)
            {
                // The setting named by Office365.BackOfficeOrgId holds the id as text.
                ProvisioningHelper.SetSetting(BRARENEX.Workflow.Apis.Transactions.Office365.BackOfficeOrgId, first.Id.ToString());
            }
        }

        /// <summary>The Office 365 subscriptions that end within renewDays; an order on the tenant records no end, so none is found.</summary>
        public List<SubscriptionDto> GetSubscriptionsExpire(int renewDays) => new List<SubscriptionDto>();

        /// <summary>The organization's owner as the order's contact, and its default domain.</summary>
        public O365BookingDetailsDto GetO365BookingDetails(int orgId)
        {
            var uow = new UnitOfWork();
            // First throws InvalidOperationException for an unknown id.
            var org = uow.Repository<Organization>().Where(x => x.Id == orgId).First();
            var owner = uow.Repository<User>().Where(x => x.Id == org.OwnerId).FirstOrDefault();
            // CompanyName prefers the display name. EmailList holds the owner's email once, or
            // null when the owner is missing.
            return new O365BookingDetailsDto { Email = owner?.Email, CompanyName = org.DisplayName ?? org.SystemName, EmailList = new List<string> { owner?.Email }, PrimaryDomain = org.DefaultDomain };
        }
    }
}
