/*
 * Manages SharePoint Online site collections by keeping an O365SharePointSite row alongside a
 * tenant object of the SharePointSite kind, keyed by the site URL. Adding and deleting change the
 * tenant first and touch the database only when the tenant reports success. On failure they return
 * the tenant's status as it is instead of going through Check. Lookups read only the database,
 * except the site roles, which gather the roles of SharePointGroup objects whose Site property
 * equals the site URL. Customer notification settings are read from and written to
 * HcConfigurations by section; some methods pass straight through to the organization transaction.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using BRARENEX.Common.Provisioning.Dtos.Office365;
using BRARENEX.DAL.Core;
using BRARENEX.DAL.Entities;
using BRARENEX.Workflow.Apis.Models.Exchange;
using BRARENEX.Workflow.Apis.Models.ExchangeServer;
using BRARENEX.Workflow.Apis.Models.Office365;
using BRARENEX.Workflow.Apis.Models.Shared;
using BRARENEX.Workflow.Apis.Models.SharePoint;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;
using static BRARENEX.Workflow.Apis.Transactions.OrganizationDirectory;

namespace BRARENEX.Workflow.Apis.Transactions
{
    /// <summary>
    /// SharePoint Online of the Office 365 organizations: an O365SharePointSite row names a site
    /// collection, and the tenant keeps it (by its URL) with its title and template. The customer
    /// notification settings are a section of the panel's settings (HcConfigurations).
    /// </summary>
    public class Office365SharePointSiteTransaction : TransactionBase, IOffice365SharePointSiteTransaction
    {
        /// <summary>
        /// Also used by the group transaction for its not-found answer when a site id is unknown.
        /// </summary>
        public const string SiteNotFound = "SharePoint site not found";
        private const string Kind = Office365Kinds.SharePointSite;

        /// <summary>
        /// Passed to every Office365Tenant call; it must be assigned before use.
        /// </summary>
        public IEndpointsTransaction Endpoints { get; set; }
        public IOrganizationTransaction OrganizationTransaction { get; set; }

        public Office365SharePointSiteTransaction(IErrorLogTransaction logger, string transectionName) : base(logger, transectionName)
        {
        }

        private static O365SharePointSiteDto ToDto(O365SharePointSite row) => new O365SharePointSiteDto
        {
            SharePointSiteId = row.Id, OrganizationId = row.OrganizationId, OwnerApiUserId = row.OwnerId, Url = row.Url, Title = row.Title, Description = row.Description, Template = row.Template, Status = row.Status
        };

        /// <summary>Adds the site collection (its URL the template filled with the organization's name) to the tenant and records it.</summary>
        public O365SharePointSiteDto AddSharePointSiteCollection(int organizationId, string systemName, string urlTemplate, string title, string description, string externalOrganizationId, int status)
        {
            var org = Find(organizationId);
            // The template's placeholder is filled with systemName and followed by /sites/ and the
            // title as given. For example, systemName org1 and title team give the filled template
            // plus /sites/team.
            var url = string.Format(urlTemplate, systemName) + "/sites/" + title;
            // Run is given a DTO carrying the organization, URL and title. The tenant object also
            // records the external organization id as TenantId, which is null when called from
            // AddOffice365SharePointSite.
            var added = Office365Tenant.Run(Endpoints, org, new O365SharePointSiteDto { OrganizationId = organizationId, Url = url, Title = title },
                o => o.AddObject(Office365Tenant.Item(org, Kind, url, new Dictionary<string, string> { ["Title"] = title, ["Description"] = description, ["TenantId"] = externalOrganizationId })));
            if (!added.Success)
            {
                // On failure the status object from Run is returned as is, and no row is written.
                return added;
            }
            using (var scope = new UnitOfWorkScope())
            {
                // The owner is copied from the organization. Template is not set here, so the
                // web-template list, which skips rows with a null Template, does not include sites
                // added this way.
                var row = new UnitOfWork().Repository<O365SharePointSite>().Add(new O365SharePointSite { OrganizationId = organizationId, OwnerId = org.OwnerId, Url = url, Title = title, Description = description, Status = status });
                scope.Complete();
                return Ok(ToDto(row));
            }
        }

        /// <summary>The site collection; null when there is none.</summary>
        public O365SharePointSiteDto GetById(int siteId)
        {
            var row = new UnitOfWork().Repository<O365SharePointSite>().FirstOrDefault(x => x.Id == siteId);
            // Returns null rather than a failed status; the group transaction turns that null into
            // a 404.
            return row == null ? null : ToDto(row);
        }

        /// <summary>
        /// Passes straight through to the organization transaction's public-folder mailbox search
        /// for this organization.
        /// </summary>
        public ExchangePfMailboxesDto GetAllExchangeOnlineArchivingMailBoxes(int organizationId) =>
            OrganizationTransaction.GetAllOffice365OrganizationPfMailboxes(new Office365PfMailboxSearchDto { OrganizationId = organizationId });

        /// <summary>The web templates that the organization's site collections use.</summary>
        public O365SharePointOnlineWebTemplateListDto GetMicrosoftO365SharePointWebTemplate(int organizationId, O365SharePointGetWebTemplateDto webTemplateDto) => Ok(new O365SharePointOnlineWebTemplateListDto
        {
            WebTemplates = new UnitOfWork().Repository<O365SharePointSite>().Where(x => x.OrganizationId == organizationId && x.Template != null).Select(x => x.Template).ToList()
                .Distinct().Select(x => new O365SharePointOnlineWebTemplateDto { Name = x, Title = x }).ToList()
        });

        public ActiveSyncPoliciesDto GetSpecificActiveSyncPolicies(string instanceUrl, string microsoftOnlineServicesId, int apiUserId, int organizationId) =>
            OrganizationTransaction.GetOrganizationAllActiveSyncPolicies(organizationId);

        /// <summary>The settings of the section, with the licence alert's default duration among them.</summary>
        public List<ConfigurationItemInputDto> IsMicrosoftO365CustomerNotificationSettings(string alertDurationSetting, string section)
        {
            // Copies each setting of the section into an input item with its name and value.
            var settings = GetSectionSettings(section).Select(x => new ConfigurationItemInputDto { SystemName = x.SettingName, Value = x.Value }).ToList();
            // When the section lacks the alert-duration setting, it is added with the first value
            // of a section named by alertDurationSetting itself, or null when that section has
            // none.
            if (settings.All(x => x.SystemName != alertDurationSetting))
            {
                settings.Add(new ConfigurationItemInputDto { SystemName = alertDurationSetting, Value = GetSectionSettings(alertDurationSetting).Select(x => x.Value).FirstOrDefault() });
            }
            return settings;
        }

        /// <summary>Stores each setting of the panel in the section.</summary>
        public StatusDto SaveMicrosoftO365OrCloudServicesCustomerNotificationSettings(List<ConfigurationItemInputDto> items, string section)
        {
            // All items are handled inside one scope, and Complete is called once after the loop.
            using (var scope = new UnitOfWorkScope())
            {
                var rows = new UnitOfWork().Repository<HcConfigurations>();
                foreach (var item in items)
                {
                    // Matches on section, setting name and an OwnerId of 0. A match has its value
                    // updated; otherwise a new row is added without setting OwnerId.
                    var row = rows.FirstOrDefault(x => x.Section == section && x.SettingName == item.SystemName && x.OwnerId == 0);
                    if (row == null)
                    {
                        rows.Add(new HcConfigurations { Section = section, SettingName = item.SystemName, Value = item.Value });
                    }
                    else
                    {
                        row.Value = item.Value;
                        rows.Update(row);
                    }
                }
                scope.Complete();
            }
            return Ok(new StatusDto());
        }

        #region The first forms of the contract

        /// <summary>
        /// Needs an exact OrganizationId; unlike the mailbox search, 0 does not mean all. The
        /// search term is applied in memory to title and URL, without regard to case.
        /// </summary>
        public O365SharePointSiteListDto GetAllOffice365SharePointSites(O365SharePointSiteSearchDto searchDetails) => Ok(new O365SharePointSiteListDto
        {
            SharePointSites = new UnitOfWork().Repository<O365SharePointSite>().Where(x => x.OrganizationId == searchDetails.OrganizationId).OrderBy(x => x.Id).ToList()
                .Where(x => string.IsNullOrEmpty(searchDetails.SearchTerm) || (x.Title + " " + x.Url).IndexOf(searchDetails.SearchTerm, StringComparison.OrdinalIgnoreCase) >= 0).Select(ToDto).ToList()
        });

        /// <summary>
        /// Takes the system name from the organization when it exists, uses the fixed URL template
        /// and passes no external organization id.
        /// </summary>
        public O365SharePointSiteDto AddOffice365SharePointSite(O365SharePointSiteDto sharePointSiteDto) =>
            AddSharePointSiteCollection(sharePointSiteDto.OrganizationId, Find(sharePointSiteDto.OrganizationId)?.SystemName, Common.Constants.ApplicationConstants.SharePointSiteUrlTemplate, sharePointSiteDto.Title, sharePointSiteDto.Description, null, sharePointSiteDto.Status);

        public O365SharePointOnlineWebTemplateListDto GetOffice365WebTemplates(O365SharePointGetWebTemplateDto webTemplateDto) => GetMicrosoftO365SharePointWebTemplate(webTemplateDto.OrganizationId, webTemplateDto);

        public SharePointSiteDto GetOffice365SharePointSiteDetails(int sharePointSiteId)
        {
            var row = new UnitOfWork().Repository<O365SharePointSite>().FirstOrDefault(x => x.Id == sharePointSiteId);
            // A missing site is returned as a failed DTO rather than thrown. The answer's
            // SystemName holds the site's Title.
            return row == null ? Fail(new SharePointSiteDto { SiteId = sharePointSiteId }, HttpStatusCode.NotFound, SiteNotFound)
                : Ok(new SharePointSiteDto { SiteId = row.Id, OrganizationId = row.OrganizationId, SystemName = row.Title, SiteUrl = row.Url, Template = row.Template, OwnerId = row.OwnerId });
        }

        public StatusDto DeleteOffice365SharePointSite(O365SharePointSiteDeleteDto sharePointSiteDelete)
        {
            var rows = new UnitOfWork().Repository<O365SharePointSite>();
            var row = rows.FirstOrDefault(x => x.Id == sharePointSiteDelete.SharePointSiteId);
            if (row == null)
            {
                return Fail(new StatusDto(), HttpStatusCode.NotFound, SiteNotFound);
            }
            var org = Find(row.OrganizationId);
            // The tenant object is removed first; when that fails, its status is returned and the
            // row is kept.
            var removed = Office365Tenant.Run(Endpoints, org, new StatusDto(), o => o.RemoveObject(Office365Tenant.Item(org, Kind, row.Url)));
            if (!removed.Success)
            {
                return removed;
            }
            using (var scope = new UnitOfWorkScope())
            {
                // The row is deleted only after the tenant has accepted the removal.
                rows.Delete(row);
                scope.Complete();
            }
            return Ok(new StatusDto());
        }

        public O365SharePointOnlineTenantDetailsDto GetSharePointTenantDetails(int organizationId)
        {
            var org = Find(organizationId);
            // RootSiteUrl is the same URL template filled with the system name, without the /sites
            // part.
            return org == null ? Fail(new O365SharePointOnlineTenantDetailsDto { OrganizationId = organizationId }, HttpStatusCode.NotFound, Office365Tenant.NotOffice365)
                : Ok(new O365SharePointOnlineTenantDetailsDto { OrganizationId = organizationId, TenantName = org.SystemName, RootSiteUrl = string.Format(Common.Constants.ApplicationConstants.SharePointSiteUrlTemplate, org.SystemName) });
        }

        /// <summary>The roles given on the site's groups.</summary>
        public SharePointRoleListDto GetOffice365SharePointSiteRoles(GetO365SharePointSiteRolesDto siteRolesDto)
        {
            var row = new UnitOfWork().Repository<O365SharePointSite>().FirstOrDefault(x => x.Id == siteRolesDto.SharePointSiteId);
            if (row == null)
            {
                return Fail(new SharePointRoleListDto { Roles = new List<SharePointRoleDto>() }, HttpStatusCode.NotFound, SiteNotFound);
            }
            // Reads all SharePointGroup objects of the organization and keeps those whose Site
            // property equals the site's URL.
            var groups = Office365Tenant.List(Endpoints, Find(row.OrganizationId), Office365Kinds.SharePointGroup).Where(x => x.Property("Site") == row.Url);
            // Merges the roles of all matching groups without duplicates; for example, groups with
            // [Read, Edit] and [Edit] give Read and Edit.
            return Ok(new SharePointRoleListDto { Roles = groups.SelectMany(x => x.Values("Roles")).Distinct().Select(x => new SharePointRoleDto { Name = x }).ToList() });
        }

        #endregion
    }
}
