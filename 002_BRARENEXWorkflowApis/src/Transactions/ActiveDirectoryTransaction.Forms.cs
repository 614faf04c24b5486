/*
 * Adapts the Active Directory controller's calls to the provisioning endpoints and maps their
 * answers to the workflow DTOs wrapped by Ok or Fail. Server-level calls open an endpoint at the
 * address given in the settings. Organization calls go through OrganizationDirectory to the
 * organization's own agent and resolve group names against the stored ActiveDirectoryObject rows.
 * Deletions act on the directory first and remove the matching rows only once the directory call
 * has succeeded. The nested Helper splits a DirectoryEntry path into a domain controller and a
 * distinguished name, picks the server that should answer, and runs the operation on an endpoint
 * resolved from the Autofac container.
 */
using System;
using Autofac;
using System.Collections.Generic;
using System.Linq;
using System.DirectoryServices;
using System.Net;
using BRARENEX.Common.Models;
using BRARENEX.Common.Provisioning.Dtos;
using BRARENEX.Common.Provisioning.Dtos.ActiveDirectory;
using BRARENEX.DAL.Core;
using BRARENEX.DAL.Core.Interfaces;
using BRARENEX.DAL.Entities;
using BRARENEX.Provisioning.Endpoints.Interfaces;
using BRARENEX.Workflow.Apis.Models.ActiveDirectory;
using BRARENEX.Workflow.Apis.Models.ExchangeServer;
using BRARENEX.Workflow.Apis.Models.Organization;
using BRARENEX.Workflow.Apis.Models.Shared;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;
using static BRARENEX.Workflow.Apis.Transactions.OrganizationDirectory;

namespace BRARENEX.Workflow.Apis.Transactions
{
    /// <summary>
    /// The forms in which ActiveDirectoryController calls the transaction, which the first-commit
    /// file lacks: the directory server's OUs, connectivity and domain controllers (reached at the
    /// server address its settings give), the trusts by their fields, and an organization's objects
    /// and groups on its own directory (through its agent). A directory operation that fails throws,
    /// with the directory's message.
    /// </summary>
    public partial class ActiveDirectoryTransaction
    {
        /// <summary>
        /// Hands the logger and transaction name to the base class; this part keeps no state of its
        /// own.
        /// </summary>
        public ActiveDirectoryTransaction(IErrorLogTransaction logger, string transectionName) : base(logger, transectionName)
        {
        }

        #region Directory server

        /// <summary>
        /// Opens the endpoint for the server address and runs the operation on it. The using block
        /// disposes the endpoint even when the operation throws, so the result must not depend on
        /// the endpoint after it is returned.
        /// </summary>
        private T OnServer<T>(string serverIp, Func<IActiveDirectoryEndpoint, T> operation)
        {
            using (var directory = Endpoints.GetActiveDirectoryEndpoint(serverIp))
            {
                return operation(directory);
            }
        }

        /// <summary>
        /// Copies the controller's settings field by field: RootOrganizationalUnitPath becomes
        /// RootOu, and ADAdmin and ADAdminPassword become UserName and Password.
        /// </summary>
        private static ActiveDirectorySettingsPDto Settings(ActiveDirectorySettingsDto settings) =>
            new ActiveDirectorySettingsPDto { DomainController = settings.DomainController, RootOu = settings.RootOrganizationalUnitPath, UserName = settings.ADAdmin, Password = settings.ADAdminPassword };

        /// <summary>
        /// A null list gives an empty result. Each name is the first RDN with "OU=" removed:
        /// "OU=Sales,OU=Org1,DC=x,DC=y" gives "Sales", while a "CN=Users,..." path keeps
        /// "CN=Users".
        /// </summary>
        private static OrganizationalUnitListDto Ous(OrganizationalUnitListPDto ous) => Ok(new OrganizationalUnitListDto
        {
            OrganizationalUnits = (ous.OrganizationalUnits ?? new List<string>())
                .Select(ou => new OrganizationalUnitDto { OuPath = ou, Name = ou.Split(',')[0].Replace("OU=", "") }).ToList()
        });

