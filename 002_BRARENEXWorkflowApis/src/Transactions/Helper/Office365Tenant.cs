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

        public static Office365ObjectPDto Item(Organization organization, string kind, string name, Dictionary<string, string> properties = null) =>
            new Office365ObjectPDto { TenantName = organization.SystemName, Kind = kind, Name = name, Properties = properties ?? new Dictionary<string, string>() };

        /// <summary>The tenant's objects of the kind, as the service holds them.</summary>
        public static List<Office365ObjectPDto> List(IEndpointsTransaction endpoints, Organization organization, string kind, string name = null) =>
            Call(endpoints, organization, o => o.GetObjects(Item(organization, kind, name))).Objects ?? new List<Office365ObjectPDto>();

        public static string Property(this Office365ObjectPDto item, string name) =>
            item.Properties != null && item.Properties.TryGetValue(name, out var value) ? value : null;
    }
}
