using System;
using System.Collections.Generic;
using System.Linq;
using BRARENEX.Web.Common.Enums;
using BRARENEX.Web.Models.ActiveDirectory;
using BRARENEX.Web.Models.Organizations;
using BRARENEX.Web.Models.Shared;
using Newtonsoft.Json.Linq;

namespace BRARENEX.Web.Common.ServiceClients
{
    /// <summary>
    /// The Active Directory pages' calls of this client: the organizations (GET organizations/active-directory,
    /// GET organizations/{id}) and what the pages count of an organization's objects.
    /// </summary>
    public partial class OrganizationServiceClient
    {
        /// <summary>All Active Directory organizations and sub-OUs the signed-in user sees.</summary>
        public OrganizationTreeListModel GetOrganizationTreeList(int currentOrganizationId)
        {
            var answer = CallOperation("GET organizations/active-directory", new { PageNumber = 1, PageSize = 0 });
            return answer.OperationFailed() || !(answer.Data is JObject item) ? new OrganizationTreeListModel() : item.ToObject<OrganizationTreeListModel>();
        }

        public OrganizationTreeListModel GetOrganizations(int userId, int currentOrganizationId, string parent)
        {
            return GetOrganizationTreeList(currentOrganizationId);
        }

        /// <summary>One page of the organizations, sorted by title (or by the named column of the list).</summary>
        public OrganizationTreeListModel GetOrganizationsTreeListPaged(int pageNo, int pageSize, string sortText, SortDirection sortDirection, string searchTerm)
        {
            var items = GetOrganizationTreeList(0).TreeItems.Where(o => string.IsNullOrEmpty(searchTerm)
                || (o.OrgTitle ?? string.Empty).IndexOf(searchTerm, StringComparison.OrdinalIgnoreCase) >= 0
                || (o.DomainName ?? string.Empty).IndexOf(searchTerm, StringComparison.OrdinalIgnoreCase) >= 0).ToList();
            foreach (var item in items)
            {
                item.ChildIds = items.Count(c => c.ParentId == item.OrgId);
            }
            var sortBy = typeof(OrganizationTreeItemModel).GetProperty(string.IsNullOrEmpty(sortText) ? nameof(OrganizationTreeItemModel.OrgTitle) : sortText)
                         ?? typeof(OrganizationTreeItemModel).GetProperty(nameof(OrganizationTreeItemModel.OrgTitle));
            var sorted = sortDirection == SortDirection.Descending ? items.OrderByDescending(o => sortBy.GetValue(o)) : items.OrderBy(o => sortBy.GetValue(o));
            return new OrganizationTreeListModel
            {
                TotalCount = items.Count,
                TreeItems = (pageSize > 0 ? sorted.Skip(Math.Max(pageNo - 1, 0) * pageSize).Take(pageSize) : sorted).ToList()
            };
        }

        public OrganizationDetailModel GetOrganizationById(int organizationId, int currentOrganizationId)
        {
            return ActiveDirectoryServiceClient.Read<OrganizationDetailModel>(CallOperation("GET organizations/{0}", null, organizationId));
        }

        public OrganizationDetailsModel GetOrganizationsById(int organizationId, int currentOrganizationId)
        {
            return new OrganizationDetailsModel { OrganizationsObjects = new OrganizationsObjectsModel { Organizations = GetOrganizationById(organizationId, currentOrganizationId) } };
        }

        /// <summary>What the organization allows (user and group creation), as the API records it.</summary>
        public OrganizationDetailModel GetOrganizationRoleId(int organizationId, int currentOrganizationId)
        {
            return GetOrganizationById(organizationId, currentOrganizationId);
        }

        public OrganizationDetailModel GetOrganizationTimezone(int organizationId, int currentOrganizationId)
        {
            return GetOrganizationById(organizationId, currentOrganizationId);
        }

        /// <summary>Whether the organization is a child of the other (refused when it is not).</summary>
        public Operation IsOrganizationChild(int organizationId, int parentOrganizationId)
        {
            var organization = GetOrganizationById(organizationId, parentOrganizationId);
            return !organization.Success || organization.ParentId == parentOrganizationId
                ? organization
                : ActiveDirectoryServiceClient.Refused<Operation>("403", "The organization is not a child of the current organization");
        }

        /// <summary>The link an organization gives its objects' pages; the API keeps none, so there is no link.</summary>
        public string GetOrganizationCustomLink(int organizationId, int currentOrganizationId, string organizationContext, string distinguishedName, string objectClass, string objectType, bool isEdit)
        {
            return string.Empty;
        }

        /// <summary>The modules the objects pages pick from, each of them selected.</summary>
        public List<AyncComboboxDataOptionModel> GetSelectedModules(int organizationId, List<string> modules)
        {
            return modules.Select(module => new AyncComboboxDataOptionModel(module, module) { selected = true }).ToList();
        }

        /// <summary>The organization's users, disabled users, groups and contacts, counted from its objects.</summary>
        public ResourceQuotasModel GetResourceQuotas(int organizationId)
        {
            var objects = new ActiveDirectoryServiceClient().GetOrganizationObjects(new OrganizationObjectSearchModel { OrganizationId = organizationId });
            var list = objects.OrganizationObjects ?? new List<OrganizationObjectModel>();
            Func<string, int, QuotaResourceModel> count = (name, used) => new QuotaResourceModel { Name = name, Used = used, TotalAllocation = used, NormalUsed = used };
            return new ResourceQuotasModel
            {
                QuotaResources = new List<QuotaResourceModel>
                {
                    count(QuotaResource.Users.ToString(), list.Count(o => o.ObjectType == "user")),
                    count(QuotaResource.DisabledUsers.ToString(), list.Count(o => o.ObjectType == "user" && !o.Enabled)),
                    count(QuotaResource.Groups.ToString(), list.Count(o => o.ObjectType == "group")),
                    count(QuotaResource.Contacts.ToString(), list.Count(o => o.ObjectType == "contact"))
                }
            };
        }

        /// <summary>The organization's counts of the given resources (all when none are given).</summary>
        public SubOusStatsModel GetSubOus(int organizationId, IEnumerable<string> resources)
        {
            var wanted = resources?.ToList();
            var quotas = GetResourceQuotas(organizationId).QuotaResources.Where(q => wanted == null || wanted.Contains(q.Name)).ToList();
            return new SubOusStatsModel
            {
                Valid = new List<StatsModel>
                {
                    new StatsModel { OuId = organizationId, OuName = GetOrganizationById(organizationId, organizationId).Title, TotalAllocation = quotas.Sum(q => q.Used), ResourceStats = quotas }
                }
            };
        }
    }
}
