// The agents' stand-in (see Program.cs): SharePoint site collections and subsites by URL, each with
// its users and groups; a group keeps its roles and members, a user its roles. State is in memory.
using System;
using System.Collections.Generic;
using System.Linq;
using BRARENEX.Common.Provisioning.Dtos;
using BRARENEX.Common.Provisioning.Dtos.SharePoint;

namespace Agents
{
    public class SharePointAgent
    {
        class Site
        {
            public SharePointSitePDto Details;
            public readonly Dictionary<string, SharePointUserPDto> Users = Names.Map<SharePointUserPDto>();
            public readonly Dictionary<string, SharePointGroupPDto> Groups = Names.Map<SharePointGroupPDto>();
        }

        readonly Dictionary<string, Site> _sites = Names.Map<Site>();

        Site Find(string url) => _sites.TryGetValue(url ?? "", out var site) ? site : throw new InvalidOperationException("Site " + url + " does not exist");

        /// <summary>
        /// Always succeeds and ignores the settings, since this stub has no server to reach.
        /// </summary>
        public StatusPDto CheckConnectivity(SharePointServerSettingsPDto sharePointSettingsPDto) => Program.Succeeded();

        /// <summary>The web applications (scheme and host) the sites are served from.</summary>
        public SharePointWebApplicationListPDto GetSharePointWebApplications(SharePointServerSettingsPDto sharePointSettingsPDto) =>
            new SharePointWebApplicationListPDto { WebApplications = _sites.Keys.Select(u => new Uri(u).GetLeftPart(UriPartial.Authority)).Distinct().ToList() };

        /// <summary>The templates the sites were made from.</summary>
        public SharePointWebTemplateListPDto GetSharePointWebTemplates(SharePointLocalePDto locale) =>
            new SharePointWebTemplateListPDto { Templates = _sites.Values.Select(x => x.Details.Template).Where(t => !string.IsNullOrEmpty(t)).Distinct().ToList() };

        public SharePointSitePDto CreateSharePointSite(SharePointSitePDto sitePDto)
        {
            if (_sites.ContainsKey(sitePDto.SiteUrl))
                throw new InvalidOperationException("Site " + sitePDto.SiteUrl + " already exists");
            _sites[sitePDto.SiteUrl] = new Site { Details = sitePDto };
            if (!string.IsNullOrEmpty(sitePDto.OwnerLogin))
                _sites[sitePDto.SiteUrl].Users[sitePDto.OwnerLogin] = new SharePointUserPDto { SiteUrl = sitePDto.SiteUrl, LoginName = sitePDto.OwnerLogin, Roles = new List<string> { "Owner" } };
            return sitePDto;
        }

        public StatusPDto CreateSharePointSubSite(SharePointSitePDto sitePDto)
        {
            Find(sitePDto.ParentSiteUrl);
            // The new URL is not checked to lie below ParentSiteUrl, and no owner user is added.
            // In SharePoint, a subsite's URL is always under its parent's.
            if (_sites.ContainsKey(sitePDto.SiteUrl))
                return Program.Failed("Site " + sitePDto.SiteUrl + " already exists");
            _sites[sitePDto.SiteUrl] = new Site { Details = sitePDto };
            return Program.Succeeded();
        }

        /// <summary>Removes the site and the subsites under its URL.</summary>
        public StatusPDto DeleteSharePointSite(SharePointSiteDeletePDto sitePDto)
        {
            if (!_sites.ContainsKey(sitePDto.SiteUrl ?? ""))
                return Program.Failed("Site " + sitePDto.SiteUrl + " does not exist");
            foreach (var url in _sites.Keys.Where(u => u.Equals(sitePDto.SiteUrl, StringComparison.OrdinalIgnoreCase) || u.StartsWith(sitePDto.SiteUrl + "/", StringComparison.OrdinalIgnoreCase)).ToList())
                _sites.Remove(url);
            return Program.Succeeded();
        }

        /// <summary>
        /// Subsites below the URL are removed along with it, whereas SharePoint refuses to delete a
        /// subsite that still has subsites of its own.
        /// </summary>
        public StatusPDto DeleteSharePointSubSite(SharePointSiteDeletePDto sitePDto) => DeleteSharePointSite(sitePDto);

        /// <summary>The roles given on the site, to its users and groups.</summary>
        public SharePointRoleListPDto GetSharePointSiteRoles(SharePointSitePDto sitePDto)
        {
            var site = Find(sitePDto.SiteUrl);
            return new SharePointRoleListPDto
            {
                Roles = site.Users.Values.SelectMany(u => u.Roles ?? new List<string>()).Concat(site.Groups.Values.SelectMany(g => g.Roles ?? new List<string>()))
                    .Distinct(StringComparer.OrdinalIgnoreCase).ToList()
            };
        }

        public SharePointUserPDto AddSharePointUser(SharePointUserPDto user)
        {
            var site = Find(user.SiteUrl);
            if (site.Users.ContainsKey(user.LoginName ?? ""))
                throw new InvalidOperationException("User " + user.LoginName + " already exists");
            site.Users[user.LoginName] = new SharePointUserPDto { SiteUrl = user.SiteUrl, LoginName = user.LoginName, DisplayName = user.DisplayName, Email = user.Email, Password = user.Password, Roles = user.Roles ?? new List<string>() };
            return site.Users[user.LoginName];
        }

