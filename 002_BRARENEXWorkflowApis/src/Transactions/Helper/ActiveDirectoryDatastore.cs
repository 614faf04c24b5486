/*
 * Keeps trusted Active Directory connections as ActiveDirectoryTrust rows through a
 * caller-supplied IUnitOfWork. The admin account and password are encrypted with SecretProtector.
 * The organizations that use a trust live in OrganizationIds as a comma-separated id list, which
 * the helpers parse, change and write back. None of these methods opens a scope or completes one,
 * so saving is up to whoever owns the unit of work. The file also reads a per-group app setting
 * (AdminDatastore) and single organizations (OrganizationDatastore).
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Net;
using BRARENEX.Common.Helpers;
using BRARENEX.Common.Models;
using BRARENEX.DAL.Core;
using BRARENEX.DAL.Core.Interfaces;
using BRARENEX.DAL.Entities;
using BRARENEX.Workflow.Apis.Models.ActiveDirectory;
using BRARENEX.Workflow.Apis.Models.Organization;
using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Transactions
{
    /// <summary>
    /// The trusted Active Directories of ActiveDirectoryTransaction over their ActiveDirectoryTrust
    /// rows: the account a trust binds with is kept encrypted (the transaction decrypts it), and the
    /// organizations that use a trust (OrganizationIds) are its group policy configurations: one
    /// per organization, numbered as the trust, and one of the trust itself. No data-protection
    /// entries are kept, so none is made inactive.
    /// </summary>
    public class ActiveDirectoryDatastore
    {
        private readonly IUnitOfWork _entities;

        public ActiveDirectoryDatastore(IUnitOfWork entities)
        {
            _entities = entities;
        }

        /// <summary>
        /// This query is rebuilt on every access, so each method reads current rows.
        /// </summary>
        private IQueryable<ActiveDirectoryTrust> Trusts => _entities.Repository<ActiveDirectoryTrust>();

        /// <summary>
        /// Empty entries are removed. Example: "3,7,,12" gives [3,7,12], and null gives an empty
        /// list. A non-numeric entry makes int.Parse throw.
        /// </summary>
        private static List<int> OrganizationIds(ActiveDirectoryTrust trust) =>
            (trust.OrganizationIds ?? "").Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(int.Parse).ToList();

        /// <summary>
        /// Null or empty values are stored unencrypted, and ToDto skips decrypting them the same
        /// way.
        /// </summary>
        private static string Encrypt(string value) => string.IsNullOrEmpty(value) ? value : SecretProtector.Encrypt(value);

        private static ActiveDirectoryDto ToDto(ActiveDirectoryTrust trust) => new ActiveDirectoryDto
        {
            ActiveDirectoryTrustId = trust.Id,
            DisplayName = trust.DisplayName,
            DomainController = trust.DomainController,
            ADAdmin = string.IsNullOrEmpty(trust.ADAdmin) ? trust.ADAdmin : SecretProtector.Decrypt(trust.ADAdmin),
            RootOU = trust.RootOU,
            ServerRoleId = trust.ServerRoleId,
            OrganizationId = trust.OrganizationId,
            OrganizationCount = OrganizationIds(trust).Count
        };

        public bool AddTrustedActiveDirectory(ActiveDirectoryDto activeDirectoryDto)
        {
            var trust = new ActiveDirectoryTrust
            {
                DisplayName = activeDirectoryDto.DisplayName,
                DomainController = activeDirectoryDto.DomainController,
                ADAdmin = Encrypt(activeDirectoryDto.ADAdmin),
                ADAdminPassword = Encrypt(activeDirectoryDto.ADAdminPassword),
                RootOU = activeDirectoryDto.RootOU,
                ServerRoleId = activeDirectoryDto.ServerRoleId,
                OrganizationId = activeDirectoryDto.OrganizationId,
                OrganizationIds = activeDirectoryDto.OrganizationId > 0 ? activeDirectoryDto.OrganizationId.ToString() : "",
                AddedBy = activeDirectoryDto.AddedBy
            };
            _entities.Repository<ActiveDirectoryTrust>().Add(trust);
            // The Id is copied back to the caller's DTO, and success is judged by that Id being
            // positive after the Add.
            activeDirectoryDto.ActiveDirectoryTrustId = trust.Id;
            return trust.Id > 0;
        }

        public bool EditTrustedActiveDirectory(ActiveDirectoryDto activeDirectoryDto)
        {
            var trust = Trusts.FirstOrDefault(x => x.Id == activeDirectoryDto.ActiveDirectoryTrustId);
            if (trust == null)
            {
                return false;
            }
            // A null field keeps the stored value. ServerRoleId, OrganizationId and
            // OrganizationIds are never changed here.
            trust.DisplayName = activeDirectoryDto.DisplayName ?? trust.DisplayName;
            trust.DomainController = activeDirectoryDto.DomainController ?? trust.DomainController;
            // An empty account string replaces the stored one unencrypted, since Encrypt passes
            // empty values through.
            trust.ADAdmin = activeDirectoryDto.ADAdmin == null ? trust.ADAdmin : Encrypt(activeDirectoryDto.ADAdmin);
            trust.ADAdminPassword = activeDirectoryDto.ADAdminPassword == null ? trust.ADAdminPassword : Encrypt(activeDirectoryDto.ADAdminPassword);
            trust.RootOU = activeDirectoryDto.RootOU ?? trust.RootOU;
            _entities.Repository<ActiveDirectoryTrust>().Update(trust);
            return true;
        }

        public ActiveDirectoryListDto GetAllTrustedActiveDirectories(ActiveDirectorySearchDto searchDetails)
        {
            // All trusts are loaded first, because the id list can only be parsed in memory. A
            // zero ServerRoleId or OrganizationId means any. An organization matches as the
            // trust's own or as one listed in OrganizationIds.
            var trusts = Trusts.ToList()
                .Where(x => (searchDetails.ServerRoleId == 0 || x.ServerRoleId == searchDetails.ServerRoleId)
                    && (searchDetails.OrganizationId == 0 || x.OrganizationId == searchDetails.OrganizationId || OrganizationIds(x).Contains(searchDetails.OrganizationId)))
                .OrderBy(x => x.Id).ToList();
            // Paging works as in the gateway list: one-based and clamped, with no paging when
            // PageSize is zero or less. TotalRecords counts every match.
            var page = searchDetails.PageSize > 0 ? trusts.Skip(Math.Max(searchDetails.Page - 1, 0) * searchDetails.PageSize).Take(searchDetails.PageSize) : trusts;
            return new ActiveDirectoryListDto { ActiveDirectoryList = page.Select(ToDto).ToList(), TotalRecords = trusts.Count, Success = true };
        }

        /// <summary>The group policy configuration of each trust (the trust is its owner).</summary>
        public GroupPolicyConfigurationListDto GetGroupPolicyOwnerNames(string apiGroup) => new GroupPolicyConfigurationListDto
        {
            GroupPolcyConfigurationList = Trusts.ToList().Select(x => new GroupPolicyConfigurationDto { GroupPolicyConfigurationId = x.Id, GroupPolicyOwnerId = x.Id, GroupPolicyPrefix = x.DisplayName ?? "" }).ToList()
        };

        /// <summary>The trust (null when there is none); TrustedActiveDirectoryList holds it with its account as stored.</summary>
        public ActiveDirectoryDto GetTrustedActiveDirectoryDetails(int adTrustId)
        {
            var trust = Trusts.FirstOrDefault(x => x.Id == adTrustId);
            if (trust == null)
            {
                return null;
            }
            // ToDto runs twice to get two separate objects, so restoring the encrypted values on
            // the stored copy leaves the decrypted dto untouched.
            var dto = ToDto(trust);
            var stored = ToDto(trust);
            stored.ADAdmin = trust.ADAdmin;
            stored.ADAdminPassword = trust.ADAdminPassword;
            dto.TrustedActiveDirectoryList.Add(stored);
            return dto;
        }

        /// <summary>The trust's data-protection entries of the API group (none are kept).</summary>
        public ActiveDirectoryListDto RetriveManagedInformation(int adTrustId, string apiGroup, string gpoAppTypeGuid) =>
            new ActiveDirectoryListDto { ActiveDirectoryList = new List<ActiveDirectoryDto>(), Success = true };

        /// <summary>
        /// The status comes back as given and the entries are not touched.
        /// </summary>
        public StatusDto MakeDataProtectionInactive(IList<ActiveDirectoryDto> entries, StatusDto status) => status;

        public bool DeleteTrustedActiveDirectory(int adTrustId)
        {
            var trust = Trusts.FirstOrDefault(x => x.Id == adTrustId);
            if (trust == null)
            {
                return false;
            }
            // This deletes the row outright, unlike the soft delete used for gateways.
            _entities.Repository<ActiveDirectoryTrust>().Delete(trust);
            return true;
        }

        /// <summary>The group policy configurations of the organizations that use the trust (each organization is an owner).</summary>
        public IEnumerable<GroupPolicyConfigurationDto> GetGroupPolicyConfigurationsByGPOwners(string apiGroup, int adTrustId)
        {
            var trust = Trusts.FirstOrDefault(x => x.Id == adTrustId);
            // An unknown trust gives an empty list. Otherwise each listed organization is one
            // owner under a configuration numbered as the trust.
            return trust == null ? new List<GroupPolicyConfigurationDto>()
                : OrganizationIds(trust).Select(id => new GroupPolicyConfigurationDto { GroupPolicyConfigurationId = trust.Id, GroupPolicyOwnerId = id }).ToList();
        }

        public ActiveDirectoryTrustOrganizationListDto GetActiveDirectoryTrustOrganizations(List<int> organizationIds, int adTrustId)
        {
            // Ids with no Organization row are dropped silently, and TotalRecords counts only
            // those found. adTrustId is only echoed back.
            var organizations = _entities.Repository<Organization>().Where(x => organizationIds.Contains(x.Id)).ToList()
                .Select(x => new ActiveDirectoryTrustOrganizationDto { OrganizationId = x.Id, OrganizationName = x.SystemName }).ToList();
            return new ActiveDirectoryTrustOrganizationListDto { ActiveDirectoryTrustId = adTrustId, Organizations = organizations, TotalRecords = organizations.Count };
        }

        public StatusDto DeleteOrganizationFromAdTrust(List<int> organizationIds, int adTrustId) =>
            SetOrganizations(adTrustId, ids => ids.Except(organizationIds).ToList());

        /// <summary>Adds the organizations to those that use the trust; an organization that does not exist is refused (404).</summary>
        public StatusDto AddOrganizationToAdTrust(List<ActiveDirectoryTrustOrganizationDto> organizations, int adTrustId)
        {
            // Duplicates are removed first so the count check below compares like with like.
            // Example: [4,4,9] with only 4 existing gives added [4,9] and known [4], so the result
            // is 404 "organization not found: 9".
            var added = organizations.Select(x => x.OrganizationId).Distinct().ToList();
            var known = _entities.Repository<Organization>().Where(x => added.Contains(x.Id)).Select(x => x.Id).ToList();
            if (known.Count != added.Count)
            {
                return OrganizationDirectory.Fail(new StatusDto(), HttpStatusCode.NotFound, "organization not found: " + string.Join(",", added.Except(known)));
            }
            // Union keeps the existing order and adds no duplicates. Example: "3,4" plus [4,9]
            // becomes "3,4,9".
            return SetOrganizations(adTrustId, ids => ids.Union(added).ToList());
        }

        private StatusDto SetOrganizations(int adTrustId, Func<List<int>, List<int>> change)
        {
            var trust = Trusts.FirstOrDefault(x => x.Id == adTrustId);
            if (trust == null)
            {
                return OrganizationDirectory.Fail(new StatusDto(), HttpStatusCode.NotFound, "trusted Active Directory not found");
            }
            // An emptied list is stored as "", which OrganizationIds reads back as no
            // organizations.
            trust.OrganizationIds = string.Join(",", change(OrganizationIds(trust)));
            _entities.Repository<ActiveDirectoryTrust>().Update(trust);
            return OrganizationDirectory.Ok(new StatusDto());
        }
    }

    /// <summary>The API groups' settings: an appSetting "{group}:IsManagedInformationEnabled" ("true") turns managed information on.</summary>
    public class AdminDatastore
    {
        public AdminDatastore(IUnitOfWork entities)
        {
        }

        public ApiConfiguration GetApiConfiguration(string apiGroup) => new ApiConfiguration
        {
            ApiGroup = apiGroup,
            IsManagedInformationEnabled = string.Equals(ConfigurationManager.AppSettings[apiGroup + ":IsManagedInformationEnabled"], "true", StringComparison.OrdinalIgnoreCase)
        };
    }

    /// <summary>The organizations, as the first commit's Active Directory transaction reads them (none is managed by a group policy here).</summary>
    public class OrganizationDatastore
    {
        private readonly IUnitOfWork _entities;

        public OrganizationDatastore(IUnitOfWork entities)
        {
            _entities = entities;
        }

        public OrganizationDto RetrieveOrganizationByOrgId(int organizationId)
        {
            var organization = _entities.Repository<Organization>().FirstOrDefault(x => x.Id == organizationId);
            // An unknown organization gives null. IsManagedAndConfigured is always false here.
            return organization == null ? null : new OrganizationDto { OrganizationId = organization.Id, SystemName = organization.SystemName, IsManagedAndConfigured = false };
        }
    }
}
