using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using BRARENEX.Common.Provisioning.Dtos;
using BRARENEX.Common.Provisioning.Dtos.Office365;
using BRARENEX.DAL.Core;
using BRARENEX.DAL.Entities;
using BRARENEX.Provisioning.Endpoints.Interfaces;
using BRARENEX.Workflow.Apis.Models.Shared;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;
using static BRARENEX.Workflow.Apis.Transactions.OrganizationDirectory;

namespace BRARENEX.Workflow.Apis.Transactions
{
    /// <summary>
    /// The Office 365 tenant of an organization: the organization's system name on the Office 365
    /// service of the server that holds the organization's server role.
    /// </summary>
    public static class Office365Tenant
    {
        public const string NotOffice365 = "Not an Office 365 organization";

        /// <summary>Runs the operation on the organization's Office 365 service; throws when no server holds its role.</summary>
        public static T Call<T>(IEndpointsTransaction endpoints, Organization organization, Func<IOffice365Endpoint, T> operation)
        {
            var ip = ServerIp(organization.ServerRoleId) ?? throw new InvalidOperationException(NoServer);
            using (var office365 = (endpoints ?? new EndpointsTransaction()).GetOffice365Endpoint(ip))
            {
                return operation(office365);
            }
        }

        /// <summary>The operation's answer as a status: 502 with the service's errors when it failed or could not be reached.</summary>
        public static T Run<T>(IEndpointsTransaction endpoints, Organization organization, T status, Func<IOffice365Endpoint, StatusPDto> operation) where T : StatusDto
        {
            if (organization == null || organization.OrganizationType != OrganizationTransaction.Office365)
            {
                return Fail(status, HttpStatusCode.NotFound, NotOffice365);
            }
            try
            {
                var answer = Call(endpoints, organization, operation);
                return answer.IsSucceed ? Ok(status) : Fail(status, HttpStatusCode.BadGateway, string.Join("; ", answer.Errors));
            }
            catch (Exception ex)
            {
                return Fail(status, HttpStatusCode.BadGateway, ex.Message);
            }
        }

        /// <summary>Whether the caller sees the organization: an internal call (0), the host, its owner or the one who made its owner.</summary>
        public static bool Visible(Organization organization, int apiUserId)
        {
            if (organization == null || organization.OrganizationType != OrganizationTransaction.Office365)
            {
                return false;
            }
            if (apiUserId == 0 || organization.OwnerId == apiUserId)
            {
                return true;
            }
            var users = new UnitOfWork().Repository<User>();
            return users.Any(x => x.Id == apiUserId && x.IsHost == true) || users.Any(x => x.Id == organization.OwnerId && x.CreatedBy == apiUserId);
        }

        /// <summary>The values of a property that holds a comma-separated list.</summary>
        public static List<string> Values(this Office365ObjectPDto item, string name) =>
            (item?.Property(name) ?? "").Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).ToList();

        /// <summary>Adds the values to, or removes them from, a list property of the tenant object.</summary>
        public static StatusDto ChangeValues(IEndpointsTransaction endpoints, Organization organization, string kind, string name, string property, IEnumerable<string> values, bool add)
        {
            var current = List(endpoints, organization, kind, name).FirstOrDefault().Values(property);
            foreach (var value in values ?? new string[0])
            {
                current.RemoveAll(x => string.Equals(x, value, StringComparison.OrdinalIgnoreCase));
                if (add)
                {
                    current.Add(value);
                }
            }
            return Run(endpoints, organization, new StatusDto(), o => o.UpdateObject(Item(organization, kind, name, new Dictionary<string, string> { [property] = string.Join(",", current) })));
        }

        public static Office365ObjectPDto Item(Organization organization, string kind, string name, Dictionary<string, string> properties = null) =>
            new Office365ObjectPDto { TenantName = organization.SystemName, Kind = kind, Name = name, Properties = properties ?? new Dictionary<string, string>() };

        /// <summary>The tenant's objects of the kind, as the service holds them.</summary>
        public static List<Office365ObjectPDto> List(IEndpointsTransaction endpoints, Organization organization, string kind, string name = null) =>
            Call(endpoints, organization, o => o.GetObjects(Item(organization, kind, name))).Objects ?? new List<Office365ObjectPDto>();

        public static string Property(this Office365ObjectPDto item, string name) =>
            item.Properties != null && item.Properties.TryGetValue(name, out var value) ? value : null;
    }
}
