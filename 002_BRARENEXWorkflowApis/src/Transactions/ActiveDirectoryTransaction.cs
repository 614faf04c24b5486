using BRARENEX.Common.Provisioning.Dtos;
using BRARENEX.Common.Provisioning.Dtos.ActiveDirectory;
using BRARENEX.Workflow.Apis.Models.ActiveDirectory;
using BRARENEX.Workflow.Apis.Models.ExchangeServer;
using BRARENEX.Workflow.Apis.Models.Shared;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using BRARENEX.DAL.Core;
using BRARENEX.DAL.Entities;
using BRARENEX.Provisioning.Endpoints.Interfaces;
using BRARENEX.Workflow.Apis.Models.Organization;
using static BRARENEX.Workflow.Apis.Transactions.OrganizationDirectory;

namespace BRARENEX.Workflow.Apis.Transactions
{
    /// <summary>
    /// The Active Directory infrastructure: the OUs and domain controllers of a directory server
    /// (reached at the server address its settings give), the trusted directories
    /// (ActiveDirectoryTrust rows) with the organizations that use them, and an organization's
    /// objects and groups on its own directory. A directory operation that fails throws, with the
    /// directory's message.
    /// </summary>
    public partial class ActiveDirectoryTransaction : TransactionBase, IActiveDirectoryTransaction
    {
        public IEndpointsTransaction Endpoints { get; set; }

        public ActiveDirectoryTransaction(IErrorLogTransaction logger, string transectionName) : base(logger, transectionName)
        {
        }

        #region Directory server

        private T OnServer<T>(string serverIp, Func<IActiveDirectoryEndpoint, T> operation)
        {
            using (var directory = Endpoints.GetActiveDirectoryEndpoint(serverIp))
            {
                return operation(directory);
            }
        }

        private static ActiveDirectorySettingsPDto Settings(string domainController, string rootOu, string userName, string password) =>
            new ActiveDirectorySettingsPDto { DomainController = domainController, RootOu = rootOu, UserName = userName, Password = password };

        private static ActiveDirectorySettingsPDto Settings(ExchangeSettingsDto settings) =>
            Settings(settings.DomainController, settings.ParentOU, settings.ADAdmin, settings.ADPassword);

        private static ActiveDirectorySettingsPDto Settings(ActiveDirectorySettingsDto settings) =>
            Settings(settings.DomainController, settings.RootOrganizationalUnitPath, settings.ADAdmin, settings.ADAdminPassword);

        private static OrganizationalUnitListDto Ous(OrganizationalUnitListPDto ous) => Ok(new OrganizationalUnitListDto
        {
            OrganizationalUnits = (ous.OrganizationalUnits ?? new List<string>())
                .Select(ou => new OrganizationalUnitDto { OuPath = ou, Name = ou.Split(',')[0].Replace("OU=", "") }).ToList()
        });

        public OrganizationalUnitListDto GetChildOUs(ExchangeSettingsDto exchangeSettingsDto, string parentOu) =>
            Ous(OnServer(exchangeSettingsDto.ServerIp, directory => directory.GetChildOUs(Settings(exchangeSettingsDto), parentOu)));

        public StatusDto CheckADConnectivity(ExchangeSettingsDto exchangeSettingsDto) =>
            Connectivity(exchangeSettingsDto.ServerIp, Settings(exchangeSettingsDto));

        public StatusDto CheckADConnectivity(ActiveDirectorySettingsDto adSettings) => Connectivity(adSettings.ServerIp, Settings(adSettings));

        private StatusDto Connectivity(string serverIp, ActiveDirectorySettingsPDto settings)
        {
            try
            {
                var status = OnServer(serverIp, directory => directory.CheckADConnectivity(settings));
                return status.IsSucceed
                    ? Ok(new StatusDto { Message = "Active Directory connection established successfully" })
                    : Fail(new StatusDto(), HttpStatusCode.BadGateway, "Please check the active directory credentials: " + string.Join("; ", status.Errors));
            }
            catch (Exception ex)
            {
                return Fail(new StatusDto(), HttpStatusCode.BadGateway, "Active directory server is not reachable: " + ex.Message);
            }
        }

