/*
 * Records SharePoint site collections and subsites as SharePointSite rows and keeps them in step
 * with the SharePoint server reached through the organization's server role. Creating and deleting
 * call the server first through OnSharePoint and only then write or remove rows inside a
 * UnitOfWorkScope, so a failed server call leaves the rows untouched. Try turns such failures into
 * 502 results. Lookups and listings read rows and map them with ToDto, which also works out the
 * organization's default site. OnSharePoint is internal and static so that the group, server and
 * service transactions share the same endpoint handling.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using BRARENEX.Common.Provisioning.Dtos.SharePoint;
using BRARENEX.DAL.Core;
using BRARENEX.DAL.Entities;
using BRARENEX.Provisioning.Endpoints.Interfaces;
using BRARENEX.Workflow.Apis.Models.ServerRoles;
using BRARENEX.Workflow.Apis.Models.SharePoint;
using BRARENEX.Workflow.Apis.Models.Shared;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;
using static BRARENEX.Workflow.Apis.Transactions.OrganizationDirectory;

namespace BRARENEX.Workflow.Apis.Transactions
{
    /// <summary>
    /// The SharePoint site collections and subsites of the organizations (SharePointSite rows, by
    /// URL), made on the SharePoint server of the organization's role through its agent. A site's
    /// URL is https://&lt;server&gt;/sites/&lt;name&gt;, a subsite's its parent's URL and /&lt;name&gt;.
    /// </summary>
    public class SharePointSiteTransaction : TransactionBase, ISharePointSiteTransaction
    {
        public IEndpointsTransaction Endpoints { get; set; }

        /// <summary>
        /// Used only by ImportSharePointSite to record an organization that does not exist yet, so
        /// it must be assigned before such an import.
        /// </summary>
        public IOrganizationTransaction Organizations { get; set; }

        public SharePointSiteTransaction(IErrorLogTransaction logger, string transectionName) : base(logger, transectionName)
        {
        }

        #region Helpers

        /// <summary>
        /// Returns null when no row has the id; each caller chooses between answering 404 and
        /// returning null.
        /// </summary>
        private static SharePointSite Row(int siteId) => new UnitOfWork().Repository<SharePointSite>().FirstOrDefault(x => x.Id == siteId);

        private static SharePointSiteDto ToDto(SharePointSite row)
        {
            var organization = Find(row.OrganizationId);
            // The default site is the organization's top-level site with the smallest Id.
            // DefaultIfEmpty(0) stops Min from throwing when the organization has none. Example:
            // top-level ids 7 and 12 make 7 the default and 12 not; subsites are never the
            // default.
            var first = new UnitOfWork().Repository<SharePointSite>().Where(x => x.OrganizationId == row.OrganizationId && x.ParentSiteId == 0).Select(x => x.Id).ToList().DefaultIfEmpty(0).Min();
            // OrganizationName is null when Find returns no organization. AssignedOrgs always
            // holds just the row's own organization.
            return new SharePointSiteDto
            {
                SiteId = row.Id,
                OrganizationId = row.OrganizationId,
                OrganizationName = organization?.SystemName,
                SystemName = row.SystemName,
                SiteUrl = row.SiteUrl,
                Template = row.Template,
                ServerRoleId = row.ServerRoleId,
                OwnerId = row.OwnerId,
                IsDefaultSite = row.ParentSiteId == 0 && row.Id == first,
                AssignedOrgs = new List<SharePointSiteAssignedOrgDto> { new SharePointSiteAssignedOrgDto { OrgId = row.OrganizationId, SiteId = row.Id } }
            };
        }

        /// <summary>Runs the operation on the SharePoint server of the role; a failure or fault throws with its message.</summary>
        internal static T OnSharePoint<T>(IEndpointsTransaction endpoints, int serverRoleId, Func<ISharePointServerEndpoint, T> operation)
        {
            // A role with no server IP throws before any endpoint is opened.
            var ip = ServerIp(serverRoleId) ?? throw new InvalidOperationException(NoServer);
            // The endpoint is disposed whether the operation returns or throws.
            using (var sharePoint = endpoints.GetSharePointServerEndpoint(ip))
            {
                var result = operation(sharePoint);
                // Only StatusPDto results are checked; results of any other type are returned
                // without a check.
                if (result is Common.Provisioning.Dtos.StatusPDto status && !status.IsSucceed)
                {
                    throw new InvalidOperationException(string.Join("; ", status.Errors));
                }
                return result;
            }
        }

        private T OnSharePoint<T>(int serverRoleId, Func<ISharePointServerEndpoint, T> operation) => OnSharePoint(Endpoints, serverRoleId, operation);

        /// <summary>The answer of a SharePoint operation, or a failed one (502) with the server's message.</summary>
        private static T Try<T>(T result, Func<T> operation) where T : StatusDto
        {
            try
            {
                // The answer is not passed through Ok here, so each operation calls Ok itself.
                return operation();
            }
            catch (Exception ex)
            {
                return Fail(result, HttpStatusCode.BadGateway, ex.Message);
            }
        }

        private static SharePointSite Save(SharePointSite row)
        {
            using (var scope = new UnitOfWorkScope())
            {
                var rows = new UnitOfWork().Repository<SharePointSite>();
                // An Id of 0 marks a new row. Callers read row.Id after saving a new row, as
                // AddSharePointSubSite does.
                if (row.Id == 0) rows.Add(row); else rows.Update(row);
                scope.Complete();
            }
            return row;
        }

        private static string HostOf(int serverRoleId)
        {
            var ip = ServerIp(serverRoleId);
            var server = new UnitOfWork().Repository<Server>().FirstOrDefault(x => x.Ip == ip);
            // Uses the server's Name, joined to its Domain when one is set, and falls back to the
            // bare IP when no Server row has that IP. Example: Name sp01 with Domain corp.local
            // gives sp01.corp.local.
            return string.IsNullOrEmpty(server?.Domain) ? server?.Name ?? ip : server.Name + "." + server.Domain;
        }

        #endregion

        /// <summary>
        /// Makes the site collection for the organization on its SharePoint server and records it; a
        /// URL that is taken is refused (409).
        /// </summary>
        public SharePointSiteDto AddSharePointSite(SharePointSiteDto sharePointSiteDto, ServerRoleDto serverRoleDetails)
        {
            var organization = Find(sharePointSiteDto.OrganizationId);
            if (organization == null)
            {
                return Fail(sharePointSiteDto, HttpStatusCode.NotFound, "organization not found");
            }
            // A ServerRoleDto with a positive RoleId overrides the organization's role; null
            // details or a RoleId of 0 keep the organization's role.
            var roleId = serverRoleDetails?.RoleId > 0 ? serverRoleDetails.RoleId : organization.ServerRoleId;
            var url = "https://" + HostOf(roleId) + "/sites/" + sharePointSiteDto.SystemName;
            // The duplicate check runs on the computed URL before the server is called, so a 409
            // costs no server work.
            if (new UnitOfWork().Repository<SharePointSite>().Any(x => x.SiteUrl == url))
            {
                return Fail(sharePointSiteDto, HttpStatusCode.Conflict, "Site " + url + " already exists");
            }
            return Try(sharePointSiteDto, () =>
            {
                // The owner login is the user name of the organization's owner, or null when no
                // such user exists.
                var owner = new UnitOfWork().Repository<User>().FirstOrDefault(x => x.Id == organization.OwnerId)?.UserName;
                var made = OnSharePoint(roleId, sharePoint => sharePoint.CreateSharePointSite(new SharePointSitePDto { SiteUrl = url, Name = sharePointSiteDto.SystemName, Template = sharePointSiteDto.Template, OwnerLogin = owner }));
                // When the server returns a non-null URL, it is recorded instead of the computed
                // one.
                var row = Save(new SharePointSite
                {
                    OrganizationId = organization.Id, SystemName = sharePointSiteDto.SystemName, SiteUrl = made.SiteUrl ?? url, Template = sharePointSiteDto.Template,
                    ServerRoleId = roleId, OwnerId = organization.OwnerId, CreatedDate = DateTime.Now
                });
                var dto = Ok(ToDto(row));
                // Marks the result 201 Created.
                dto.HttpStatus = HttpStatusCode.Created;
                return dto;
            });
        }

        public SharePointSiteListDto GetAllSharePointSites(SharePointSiteSearchDto searchDetails)
        {
            // The organization filter runs in the repository query. The search term is then
            // matched in memory, case-insensitively, against the system name and URL joined by a
            // space. Ordering by Id keeps the pages stable.
            var rows = new UnitOfWork().Repository<SharePointSite>().Where(x => x.ParentSiteId == 0 && (searchDetails.OrganizationId == 0 || x.OrganizationId == searchDetails.OrganizationId)).ToList()
                .Where(x => string.IsNullOrEmpty(searchDetails.SearchTerm) || (x.SystemName + " " + x.SiteUrl).IndexOf(searchDetails.SearchTerm, StringComparison.OrdinalIgnoreCase) >= 0).OrderBy(x => x.Id).ToList();
            // A PageSize of 0 or less returns everything; a PageNumber of 0 or less is treated as
            // 1. Example: PageNumber 3 with PageSize 10 skips 20 rows and takes 10.
            var page = searchDetails.PageSize > 0 ? rows.Skip(Math.Max(searchDetails.PageNumber - 1, 0) * searchDetails.PageSize).Take(searchDetails.PageSize) : rows;
            // TotalRecords counts every match before paging.
            return Ok(new SharePointSiteListDto { Sites = page.Select(ToDto).ToList(), TotalRecords = rows.Count });
        }

        /// <summary>The subsites of a site.</summary>
        public SharePointSiteListDto GetAllSharePointSubSites(int sharePointSiteId)
        {
            // Returns direct children only and does not check that the parent exists, so an
            // unknown id gives an empty list.
            var rows = new UnitOfWork().Repository<SharePointSite>().Where(x => x.ParentSiteId == sharePointSiteId).ToList();
            return Ok(new SharePointSiteListDto { Sites = rows.Select(ToDto).ToList(), TotalRecords = rows.Count });
        }

        public SharePointSiteDto GetSharePointSiteDetails(int sharePointSiteId)
        {
            var row = Row(sharePointSiteId);
            return row == null ? Fail(new SharePointSiteDto { SiteId = sharePointSiteId }, HttpStatusCode.NotFound, "site not found") : Ok(ToDto(row));
        }

        /// <summary>The site, or null when there is none.</summary>
        public SharePointSiteDto GetSharePointSite(int sharePointSiteId)
        {
            var row = Row(sharePointSiteId);
            return row == null ? null : Ok(ToDto(row));
        }

        /// <summary>
        /// Behaves like GetSharePointSite, including returning null.
        /// </summary>
        public SharePointSiteDto GetSharePointSiteEssentialInfo(int sharePointSiteId) => GetSharePointSite(sharePointSiteId);

        /// <summary>Removes the site (or subsite) and its subsites from the SharePoint server, then their rows.</summary>
        public StatusDto DeleteSharePointSite(SharePointSiteDeleteDto deleteDto)
        {
            var row = Row(deleteDto.SiteId);
            if (row == null)
            {
                return Fail(new StatusDto(), HttpStatusCode.NotFound, "site not found");
            }
            return Try(new StatusDto(), () =>
            {
                // A top-level row (ParentSiteId 0) is removed as a site collection and any other
                // row as a subsite. A failure here throws before any row is touched.
                OnSharePoint(row.ServerRoleId, sharePoint => row.ParentSiteId == 0
                    ? sharePoint.DeleteSharePointSite(new SharePointSiteDeletePDto { SiteUrl = row.SiteUrl })
                    : sharePoint.DeleteSharePointSubSite(new SharePointSiteDeletePDto { SiteUrl = row.SiteUrl }));
                using (var scope = new UnitOfWorkScope())
                {
                    var rows = new UnitOfWork().Repository<SharePointSite>();
                    // Removes the row and its direct subsites in one scope.
                    foreach (var site in rows.Where(x => x.Id == row.Id || x.ParentSiteId == row.Id).ToList())
                    {
                        rows.Delete(site);
                    }
                    scope.Complete();
                }
                return Ok(new StatusDto { Message = "Site " + row.SiteUrl + " deleted" });
            });
        }

        public SharePointRoleListDto GetSharePointSiteRoles(SharePointSiteDto sharePointSiteDto)
        {
            var row = Row(sharePointSiteDto.SiteId);
            if (row == null)
            {
                return Fail(new SharePointRoleListDto(), HttpStatusCode.NotFound, "site not found");
            }
            // Role names arrive as strings and are wrapped as SharePointRoleDto; a null list
            // becomes empty.
            return Try(new SharePointRoleListDto(), () => Ok(new SharePointRoleListDto
            {
                Roles = (OnSharePoint(row.ServerRoleId, sharePoint => sharePoint.GetSharePointSiteRoles(new SharePointSitePDto { SiteUrl = row.SiteUrl })).Roles ?? new List<string>())
                    .Select(x => new SharePointRoleDto { Name = x }).ToList()
            }));
        }

        /// <summary>Makes the subsite under its parent site on the SharePoint server and records it.</summary>
        public SharePointSubSiteDto AddSharePointSubSite(SharePointSubSiteDto sharePointSiteDto)
        {
            // The parent may itself be a subsite, since any recorded row is accepted.
            var parent = Row(sharePointSiteDto.ParentSiteId);
            if (parent == null)
            {
                return Fail(sharePointSiteDto, HttpStatusCode.NotFound, "site not found");
            }
            var url = parent.SiteUrl + "/" + sharePointSiteDto.SystemName;
            if (new UnitOfWork().Repository<SharePointSite>().Any(x => x.SiteUrl == url))
            {
                return Fail(sharePointSiteDto, HttpStatusCode.Conflict, "Site " + url + " already exists");
            }
            return Try(sharePointSiteDto, () =>
            {
                OnSharePoint(parent.ServerRoleId, sharePoint => sharePoint.CreateSharePointSubSite(new SharePointSitePDto { SiteUrl = url, Name = sharePointSiteDto.SystemName, Template = sharePointSiteDto.Template, ParentSiteUrl = parent.SiteUrl }));
                // The subsite takes its organization, server role and owner from the parent.
                var row = Save(new SharePointSite
                {
                    OrganizationId = parent.OrganizationId, ParentSiteId = parent.Id, SystemName = sharePointSiteDto.SystemName, SiteUrl = url, Template = sharePointSiteDto.Template,
                    ServerRoleId = parent.ServerRoleId, OwnerId = parent.OwnerId, CreatedDate = DateTime.Now
                });
                // The caller's DTO is filled in and returned instead of being rebuilt with ToDto.
                sharePointSiteDto.SiteId = row.Id;
                sharePointSiteDto.SiteUrl = url;
                sharePointSiteDto.OrganizationId = parent.OrganizationId;
                var dto = Ok(sharePointSiteDto);
                dto.HttpStatus = HttpStatusCode.Created;
                return dto;
            });
        }

        public SharePointSiteDetailDto GetSharePointSiteStats(SharePointSiteDto sharePointSiteDto)
        {
            var row = Row(sharePointSiteDto.SiteId);
            if (row == null)
            {
                return Fail(new SharePointSiteDetailDto(), HttpStatusCode.NotFound, "site not found");
            }
            return Try(new SharePointSiteDetailDto(), () =>
            {
                var stats = OnSharePoint(row.ServerRoleId, sharePoint => sharePoint.GetSharePointSiteStats(new SharePointSitePDto { SiteUrl = row.SiteUrl }));
                // Only the three counts are copied from the agent's answer.
                return Ok(new SharePointSiteDetailDto { SiteId = row.Id, SiteUrl = row.SiteUrl, TotalUsers = stats.TotalUsers, TotalGroups = stats.TotalGroups, TotalSubSites = stats.TotalSubSites });
            });
        }

        /// <summary>Records a site that exists on the SharePoint server, under its organization (recorded first when new).</summary>
        public SharePointSiteDto ImportSharePointSite(SharePointSiteDto sharePointSiteDto, int apiUserId, int serverRoleId)
        {
            // A non-zero serverRoleId overrides the DTO's value, and an OwnerId of 0 falls back to
            // apiUserId.
            if (serverRoleId != 0)
            {
                sharePointSiteDto.ServerRoleId = serverRoleId;
            }
            if (sharePointSiteDto.OwnerId == 0)
            {
                sharePointSiteDto.OwnerId = apiUserId;
            }
            if (Find(sharePointSiteDto.OrganizationId) == null)
            {
                // An unknown organization is recorded first from the site's name, owner and role.
                // If that fails, its status and message are passed back unchanged.
                var imported = Organizations.ImportSharePointOrganization(new SharePointSiteDto { SystemName = sharePointSiteDto.SystemName, OwnerId = sharePointSiteDto.OwnerId, ServerRoleId = sharePointSiteDto.ServerRoleId }, null);
                if (!imported.Success)
                {
                    return Fail(sharePointSiteDto, imported.HttpStatus, imported.Message);
                }
                sharePointSiteDto.OrganizationId = imported.OrganizationId;
            }
            // The organization is read again so a newly imported one is used. The row's role and
            // owner come from the organization, not from the DTO.
            var organization = Find(sharePointSiteDto.OrganizationId);
            // A given SiteUrl is kept as it is; only an empty one is built from the organization's
            // server host and the system name.
            var url = string.IsNullOrEmpty(sharePointSiteDto.SiteUrl) ? "https://" + HostOf(organization.ServerRoleId) + "/sites/" + sharePointSiteDto.SystemName : sharePointSiteDto.SiteUrl;
            if (new UnitOfWork().Repository<SharePointSite>().Any(x => x.SiteUrl == url))
            {
                return Fail(sharePointSiteDto, HttpStatusCode.Conflict, "Site " + url + " already exists");
            }
            // Nothing is sent to the server here; the row is only recorded.
            var row = Save(new SharePointSite
            {
                OrganizationId = organization.Id, SystemName = sharePointSiteDto.SystemName, SiteUrl = url, Template = sharePointSiteDto.Template,
                ServerRoleId = organization.ServerRoleId, OwnerId = organization.OwnerId, CreatedDate = DateTime.Now
            });
            return Ok(ToDto(row));
        }

        public SharePointGroupListDto GetSharePointGroups(int sharePointSiteId)
        {
            var row = Row(sharePointSiteId);
            if (row == null)
            {
                return Fail(new SharePointGroupListDto(), HttpStatusCode.NotFound, "site not found");
            }
            // Server failures come back as a 502 list result instead of being thrown. A null
            // Groups or Roles list becomes empty, and Users are passed through unchanged.
            return Try(new SharePointGroupListDto(), () => Ok(new SharePointGroupListDto
            {
                Groups = (OnSharePoint(row.ServerRoleId, sharePoint => sharePoint.GetSharePointSiteGroups(new SharePointSitePDto { SiteUrl = row.SiteUrl })).Groups ?? new List<SharePointGroupPDto>())
                    .Select(x => new SharePointGroupDto
                    {
                        SiteId = row.Id, Name = x.Name, Description = x.Description, Users = x.Users,
                        Roles = (x.Roles ?? new List<string>()).Select(r => new SharePointRoleDto { Name = r }).ToList()
                    }).ToList()
            }));
        }
    }
}