        /// <summary>
        /// Reports two kinds of failure, both as BadGateway: an endpoint that answers with
        /// IsSucceed false gives the credentials message with its errors joined by "; ". Any
        /// exception from opening or calling the endpoint gives the unreachable message, so this
        /// method returns a DTO instead of throwing.
        /// </summary>
        public StatusDto CheckADConnectivity(ActiveDirectorySettingsDto adSettings)
        {
            try
            {
                var status = OnServer(adSettings.ServerIp, directory => directory.CheckADConnectivity(Settings(adSettings)));
                return status.IsSucceed
                    ? Ok(new StatusDto { Message = "Active Directory connection established successfully" })
                    : Fail(new StatusDto(), HttpStatusCode.BadGateway, "Please check the active directory credentials: " + string.Join("; ", status.Errors));
            }
            catch (Exception ex)
            {
                return Fail(new StatusDto(), HttpStatusCode.BadGateway, "Active directory server is not reachable: " + ex.Message);
            }
        }

        /// <summary>
        /// Lists the children of the root OU in the settings. Unlike CheckADConnectivity, it does
        /// not catch endpoint exceptions, so they reach the caller.
        /// </summary>
        public OrganizationalUnitListDto GetAllOrganizationalUnits(ActiveDirectorySettingsDto adSettings) =>
            Ous(OnServer(adSettings.ServerIp, directory => directory.GetChildOUs(Settings(adSettings), adSettings.RootOrganizationalUnitPath)));

        /// <summary>The sub-OUs of the organization's OU (or of the OU path given).</summary>
        public OrganizationalUnitListDto GetAllChildOrganizationalUnits(int organizationId, ActiveDirectorySettingsDto adSettings, OrganizationalUnitDto organizationalUnitDto)
        {
            // An unknown organization returns a NotFound DTO here, whereas the organization-object
            // methods below throw through GetOrganization.
            var organization = OrganizationDirectory.Find(organizationId);
            if (organization == null)
            {
                return Fail(new OrganizationalUnitListDto(), HttpStatusCode.NotFound, "organization not found");
            }
            // A null DTO or an empty OuPath falls back to the organization's own OU.
            var parent = string.IsNullOrEmpty(organizationalUnitDto?.OuPath) ? organization.OuPath : organizationalUnitDto.OuPath;
            // Goes to the organization's agent rather than to adSettings.ServerIp; the settings
            // still provide the credentials and domain controller.
            return Ous(OrganizationDirectory.Call(Endpoints, organization, directory => directory.GetChildOUs(Settings(adSettings), parent)));
        }

        public DomainControllerListDto GetActiveDirectoryDomainControllers(ActiveDirectorySettingsDto adSettings)
        {
            // Lists the controllers, then checks each one separately, so there is one extra
            // connectivity round trip per controller.
            var controllers = OnServer(adSettings.ServerIp, directory => directory.GetDomainControllers(Settings(adSettings)));
            var list = new List<DomainControllerDto>();
            foreach (var controller in controllers.DomainControllers ?? new List<string>())
            {
                // CheckADConnectivity catches its own failures, so an unreachable controller shows
                // Connectivity false instead of ending the whole listing.
                var status = CheckADConnectivity(new ActiveDirectorySettingsDto { ServerIp = adSettings.ServerIp, DomainController = controller, ADAdmin = adSettings.ADAdmin, ADAdminPassword = adSettings.ADAdminPassword, RootOrganizationalUnitPath = adSettings.RootOrganizationalUnitPath });
                // Name is the host label before the first dot, so "dc01.corp.example" gives
                // "dc01". A null controller gives an empty Name, and Fqdn keeps the value as
                // reported.
                list.Add(new DomainControllerDto { Name = (controller ?? "").Split('.')[0], Fqdn = controller, Connectivity = status.Success });
            }
            return Ok(new DomainControllerListDto { DomainControllers = list });
        }

        #endregion

        #region Trusted AD

        /// <summary>
        /// Builds the DTO and forwards to the DTO overload. AddedBy is 0 when there is no API user.
        /// </summary>
        public ActiveDirectoryDto AddTrustedActiveDirectory(string displayName, string domainController, ApiUserContext apiUser, int defaultOrgId) =>
            AddTrustedActiveDirectory(new ActiveDirectoryDto { DisplayName = displayName, DomainController = domainController, OrganizationId = defaultOrgId, AddedBy = apiUser?.UserId ?? 0 });

        /// <summary>
        /// Forwards only the id, display name and domain controller; the DTO's other fields stay at
        /// their defaults.
        /// </summary>
        public ActiveDirectoryDto EditTrustedActiveDirectory(int adTrustId, string displayName, string domainController) =>
            EditTrustedActiveDirectory(new ActiveDirectoryDto { ActiveDirectoryTrustId = adTrustId, DisplayName = displayName, DomainController = domainController });