        /// <summary>The directory's domain DN in Message.</summary>
        public StatusDto GetADDomainDN(ExchangeSettingsDto exchangeSettingsDto)
        {
            var dn = OnServer(exchangeSettingsDto.ServerIp, directory => directory.GetADDomainDN(Settings(exchangeSettingsDto)));
            return Ok(new StatusDto { Message = dn.DistinguishedName });
        }

        public OrganizationalUnitListDto GetAllOrganizationalUnits(ActiveDirectorySettingsDto adSettings) =>
            Ous(OnServer(adSettings.ServerIp, directory => directory.GetChildOUs(Settings(adSettings), adSettings.RootOrganizationalUnitPath)));

        /// <summary>The sub-OUs of the organization's OU (or of the OU path given).</summary>
        public OrganizationalUnitListDto GetAllChildOrganizationalUnits(int organizationId, ActiveDirectorySettingsDto adSettings, OrganizationalUnitDto organizationalUnitDto)
        {
            var organization = OrganizationDirectory.Find(organizationId);
            if (organization == null)
            {
                return Fail(new OrganizationalUnitListDto(), HttpStatusCode.NotFound, "organization not found");
            }
            var parent = string.IsNullOrEmpty(organizationalUnitDto?.OuPath) ? organization.OuPath : organizationalUnitDto.OuPath;
            return Ous(OrganizationDirectory.Call(Endpoints, organization, directory => directory.GetChildOUs(Settings(adSettings), parent)));
        }

        /// <summary>The sub-OUs of the organization.</summary>
        public OrganizationalUnitListDto GetSubOUs(int organizationId, int ownerId) =>
            GetAllChildOrganizationalUnits(organizationId, new ActiveDirectorySettingsDto(), null);

        public OrganizationalUnitListDto GetChildOUs(OrganizationalUnitDto organizationalUnitDto, string ouPath)
        {
            var organization = new UnitOfWork().Repository<Organization>().Where(x => x.OuPath != null).ToList()
                .FirstOrDefault(x => (ouPath ?? organizationalUnitDto.OuPath ?? "").EndsWith(x.OuPath, StringComparison.OrdinalIgnoreCase) && x.ParentId == 0);
            if (organization == null)
            {
                return Fail(new OrganizationalUnitListDto(), HttpStatusCode.NotFound, "No organization holds " + ouPath);
            }
            return Ous(OrganizationDirectory.Call(Endpoints, organization, directory => directory.GetChildOUs(new ActiveDirectorySettingsPDto(), ouPath ?? organizationalUnitDto.OuPath)));
        }

        public OrganizationalUnitListDto GetActiveDirectoryChildOUs(OrganizationalUnitDto organizationalUnitDto) => GetChildOUs(organizationalUnitDto, organizationalUnitDto.OuPath);

        public DomainControllerListDto GetDomainControllers(ActiveDirectorySettingsDto adSettingsDto)
        {
            var controllers = OnServer(adSettingsDto.ServerIp, directory => directory.GetDomainControllers(Settings(adSettingsDto)));
            var list = new List<DomainControllerDto>();
            foreach (var controller in controllers.DomainControllers ?? new List<string>())
            {
                var status = CheckADConnectivity(new ActiveDirectorySettingsDto { ServerIp = adSettingsDto.ServerIp, DomainController = controller, ADAdmin = adSettingsDto.ADAdmin, ADAdminPassword = adSettingsDto.ADAdminPassword, RootOrganizationalUnitPath = adSettingsDto.RootOrganizationalUnitPath });
                list.Add(new DomainControllerDto { Name = (controller ?? "").Split('.')[0], Fqdn = controller, Connectivity = status.Success });
            }
            return Ok(new DomainControllerListDto { DomainControllers = list });
        }

        public DomainControllerListDto GetActiveDirectoryDomainControllers(ActiveDirectorySettingsDto adSettings) => GetDomainControllers(adSettings);