        public StatusPDto UpdateSharePointUser(SharePointUserPDto user)
        {
            if (!Find(user.SiteUrl).Users.TryGetValue(user.LoginName ?? "", out var found))
                return Program.Failed("User " + user.LoginName + " does not exist");
            found.DisplayName = user.DisplayName ?? found.DisplayName;
            found.Email = user.Email ?? found.Email;
            found.Password = user.Password ?? found.Password;
            found.Roles = user.Roles ?? found.Roles;
            return Program.Succeeded();
        }

        public SharePointRoleListPDto GetSharePointUserRoles(SharePointUserPDto user) =>
            new SharePointRoleListPDto { Roles = Find(user.SiteUrl).Users.TryGetValue(user.LoginName ?? "", out var found) ? found.Roles : throw new InvalidOperationException("User " + user.LoginName + " does not exist") };

        public StatusPDto DeleteSharePointUser(SharePointUserDeletePDto user)
        {
            var site = Find(user.SiteUrl);
            if (!site.Users.Remove(user.LoginName ?? ""))
                return Program.Failed("User " + user.LoginName + " does not exist");
            foreach (var group in site.Groups.Values)
                group.Users?.RemoveAll(u => u.Equals(user.LoginName, StringComparison.OrdinalIgnoreCase));
            return Program.Succeeded();
        }

        public SharePointUserListPDto GetSharePointSiteUsers(SharePointSitePDto site) => new SharePointUserListPDto { Users = Find(site.SiteUrl).Users.Values.ToList() };

        public SharePointGroupPDto AddSharePointSiteGroup(SharePointGroupPDto group)
        {
            var site = Find(group.SiteUrl);
            if (site.Groups.ContainsKey(group.Name ?? ""))
                throw new InvalidOperationException("Group " + group.Name + " already exists");
            site.Groups[group.Name] = new SharePointGroupPDto { SiteUrl = group.SiteUrl, Name = group.Name, Description = group.Description, Roles = group.Roles ?? new List<string>(), Users = new List<string>() };
            return site.Groups[group.Name];
        }

        public SharePointGroupListPDto GetSharePointSiteGroups(SharePointSitePDto site) => new SharePointGroupListPDto { Groups = Find(site.SiteUrl).Groups.Values.ToList() };

        SharePointGroupPDto Group(SharePointGroupPDto group) =>
            Find(group.SiteUrl).Groups.TryGetValue(group.Name ?? "", out var found) ? found : throw new InvalidOperationException("Group " + group.Name + " does not exist");

        public StatusPDto DeleteSharePointGroup(SharePointGroupPDto group) =>
            Find(group.SiteUrl).Groups.Remove(group.Name ?? "") ? Program.Succeeded() : Program.Failed("Group " + group.Name + " does not exist");

        public SharePointUserListPDto GetSharePointGroupUsers(SharePointGroupPDto group)
        {
            var site = Find(group.SiteUrl);
            return new SharePointUserListPDto { Users = Group(group).Users.Select(u => site.Users.TryGetValue(u, out var user) ? user : new SharePointUserPDto { SiteUrl = group.SiteUrl, LoginName = u }).ToList() };
        }

        public SharePointRoleListPDto GetSharePointGroupRoles(SharePointGroupPDto group) => new SharePointRoleListPDto { Roles = Group(group).Roles };

        public StatusPDto UpdateSharePointGroupRoles(SharePointGroupPDto group)
        {
            Group(group).Roles = group.Roles ?? new List<string>();
            return Program.Succeeded();
        }

        /// <summary>Adds the site's users named in Users to the group.</summary>
        public StatusPDto AddSharePointGroupUsers(SharePointGroupPDto group)
        {
            var site = Find(group.SiteUrl);
            var found = Group(group);
            var missing = (group.Users ?? new List<string>()).Where(u => !site.Users.ContainsKey(u)).ToList();
            if (missing.Count > 0)
                return Program.Failed("Users " + string.Join(", ", missing) + " are not users of the site");
            found.Users = found.Users.Union(group.Users, StringComparer.OrdinalIgnoreCase).ToList();
            return Program.Succeeded();
        }

        public StatusPDto RemoveSharePointGroupUsers(SharePointGroupPDto group)
        {
            var found = Group(group);
            found.Users = found.Users.Except(group.Users ?? new List<string>(), StringComparer.OrdinalIgnoreCase).ToList();
            return Program.Succeeded();
        }

        public SharePointSiteDetailPDto GetSharePointSiteStats(SharePointSitePDto sitePDto)
        {
            var site = Find(sitePDto.SiteUrl);
            return new SharePointSiteDetailPDto
            {
                SiteUrl = sitePDto.SiteUrl, TotalUsers = site.Users.Count, TotalGroups = site.Groups.Count,
                TotalSubSites = _sites.Keys.Count(u => u.StartsWith(sitePDto.SiteUrl + "/", StringComparison.OrdinalIgnoreCase))
            };
        }
    }
}