        /// <summary>The trust's domain controller and its default organization (an empty, failed DTO for an unknown trust).</summary>
        public ActiveDirectoryDto GetTrustedActiveDirectoryServerFqdn(int adTrustId) =>
            GetTrustedActiveDirectoryDetails(adTrustId) ?? Fail(new ActiveDirectoryDto(), HttpStatusCode.NotFound, "trusted Active Directory not found");

        /// <summary>Sets the organizations that use the trust to those listed.</summary>
        public StatusDto AddRemoveTrustOrganizations(int adTrustId, IList<ActiveDirectoryTrustOrganizationDto> organizations) =>
            AddRemoveTrustOrganizations(new ActiveDirectoryTrustOrganizationListDto { ActiveDirectoryTrustId = adTrustId, Organizations = organizations ?? new List<ActiveDirectoryTrustOrganizationDto>() });

        #endregion

        #region Organization objects

        /// <summary>
        /// Throws InvalidOperationException for an unknown id, so every organization-object method
        /// below fails with an exception rather than a NotFound DTO.
        /// </summary>
        private static Organization GetOrganization(int organizationId) =>
            OrganizationDirectory.Find(organizationId) ?? throw new InvalidOperationException("Organization " + organizationId + " does not exist");

        /// <summary>
        /// Every organization call in this part goes through this wrapper, which routes to the
        /// organization's agent.
        /// </summary>
        private T OnOrganization<T>(Organization organization, Func<IActiveDirectoryEndpoint, T> operation) =>
            OrganizationDirectory.Call(Endpoints, organization, operation);

        /// <summary>
        /// Turns an endpoint status into an exception: a null status, or IsSucceed false, throws
        /// with the errors joined by "; ". On success a fresh Ok StatusDto is returned, so any
        /// message from the endpoint is dropped.
        /// </summary>
        private StatusDto Run(Organization organization, Func<IActiveDirectoryEndpoint, StatusPDto> operation)
        {
            var status = OnOrganization(organization, operation);
            if (status == null || !status.IsSucceed)
            {
                throw new InvalidOperationException(string.Join("; ", status?.Errors ?? new List<string>()));
            }
            return Ok(new StatusDto());
        }

        /// <summary>The distinguished name of the organization's group named groupName (as given when it is one).</summary>
        private static string GroupDn(Organization organization, string groupName)
        {
            // Looks only at the organization's Group rows and matches either SystemName or
            // DistinguishedName, so callers may pass either form. "Sales" with a row whose DN is
            // "CN=Sales,OU=Org1,..." resolves to that DN, and an unmatched value passes through
            // unchanged.
            var group = new UnitOfWork().Repository<ActiveDirectoryObject>()
                .FirstOrDefault(x => x.OrganizationId == organization.Id && x.ObjectType == (int)ActiveDirectoryObjectType.Group && (x.SystemName == groupName || x.DistinguishedName == groupName));
            return group?.DistinguishedName ?? groupName;
        }

        public AdObjectsListDto GetAdGroupMembers(int organizationId, ActiveDirectorySettingsDto adSettings, string groupName)
        {
            // Throws for an unknown organization before any directory call is made.
            var organization = GetOrganization(organizationId);
            var dn = GroupDn(organization, groupName);
            // The OrganizationName sent is that of the top-level organization from
            // OrganizationDirectory.Top, not the organization itself, while the resolved DN picks
            // the group.
            var members = OnOrganization(organization, directory => directory.GetGroupMembers(new AdObjectPDto { OrganizationName = OrganizationDirectory.Top(organization).SystemName, DistinguishedName = dn }));
            // A null Objects list gives no items. Each item keeps the groupName as passed, while
            // the list's DistinguishedName holds the resolved DN.
            var items = (members.Objects ?? new List<AdObjectPDto>()).Select(x => new AdObjectDto
            {
                Name = x.Name, DisplayName = x.DisplayName, ObjectType = x.ObjectType, OuPath = x.OuPath, DistinguishedName = x.DistinguishedName,
                UserPrincipalName = x.UserPrincipalName, EmailAddress = x.EmailAddress, IsEnabled = x.IsEnabled, OrganizationId = organization.Id, GroupName = groupName
            }).ToList();
            // TotalCount is the count of items returned; nothing is paged here.
            return Ok(new AdObjectsListDto { OrganizationId = organization.Id, DistinguishedName = dn, Items = items, TotalCount = items.Count });
        }