        /// <summary>Whether list-object mode is on at the directory server.</summary>
        public ListObjectSettingsDto IsListObjectModeEnabledOnServer(ExchangeSettingsDto serverSettingsDto)
        {
            var mode = OnServer(serverSettingsDto.ServerIp, directory => directory.IsListObjectModeEnabledOnServer(new ADOrganizationListObjectModePDto()));
            return Ok(new ListObjectSettingsDto { IsEnabled = mode.IsEnabled });
        }

        #endregion

        #region Trusted AD

        private static IQueryable<ActiveDirectoryTrust> Trusts(UnitOfWork uow) => uow.Repository<ActiveDirectoryTrust>();

        private static ActiveDirectoryTrust FindTrust(int adTrustId) => Trusts(new UnitOfWork()).FirstOrDefault(x => x.Id == adTrustId);

        private static List<int> TrustOrganizationIds(ActiveDirectoryTrust trust) =>
            (trust.OrganizationIds ?? "").Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(int.Parse).ToList();

        private static ActiveDirectoryDto ToDto(ActiveDirectoryTrust trust) => new ActiveDirectoryDto
        {
            ActiveDirectoryTrustId = trust.Id,
            DisplayName = trust.DisplayName,
            DomainController = trust.DomainController,
            ADAdmin = trust.ADAdmin,
            RootOU = trust.RootOU,
            ServerRoleId = trust.ServerRoleId,
            OrganizationId = trust.OrganizationId,
            OrganizationCount = TrustOrganizationIds(trust).Count
        };

        public ActiveDirectoryDto AddTrustedActiveDirectory(ActiveDirectoryDto activeDirectoryDto)
        {
            var trust = new ActiveDirectoryTrust
            {
                DisplayName = activeDirectoryDto.DisplayName,
                DomainController = activeDirectoryDto.DomainController,
                ADAdmin = activeDirectoryDto.ADAdmin,
                ADAdminPassword = activeDirectoryDto.ADAdminPassword,
                RootOU = activeDirectoryDto.RootOU,
                ServerRoleId = activeDirectoryDto.ServerRoleId,
                OrganizationId = activeDirectoryDto.OrganizationId,
                OrganizationIds = activeDirectoryDto.OrganizationId > 0 ? activeDirectoryDto.OrganizationId.ToString() : "",
                AddedBy = activeDirectoryDto.AddedBy
            };
            using (var scope = new UnitOfWorkScope())
            {
                new UnitOfWork().Repository<ActiveDirectoryTrust>().Add(trust);
                scope.Complete();
            }
            return Ok(ToDto(trust));
        }

        public ActiveDirectoryDto AddTrustedActiveDirectory(string displayName, string domainController, ApiUserContext apiUser, int defaultOrgId) =>
            AddTrustedActiveDirectory(new ActiveDirectoryDto { DisplayName = displayName, DomainController = domainController, OrganizationId = defaultOrgId, AddedBy = apiUser?.UserId ?? 0 });

        public ActiveDirectoryDto EditTrustedActiveDirectory(ActiveDirectoryDto activeDirectoryDto)
        {
            using (var scope = new UnitOfWorkScope())
            {
                var rows = new UnitOfWork().Repository<ActiveDirectoryTrust>();
                var trust = rows.FirstOrDefault(x => x.Id == activeDirectoryDto.ActiveDirectoryTrustId);
                if (trust == null)
                {
                    return Fail(activeDirectoryDto, HttpStatusCode.NotFound, "trusted Active Directory not found");
                }
                trust.DisplayName = activeDirectoryDto.DisplayName ?? trust.DisplayName;
                trust.DomainController = activeDirectoryDto.DomainController ?? trust.DomainController;
                trust.ADAdmin = activeDirectoryDto.ADAdmin ?? trust.ADAdmin;
                trust.ADAdminPassword = activeDirectoryDto.ADAdminPassword ?? trust.ADAdminPassword;
                trust.RootOU = activeDirectoryDto.RootOU ?? trust.RootOU;
                rows.Update(trust);
                scope.Complete();
                return Ok(ToDto(trust));
            }
        }

        public ActiveDirectoryDto EditTrustedActiveDirectory(int adTrustId, string displayName, string domainController) =>
            EditTrustedActiveDirectory(new ActiveDirectoryDto { ActiveDirectoryTrustId = adTrustId, DisplayName = displayName, DomainController = domainController });