        /// <summary>Adds the objects marked IsActive (by a name, row id or distinguished name) to the group, removes the others.</summary>
        public StatusDto UpdateADGroupMembers(string groupName, int organizationId, ActiveDirectorySettingsDto adSettings, IList<AdObjectDto> members)
        {
            var organization = GetOrganization(organizationId);
            // Loads the organization's rows once so that each member is resolved in memory without
            // another query.
            var rows = new UnitOfWork().Repository<ActiveDirectoryObject>().Where(x => x.OrganizationId == organizationId).ToList();
            // Resolves each member in this order: its own DistinguishedName, then the row whose
            // SystemName equals Name or whose Id as text equals DdObjectGudId, then Name itself.
            // {Name="user1"} with a row SystemName "user1" sends that row's DN, and IsActive tells
            // the agent whether to add or remove.
            var objects = (members ?? new List<AdObjectDto>()).Select(x => new AdObjectPDto
            {
                DistinguishedName = x.DistinguishedName ?? rows.FirstOrDefault(r => r.SystemName == x.Name || r.Id.ToString() == x.DdObjectGudId)?.DistinguishedName ?? x.Name,
                IsActive = x.IsActive
            }).ToList();
            // Run throws when the agent reports failure; the group is resolved through GroupDn, so
            // a name or a DN both work.
            return Run(organization, directory => directory.UpdateGroupMembers(new AdObjectsListPDto { OrganizationName = OrganizationDirectory.Top(organization).SystemName, DistinguishedName = GroupDn(organization, groupName), Objects = objects }));
        }

        /// <summary>The objects of the organization's directory (in ouPath, of objectType, named like objName when given; pageSize of them when above 0).</summary>
        public OrganizationObjectsDto GetAdOrganizationObjects(int organizationId, ActiveDirectorySettingsDto adSettings, OrganizationObjectSearchDto input)
        {
            // Throws for an unknown organization; input may be null.
            var organization = GetOrganization(organizationId);
            // A null or empty input OuPath searches the organization's OU. ObjectName is passed as
            // the agent's search key, and a null Objects list becomes empty.
            var found = OnOrganization(organization, directory => directory.GetOrganizationObjects(new OrganizationObjectSearchPDto
            {
                OrganizationName = OrganizationDirectory.Top(organization).SystemName,
                OuPath = string.IsNullOrEmpty(input?.OuPath) ? organization.OuPath : input.OuPath,
                ObjectType = input?.ObjectType,
                SearchKey = input?.ObjectName
            })).Objects ?? new List<AdObjectPDto>();
            return Ok(new OrganizationObjectsDto
            {
                OrganizationObjects = (input?.PageSize > 0 ? found.Take(input.PageSize) : found).Select(x => new OrganizationObjectDto
                {
                    Name = x.Name,
                    DistinguishedName = x.DistinguishedName,
                    EmailAddress = x.EmailAddress ?? x.UserPrincipalName,
                    Description = x.DisplayName,
                    Enabled = x.IsEnabled,
                    ObjectType = x.ObjectType,
                    ObjectDetailedType = x.ObjectType == "organizationalUnit" ? "OU" : x.ObjectType
                }).ToList()
            });
        }

        /// <summary>The objects of the organization named name exactly.</summary>
        public OrganizationObjectsDto GetADSingleUserDetails(int organizationId, ActiveDirectorySettingsDto adSettings, string name)
        {
            // Searches the organization's own OU, since no OuPath is given, using the name as the
            // agent's search key.
            var objects = GetAdOrganizationObjects(organizationId, adSettings, new OrganizationObjectSearchDto { ObjectName = name });
            // The agent's search may return other names, so only exact matches, ignoring case, are
            // kept.
            objects.OrganizationObjects = objects.OrganizationObjects.Where(x => string.Equals(x.Name, name, StringComparison.OrdinalIgnoreCase)).ToList();
            // An empty result becomes a NotFound failure on the same DTO.
            return objects.OrganizationObjects.Count == 0 ? Fail(objects, HttpStatusCode.NotFound, "Object " + name + " does not exist") : objects;
        }