        public ActiveDirectoryListDto GetAllTrustedActiveDirectories(ActiveDirectorySearchDto searchDetails)
        {
            var trusts = Trusts(new UnitOfWork()).ToList()
                .Where(x => (searchDetails.ServerRoleId == 0 || x.ServerRoleId == searchDetails.ServerRoleId)
                    && (searchDetails.OrganizationId == 0 || x.OrganizationId == searchDetails.OrganizationId || TrustOrganizationIds(x).Contains(searchDetails.OrganizationId)))
                .OrderBy(x => x.Id).ToList();
            var page = searchDetails.PageSize > 0 ? trusts.Skip(Math.Max(searchDetails.Page - 1, 0) * searchDetails.PageSize).Take(searchDetails.PageSize) : trusts;
            return Ok(new ActiveDirectoryListDto { ActiveDirectoryList = page.Select(ToDto).ToList(), TotalRecords = trusts.Count });
        }

        public ActiveDirectoryDto GetTrustedActiveDirectoryDetails(int adTrustId)
        {
            var trust = FindTrust(adTrustId);
            return trust == null ? Fail(new ActiveDirectoryDto(), HttpStatusCode.NotFound, "trusted Active Directory not found") : Ok(ToDto(trust));
        }

        /// <summary>The trust's domain controller and its default organization (an empty, failed DTO for an unknown trust).</summary>
        public ActiveDirectoryDto GetTrustedActiveDirectoryServerFqdn(int adTrustId) => GetTrustedActiveDirectoryDetails(adTrustId);

        public StatusDto DeleteTrustedActiveDirectory(int adTrustId)
        {
            using (var scope = new UnitOfWorkScope())
            {
                var rows = new UnitOfWork().Repository<ActiveDirectoryTrust>();
                var trust = rows.FirstOrDefault(x => x.Id == adTrustId);
                if (trust == null)
                {
                    return Fail(new StatusDto(), HttpStatusCode.NotFound, "trusted Active Directory not found");
                }
                rows.Delete(trust);
                scope.Complete();
            }
            return Ok(new StatusDto());
        }

        #endregion

        #region AD-Trust-Organization

        public ActiveDirectoryTrustOrganizationListDto GetActiveDirectoryTrustOrganizations(int adTrustId)
        {
            var trust = FindTrust(adTrustId);
            if (trust == null)
            {
                return Fail(new ActiveDirectoryTrustOrganizationListDto { ActiveDirectoryTrustId = adTrustId }, HttpStatusCode.NotFound, "trusted Active Directory not found");
            }
            var ids = TrustOrganizationIds(trust);
            var organizations = new UnitOfWork().Repository<Organization>().Where(x => ids.Contains(x.Id)).ToList()
                .Select(x => new ActiveDirectoryTrustOrganizationDto { OrganizationId = x.Id, OrganizationName = x.SystemName }).ToList();
            return Ok(new ActiveDirectoryTrustOrganizationListDto { ActiveDirectoryTrustId = adTrustId, Organizations = organizations, TotalRecords = organizations.Count });
        }

        /// <summary>The organizations of the list (those with Success false are removed) use the trust.</summary>
        public StatusDto AddRemoveTrustOrganizations(ActiveDirectoryTrustOrganizationListDto trustOrganizationList) =>
            AddRemoveTrustOrganizations(trustOrganizationList.ActiveDirectoryTrustId, trustOrganizationList.Organizations);