        /// <summary>
        /// Deletes the members of the organization's group groupName (the bulk "Manage AD objects"
        /// deletion) from its directory, and their rows. The agent of the organization's server
        /// does the work; remotePowerShellPort is the port the server's remote shell would take,
        /// which the agent does not need.
        /// </summary>
        public StatusDto DeleteMadObjects(int organizationId, string groupName, int remotePowerShellPort)
        {
            // Throws for an unknown organization before any member is looked up.
            var organization = GetOrganization(organizationId);
            // The members are read with the same group resolution as GetAdGroupMembers. Members
            // without a DN are dropped, so they are neither deleted nor counted.
            var dns = GetAdGroupMembers(organizationId, null, groupName).Items.Select(x => x.DistinguishedName).Where(x => !string.IsNullOrEmpty(x)).ToList();
            // All DNs go to the agent in one call. Run throws on failure before any row is
            // touched, so rows are removed only after the directory deletion succeeds.
            var status = Run(organization, directory => directory.DeleteMultipleObjects(new AdObjectsPDto { OrganizationName = OrganizationDirectory.Top(organization).SystemName, DistinguishedNames = dns }));
            // The row deletions share one unit-of-work scope that is completed only after every
            // matching row is deleted.
            using (var scope = new UnitOfWorkScope())
            {
                var rows = new UnitOfWork().Repository<ActiveDirectoryObject>();
                // The organization's rows are loaded, then matched against the DN list in memory.
                foreach (var row in rows.Where(x => x.OrganizationId == organization.Id).ToList().Where(x => dns.Contains(x.DistinguishedName)))
                {
                    rows.Delete(row);
                }
                scope.Complete();
            }
            // The count is of the DNs sent: three members, one without a DN, gives "2 object(s)
            // deleted".
            status.Message = dns.Count + " object(s) deleted";
            return status;
        }

        #endregion

        #region What the first-commit text calls

        /// <summary>Decodes the stored directory accounts.</summary>
        private static readonly BRARENEX.Common.Utilities.Utilities _Utilities = new BRARENEX.Common.Utilities.Utilities();

        /// <summary>The entities (a unit of work in the open scope) the datastores work through.</summary>
        private IUnitOfWork Entities => new UnitOfWork();

        /// <summary>
        /// Returns a new unit of work on every call.
        /// </summary>
        private static IUnitOfWork GetGaltaLinDbEntities() => new UnitOfWork();

        /// <summary>
        /// An Ok status carrying the optional message.
        /// </summary>
        private static StatusDto GetDefaultSuccessMessage(string message = null) => Ok(new StatusDto { Message = message });

        /// <summary>
        /// A failed status with BadRequest and the optional message.
        /// </summary>
        private static StatusDto GetDefaultErrorMessage(string message = null) => Fail(new StatusDto(), HttpStatusCode.BadRequest, message);

        /// <summary>The transactions the steps hand on to.</summary>
        private static class _TransactionFactory
        {
            /// <summary>
            /// Resolves from the container held by AutofacWebApiConfig. The static Helper methods
            /// reach endpoints this way because they have no instance Endpoints to use.
            /// </summary>
            public static T GetTransaction<T>() => AutofacWebApiConfig.Container.Resolve<T>();
        }

        /// <summary>The LDAP path of the domain controller. ADSI has no LDAPS provider: the entry made with the path asks for SSL (useSsl) with AuthenticationTypes.SecureSocketsLayer.</summary>
        private static string GetLdapPrefix(string domainController, bool useSsl) => "LDAP://" + domainController;

        /// <summary>The OU path with its data-protected part resolved: no data-protection entries are kept, so it is the path itself.</summary>
        private static string RetrieveSecuredDataProperty(string ouPath, string appType) => ouPath;

        /// <summary>The container of the objects (e.g. "Users") under the OU path: OU=name under the OU when managed, else the OU itself.</summary>
        private static string AdOuPathExtractManagedObject(string ouPath, string objectsName, int gpoType, int apiUserId) =>
            gpoType == (int)BRARENEX.Common.Constants.GpoType.TrustGpo ? Helper.Join(ouPath, "OU=" + objectsName) : ouPath;

        /// <summary>The OUs directly under ouPath (a path with or without its domain controller).</summary>
        private OrganizationalUnitListDto GetActiveDirectoryChildOUs(string ouPath)
        {
            var entry = new DirectoryEntry(ouPath.Contains("://") ? ouPath : "LDAP://" + ouPath);
            // settings.RootOu is the DN parsed from the path, so the children listed are those of
            // that OU.
            var ous = Helper.OnDirectory(entry, (directory, settings, organization) => directory.GetChildOUs(settings, settings.RootOu));
            var list = Ous(ous);
            // Echoes the path as the caller gave it, not the prefixed one.
            list.OrganizationalUnitPath = ouPath;
            return list;
        }

        /// <summary>The OUs directly under parentOu (under adOuPath when none is given).</summary>
        private OrganizationalUnitListDto GetActiveDirectoryChildOUs(string adOuPath, string parentOu) =>
            GetActiveDirectoryChildOUs(string.IsNullOrEmpty(parentOu) ? adOuPath : parentOu);

        /// <summary>The subnets still in the site link once a subnet is deleted.</summary>
        private OrganizationObjectsDto CheckPostSubnetDeletion(string containerType, string siteLink, DirectoryEntry site, string admin, string password) =>
            new OrganizationObjectsDto { Objects = Helper.GetSingleActiveDirectoryObjects(site, "subnet", siteLink, 0).AdObjectsList };

        /// <summary>Deletes one object (its distinguished name) from the organization's directory, and its row.</summary>
        private StatusDto DeleteMultipleAdObjects(AdObjectDto item, string domainController, bool isManagedInformation, string objectType, int orgId, int apiUserId)
        {
            // Follows the same order as DeleteMadObjects for a single DN: the directory deletion
            // first, through Run, which throws on failure.
            var organization = GetOrganization(orgId);
            var status = Run(organization, directory => directory.DeleteMultipleObjects(new AdObjectsPDto { OrganizationName = OrganizationDirectory.Top(organization).SystemName, DistinguishedNames = new List<string> { item.DistinguishedName } }));
            using (var scope = new UnitOfWorkScope())
            {
                var rows = new UnitOfWork().Repository<ActiveDirectoryObject>();
                // Removes every row of the organization with that DN, inside a scope completed
                // after the loop.
                foreach (var row in rows.Where(x => x.OrganizationId == organization.Id && x.DistinguishedName == item.DistinguishedName).ToList())
                {
                    rows.Delete(row);
                }
                scope.Complete();
            }
            return status;
        }

        /// <summary>Adds the users (names, row ids or distinguished names) to the organization's group.</summary>
        private StatusDto AddMultipleGroupMember(int organizationId, int objectTypeId, string objectGuid, string rootOu, string groupName, string[] userNames, string admin, string password) =>
            UpdateADGroupMembers(groupName, organizationId, null, userNames.Where(x => !string.IsNullOrWhiteSpace(x)).Select(x => new AdObjectDto { Name = x, IsActive = true }).ToList());

        /// <summary>
        /// Adds the single user through AddMultipleGroupMember, so the name is resolved the same
        /// way: row name, row id or DN.
        /// </summary>
        private StatusDto EditGroupMember(int organizationId, int objectTypeId, string objectGuid, string rootOu, string groupName, string userName, string admin, string password) =>
            AddMultipleGroupMember(organizationId, objectTypeId, objectGuid, rootOu, groupName, new[] { userName }, admin, password);

        /// <summary>Adds the users to the group of the organization whose OU rootOu is (or is in).</summary>
        private StatusDto AddGroupMembers(string rootOu, string groupName, string admin, string password, string[] userNames)
        {
            // Finds the top-level organization whose OU the given path ends with, and throws when
            // none matches.
            var organization = Helper.OrganizationOf(rootOu) ?? throw new InvalidOperationException("No organization holds " + rootOu);
            return AddMultipleGroupMember(organization.Id, 0, null, rootOu, groupName, userNames, admin, password);
        }

        /// <summary>
        /// The directory work the first-commit text asks of a directory entry (its LDAP path and
        /// account): done by the Active Directory agent of the server the path names (by its address
        /// or name), else of the organization whose OU the path is in.
        /// </summary>
        private static class Helper
        {
            public static string Join(string ouPath, string rdn)
            {
                var at = ouPath.IndexOf("://", StringComparison.Ordinal) < 0 ? -1 : ouPath.IndexOf('/', ouPath.IndexOf("://", StringComparison.Ordinal) + 3);
                return at < 0 ? rdn + "," + ouPath : ouPath.Substring(0, at + 1) + rdn + "," + ouPath.Substring(at + 1);
            }

            /// <summary>The domain controller and the distinguished name of an LDAP path ("LDAP://dc/OU=..", "dc/OU=.." or "LDAP://OU=..").</summary>
            private static Tuple<string, string> Parse(string path)
            {
                // Removes everything up to and including "://".
                var rest = path.Contains("://") ? path.Substring(path.IndexOf("://", StringComparison.Ordinal) + 3) : path;
                var slash = rest.IndexOf('/');
                return slash < 0 || rest.Substring(0, slash).Contains("=") ? Tuple.Create((string)null, rest) : Tuple.Create(rest.Substring(0, slash), rest.Substring(slash + 1));
            }