        /// <summary>Sets the organizations that use the trust to those listed.</summary>
        public StatusDto AddRemoveTrustOrganizations(int adTrustId, IList<ActiveDirectoryTrustOrganizationDto> organizations)
        {
            using (var scope = new UnitOfWorkScope())
            {
                var uow = new UnitOfWork();
                var trust = uow.Repository<ActiveDirectoryTrust>().FirstOrDefault(x => x.Id == adTrustId);
                if (trust == null)
                {
                    return Fail(new StatusDto(), HttpStatusCode.NotFound, "trusted Active Directory not found");
                }
                var ids = (organizations ?? new List<ActiveDirectoryTrustOrganizationDto>()).Select(x => x.OrganizationId).Distinct().ToList();
                var known = uow.Repository<Organization>().Where(x => ids.Contains(x.Id)).Select(x => x.Id).ToList();
                if (known.Count != ids.Count)
                {
                    return Fail(new StatusDto(), HttpStatusCode.NotFound, "organization not found: " + string.Join(",", ids.Except(known)));
                }
                trust.OrganizationIds = string.Join(",", ids);
                uow.Repository<ActiveDirectoryTrust>().Update(trust);
                scope.Complete();
            }
            return Ok(new StatusDto());
        }

        #endregion

        #region Organization objects

        private static Organization GetOrganization(int organizationId) =>
            OrganizationDirectory.Find(organizationId) ?? throw new InvalidOperationException("Organization " + organizationId + " does not exist");

        private T OnOrganization<T>(Organization organization, Func<IActiveDirectoryEndpoint, T> operation) =>
            OrganizationDirectory.Call(Endpoints, organization, operation);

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
            var group = new UnitOfWork().Repository<ActiveDirectoryObject>()
                .FirstOrDefault(x => x.OrganizationId == organization.Id && x.ObjectType == (int)ActiveDirectoryObjectType.Group && (x.SystemName == groupName || x.DistinguishedName == groupName));
            return group?.DistinguishedName ?? groupName;
        }

        private AdObjectsListDto Members(Organization organization, string groupName)
        {
            var dn = GroupDn(organization, groupName);
            var members = OnOrganization(organization, directory => directory.GetGroupMembers(new AdObjectPDto { OrganizationName = organization.SystemName, DistinguishedName = dn }));
            var items = (members.Objects ?? new List<AdObjectPDto>()).Select(x => new AdObjectDto
            {
                Name = x.Name, DisplayName = x.DisplayName, ObjectType = x.ObjectType, OuPath = x.OuPath, DistinguishedName = x.DistinguishedName,
                UserPrincipalName = x.UserPrincipalName, EmailAddress = x.EmailAddress, IsEnabled = x.IsEnabled, OrganizationId = organization.Id, GroupName = groupName
            }).ToList();
            return Ok(new AdObjectsListDto { OrganizationId = organization.Id, DistinguishedName = dn, Items = items, TotalCount = items.Count });
        }

        /// <summary>The members of the group of the organization whose directory the domain controller serves.</summary>
        public AdObjectsListDto GetGroupMembers(string dc, string rootOu, string adAdmin, string adAdminPwd, string groupName)
        {
            var group = new UnitOfWork().Repository<ActiveDirectoryObject>()
                .FirstOrDefault(x => x.ObjectType == (int)ActiveDirectoryObjectType.Group && (x.SystemName == groupName || x.DistinguishedName == groupName))
                ?? throw new InvalidOperationException("Group " + groupName + " does not exist");
            return Members(GetOrganization(group.OrganizationId), groupName);
        }

        public AdObjectsListDto GetAdGroupMembers(int organizationId, ActiveDirectorySettingsDto adSettings, string groupName) =>
            Members(GetOrganization(organizationId), groupName);

        /// <summary>Adds the objects marked IsActive (by UserName, a name or distinguished name) to the group, removes the others.</summary>
        public StatusDto UpdateGroupMembers(int organizationId, string groupName, AdObjectsListDto input) =>
            UpdateADGroupMembers(groupName, organizationId, null, input.Items);

        public StatusDto UpdateADGroupMembers(string groupName, int organizationId, ActiveDirectorySettingsDto adSettings, IList<AdObjectDto> members)
        {
            var organization = GetOrganization(organizationId);
            var rows = new UnitOfWork().Repository<ActiveDirectoryObject>().Where(x => x.OrganizationId == organizationId).ToList();
            var objects = (members ?? new List<AdObjectDto>()).Select(x => new AdObjectPDto
            {
                DistinguishedName = x.DistinguishedName ?? rows.FirstOrDefault(r => r.SystemName == x.Name || r.Id.ToString() == x.DdObjectGudId)?.DistinguishedName ?? x.Name,
                IsActive = x.IsActive
            }).ToList();
            return Run(organization, directory => directory.UpdateGroupMembers(new AdObjectsListPDto { OrganizationName = organization.SystemName, DistinguishedName = GroupDn(organization, groupName), Objects = objects }));
        }