            /// <summary>
            /// Considers only top-level organizations (ParentId 0) with an OU path, matched in
            /// memory by a case-insensitive suffix. "OU=Users,OU=Org1,DC=x" matches the
            /// organization whose OuPath is "OU=Org1,DC=x". A null dn is treated as empty, and the
            /// first match in list order wins.
            /// </summary>
            public static Organization OrganizationOf(string dn) =>
                new UnitOfWork().Repository<Organization>().Where(x => x.OuPath != null && x.OuPath != "" && x.ParentId == 0).ToList()
                    .FirstOrDefault(x => (dn ?? "").EndsWith(x.OuPath, StringComparison.OrdinalIgnoreCase));

            public static T OnDirectory<T>(DirectoryEntry entry, Func<IActiveDirectoryEndpoint, ActiveDirectorySettingsPDto, Organization, T> operation)
            {
                // The DN part of the path decides the organization; the server part, when present,
                // decides the server.
                var path = Parse(entry.Path);
                var organization = OrganizationOf(path.Item2);
                var servers = new UnitOfWork().Repository<Server>().ToList();
                // Matches the path's server part against each Server row by IP, by name, or by
                // "name.domain", ignoring case for the names.
                var server = path.Item1 == null ? null : servers.FirstOrDefault(x => x.Ip == path.Item1 || string.Equals(x.Name, path.Item1, StringComparison.OrdinalIgnoreCase)
                    || string.Equals(x.Name + "." + x.Domain, path.Item1, StringComparison.OrdinalIgnoreCase));
                // Without a matching server, it falls back to the server that
                // OrganizationDirectory gives for the organization's ServerRoleId. If neither
                // yields an address, it throws.
                var ip = server?.Ip ?? (organization == null ? null : OrganizationDirectory.ServerIp(organization.ServerRoleId))
                    ?? throw new InvalidOperationException("No server answers for " + entry.Path);
                // The settings carry the parsed domain controller, the DN as RootOu, and the
                // entry's user name.
                var settings = new ActiveDirectorySettingsPDto { DomainController = path.Item1, RootOu = path.Item2, UserName = entry.Username };
                // The endpoint comes from the container and is disposed once the operation returns
                // or throws.
                using (var directory = _TransactionFactory.GetTransaction<IEndpointsTransaction>().GetActiveDirectoryEndpoint(ip))
                {
                    return operation(directory, settings, organization);
                }
            }

            /// <summary>
            /// Any exception, including the one thrown when no server answers, gives false.
            /// </summary>
            public static bool DoesPathExists(DirectoryEntry entry)
            {
                try
                {
                    return OnDirectory(entry, (directory, settings, organization) => directory.CheckADConnectivity(settings)).IsSucceed;
                }
                catch (Exception)
                {
                    return false;
                }
            }

            /// <summary>Whether the OU is an organization's OU or one of the OUs the directory holds.</summary>
            public static bool DoesOuPathExist(DirectoryEntry entry)
            {
                // The OU to test is the DN part of the entry's path.
                var dn = Parse(entry.Path).Item2;
                // True when the DN is the organization's OU, or when it appears, ignoring case,
                // among the children of its parent. For "OU=Sales,OU=Org1,DC=x" the children of
                // "OU=Org1,DC=x" are listed. Without an organization the result is false, and a
                // failure to find a server throws rather than returning false.
                return OnDirectory(entry, (directory, settings, organization) => organization != null && (string.Equals(organization.OuPath, dn, StringComparison.OrdinalIgnoreCase)
                    || (directory.GetChildOUs(settings, dn.Substring(dn.IndexOf(',') + 1)).OrganizationalUnits ?? new List<string>()).Contains(dn, StringComparer.OrdinalIgnoreCase)));
            }

            public static int GetPresentChildOUCount(string ouPath, string domainController, string admin, string password) =>
                GetSingleActiveDirectoryObjects(new DirectoryEntry(GetLdapPrefix(domainController, false) + "/" + Parse(ouPath).Item2, admin, password), null, null, 0).AdObjectsList.Count;

            /// <summary>
            /// Maps DoesPathExists to Ok or to NotFound with the path in the message.
            /// </summary>
            public static ActiveDirectoryDto GetActiveDirectoryPathForDomains(DirectoryEntry entry) =>
                DoesPathExists(entry) ? Ok(new ActiveDirectoryDto()) : Fail(new ActiveDirectoryDto(), HttpStatusCode.NotFound, "The Active Directory path " + entry.Path + " cannot be reached");