        private static OrganizationObjectsDto Objects(IEnumerable<AdObjectPDto> objects) => Ok(new OrganizationObjectsDto
        {
            OrganizationObjects = objects.Select(x => new OrganizationObjectDto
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

        /// <summary>The objects of the organization's directory (in ouPath, of objectType, named like objName when given; pageSize of them when above 0).</summary>
        public OrganizationObjectsDto GetOrganizationObjects(string dc, string rootOu, string admin, string password, string ouPath, string objectType, int orgId, int ApiUserId, string objName = "", int pageSize = 0)
        {
            var organization = GetOrganization(orgId);
            var found = OnOrganization(organization, directory => directory.GetOrganizationObjects(new OrganizationObjectSearchPDto
            {
                OrganizationName = organization.SystemName,
                OuPath = string.IsNullOrEmpty(ouPath) ? organization.OuPath : ouPath,
                ObjectType = objectType,
                SearchKey = objName
            })).Objects ?? new List<AdObjectPDto>();
            return Objects(pageSize > 0 ? found.Take(pageSize) : found);
        }

        public OrganizationObjectsDto GetAdOrganizationObjects(int organizationId, ActiveDirectorySettingsDto adSettings, OrganizationObjectSearchDto input) =>
            GetOrganizationObjects(adSettings?.DomainController, adSettings?.RootOrganizationalUnitPath, adSettings?.ADAdmin, adSettings?.ADAdminPassword, input?.OuPath, input?.ObjectType, organizationId, 0, input?.ObjectName, input?.PageSize ?? 0);

        /// <summary>The objects of the organization named name exactly.</summary>
        public OrganizationObjectsDto GetADSingleUserDetails(int organizationId, ActiveDirectorySettingsDto adSettings, string name)
        {
            var objects = GetOrganizationObjects(null, null, null, null, null, null, organizationId, 0, name);
            objects.OrganizationObjects = objects.OrganizationObjects.Where(x => string.Equals(x.Name, name, StringComparison.OrdinalIgnoreCase)).ToList();
            return objects.OrganizationObjects.Count == 0 ? Fail(objects, HttpStatusCode.NotFound, "Object " + name + " does not exist") : objects;
        }

        /// <summary>Deletes the objects (by distinguished name) from the organization's directory, and their rows.</summary>
        public StatusDto DeleteMultipleAdObjects(AdObjectsDto input)
        {
            var organization = GetOrganization(input.OrganizationId);
            var dns = (input.AdObjects ?? new List<AdObjectDto>()).Select(x => x.DistinguishedName).Where(x => !string.IsNullOrEmpty(x)).ToList();
            var status = Run(organization, directory => directory.DeleteMultipleObjects(new AdObjectsPDto { OrganizationName = organization.SystemName, DistinguishedNames = dns }));
            using (var scope = new UnitOfWorkScope())
            {
                var rows = new UnitOfWork().Repository<ActiveDirectoryObject>();
                foreach (var row in rows.Where(x => x.OrganizationId == organization.Id).ToList().Where(x => dns.Contains(x.DistinguishedName)))
                {
                    rows.Delete(row);
                }
                scope.Complete();
            }
            status.Message = dns.Count + " object(s) deleted";
            return status;
        }

        /// <summary>
        /// Deletes the members of the organization's group groupName (the bulk "Manage AD objects"
        /// deletion). The agent of the organization's server does the work; remotePowerShellPort is
        /// the port the server's remote shell would take, which the agent does not need.
        /// </summary>
        public StatusDto DeleteMadObjects(int organizationId, string groupName, int remotePowerShellPort)
        {
            var members = GetAdGroupMembers(organizationId, null, groupName);
            return DeleteMultipleAdObjects(new AdObjectsDto { OrganizationId = organizationId, AdObjects = members.Items });
        }

        #endregion

    }
}