            /// <summary>The objects (of objectType, named like objName, pageSize of them when above 0) in the entry's OU.</summary>
            public static ActiveDirectoryDto GetSingleActiveDirectoryObjects(DirectoryEntry entry, string objectType, string objName, int pageSize)
            {
                // OrganizationName is the organization found from the path itself, not its
                // top-level organization, and may be null. The search runs in the entry's DN, and
                // a null Objects list becomes empty.
                var found = OnDirectory(entry, (directory, settings, organization) => directory.GetOrganizationObjects(new OrganizationObjectSearchPDto
                {
                    OrganizationName = organization?.SystemName,
                    OuPath = settings.RootOu,
                    ObjectType = objectType,
                    SearchKey = objName
                })).Objects ?? new List<AdObjectPDto>();
                var result = Ok(new ActiveDirectoryDto());
                // Uses the same paging and mapping as GetAdOrganizationObjects: pageSize 0 or less
                // returns everything, and "organizationalUnit" becomes "OU".
                result.AdObjectsList = (pageSize > 0 ? found.Take(pageSize) : found).Select(x => new OrganizationObjectDto
                {
                    Name = x.Name, DistinguishedName = x.DistinguishedName, EmailAddress = x.EmailAddress ?? x.UserPrincipalName, Description = x.DisplayName,
                    Enabled = x.IsEnabled, ObjectType = x.ObjectType, ObjectDetailedType = x.ObjectType == "organizationalUnit" ? "OU" : x.ObjectType
                }).ToList();
                return result;
            }

            /// <summary>
            /// Gives the same result as GetSingleActiveDirectoryObjects for the same arguments.
            /// </summary>
            public static ActiveDirectoryDto GetSingleLDAPActiveDirectoryObjects(DirectoryEntry entry, string objectType, string objName, int pageSize) =>
                GetSingleActiveDirectoryObjects(entry, objectType, objName, pageSize);

            /// <summary>The site links of the subnet: the agents keep no sites, so it is in none.</summary>
            public static List<string> GetSubnetDetails(string distinguishedName, string admin, string password) => new List<string>();

            /// <summary>
            /// Sends an empty request DTO; the answer's IsEnabled is the result.
            /// </summary>
            public static bool CheckListObjectMode(DirectoryEntry entry) =>
                OnDirectory(entry, (directory, settings, organization) => directory.IsListObjectModeEnabledOnServer(new ADOrganizationListObjectModePDto()).IsEnabled);

            /// <summary>The directory's domain (DC=corp,DC=example: corp.example).</summary>
            public static string GetUserPrincipalNameSuffix(DirectoryEntry entry) =>
                string.Join(".", (OnDirectory(entry, (directory, settings, organization) => directory.GetADDomainDN(settings)).DistinguishedName ?? "")
                    .Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(x => x.Trim().Substring(x.Trim().IndexOf('=') + 1)));

            /// <summary>The members (of objectClass) of the group named groupName (a name or distinguished name) in the entry's directory.</summary>
            public static AdObjectsListDto GetADGroupMembers(DirectoryEntry entry, string groupName, string objectClass)
            {
                // Looks the group up among the Group rows of every organization, matching either
                // name or DN, and takes the first match.
                var group = new UnitOfWork().Repository<ActiveDirectoryObject>()
                    .FirstOrDefault(x => x.ObjectType == (int)ActiveDirectoryObjectType.Group && (x.SystemName == groupName || x.DistinguishedName == groupName));
                // The organization name comes from the path's organization, or else from the group
                // row's top-level organization; with neither, null is sent.
                var members = OnDirectory(entry, (directory, settings, organization) => directory.GetGroupMembers(new AdObjectPDto
                {
                    OrganizationName = (organization ?? (group == null ? null : OrganizationDirectory.Top(OrganizationDirectory.Find(group.OrganizationId))))?.SystemName,
                    DistinguishedName = group?.DistinguishedName ?? groupName
                })).Objects ?? new List<AdObjectPDto>();
                // An empty objectClass keeps every member; otherwise only members whose type
                // matches, ignoring case, are kept.
                var items = members.Where(x => string.IsNullOrEmpty(objectClass) || string.Equals(x.ObjectType, objectClass, StringComparison.OrdinalIgnoreCase))
                    .Select(x => new AdObjectDto { Name = x.Name, DisplayName = x.DisplayName, ObjectType = x.ObjectType, DistinguishedName = x.DistinguishedName, UserPrincipalName = x.UserPrincipalName, EmailAddress = x.EmailAddress, IsEnabled = x.IsEnabled, GroupName = groupName })
                    .ToList();
                // The list reports the resolved DN, or the given name when no row matched, and
                // TotalCount counts the filtered items.
                return Ok(new AdObjectsListDto { DistinguishedName = group?.DistinguishedName ?? groupName, Items = items, TotalCount = items.Count });
            }
        }

        #endregion
    }
}
