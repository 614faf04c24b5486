/*
 * Builds per-server role reports from ServerRole and ServerRoleSetting rows, reading everything in
 * one scope and then assembling the DTOs in memory. GetServerResources and GetServerResoucesReport
 * share Report: the first narrows it to one server id, the second takes all servers, grouped.
 * GetServerResourcesByOrganizationId instead lists, for the chosen roles, the servers each role is
 * set on.
 */
using System.Collections.Generic;
using System.Linq;
using System.Net;
using BRARENEX.Common.Constants;
using BRARENEX.DAL.Core;
using BRARENEX.DAL.Entities;
using BRARENEX.Workflow.Apis.Models.ServerResourcesReport;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;

namespace BRARENEX.Workflow.Apis.Transactions
{
    /// <summary>
    /// The resources of servers: the roles configured on each (ServerRoleSetting rows), grouped by
    /// role with a count, or one entry per configured role. An unknown server answers 404.
    /// </summary>
    public class ServerResourcesReportTransaction : TransactionBase, IServerResourcesReportTransaction
    {
        public ServerResourcesReportTransaction(IErrorLogTransaction logger, string transectionName) : base(logger, transectionName)
        {
        }

        public ServerResourcesReportDto GetServerResources(int serverId, bool isGroup = true)
        {
            // Report yields one entry per matching server, so an empty list means no such server
            // and the answer is 404.
            return Report(isGroup, serverId).FirstOrDefault()
                ?? new ServerResourcesReportDto { ServerId = serverId, Code = ((int)HttpStatusCode.NotFound).ToString(), Message = HCMessages.SERVERS_NO_SERVER_FOUND };
        }

        public List<ServerResourcesReportDto> GetServerResoucesReport()
        {
            return Report(true, 0);
        }

        private static List<ServerResourcesReportDto> Report(bool isGroup, int serverId)
        {
            using (var scope = new UnitOfWorkScope())
            {
                var uow = new UnitOfWork();
                // A serverId of 0 means every server, ordered by id.
                var servers = uow.Repository<Server>().Where(x => serverId == 0 || x.Id == serverId).OrderBy(x => x.Id).ToList();
                // Roles are keyed by id with their Binding loaded, so the name lookups below need
                // no further queries.
                var roles = uow.Repository<ServerRole>().GetWithInclude(x => x.Binding).ToList().ToDictionary(x => x.Id);
                // Settings whose role row is missing are dropped, which keeps the roles lookups
                // below from throwing.
                var settings = uow.Repository<ServerRoleSetting>().Where(x => serverId == 0 || x.ServerId == serverId).ToList()
                    .Where(x => roles.ContainsKey(x.ServerRoleId)).ToList();
                scope.Complete();
                return servers.Select(server =>
                {
                    // Each setting becomes one entry with Count 1; a role with no binding reports
                    // the local provisioning binding name.
                    var items = settings.Where(x => x.ServerId == server.Id).Select(x => new ServerResourceDto
                    {
                        Id = x.Id,
                        RoleId = x.ServerRoleId,
                        RoleName = roles[x.ServerRoleId].Name,
                        BindingName = roles[x.ServerRoleId].Binding?.Name ?? ProvisioningServerBindings.Local,
                        Count = 1
                    });
                    if (isGroup)
                    {
                        // Grouping is by role name: two Web settings on one server become a single
                        // Web entry with Count 2, taking RoleId and binding from the first of
                        // them.
                        items = items.GroupBy(x => x.RoleName).Select(g => new ServerResourceDto
                        {
                            RoleId = g.First().RoleId,
                            RoleName = g.Key,
                            BindingName = g.First().BindingName,
                            Count = g.Count()
                        });
                    }
                    return new ServerResourcesReportDto
                    {
                        ServerId = server.Id,
                        ServerName = server.Name,
                        Roles = items.OrderBy(x => x.RoleId).ToList(),
                        Code = ((int)HttpStatusCode.OK).ToString(),
                        Success = true
                    };
                }).ToList();
            }
        }

        /// <summary>
        /// The servers, by role, holding the roles the organizations use (filter Organizationfilter:
        /// organizationIds are organizations) and the roles listed.
        /// </summary>
        public ServerRoleResourcesDto[] GetServerResourcesByOrganizationId(List<int> serverRoleIds, string filter, List<int> organizationIds)
        {
            var uow = new UnitOfWork();
            // A null serverRoleIds starts as an empty list, and copying it leaves the caller's
            // list unchanged.
            var roleIds = new List<int>(serverRoleIds ?? new List<int>());
            if (filter == BRARENEX.Workflow.Apis.Constants.SqlFilters.Organizationfilter)
            {
                // With the organization filter, each listed organization adds its ServerRoleId.
                // Duplicates do no harm, since the ids are only used in Contains.
                roleIds.AddRange(uow.Repository<Organization>().Where(x => organizationIds.Contains(x.Id)).Select(x => x.ServerRoleId).ToList());
            }
            var roles = uow.Repository<ServerRole>().Where(x => roleIds.Contains(x.Id)).ToList();
            var settings = uow.Repository<ServerRoleSetting>().Where(x => roleIds.Contains(x.ServerRoleId)).ToList();
            var servers = uow.Repository<Server>().ToList();
            // One entry per role found. A role with no settings gets an empty Vms list, and
            // settings whose server row is missing are skipped.
            return roles.Select(role => new ServerRoleResourcesDto
            {
                ServerRoleId = role.Id,
                RoleName = role.Name,
                Vms = settings.Where(x => x.ServerRoleId == role.Id).Select(x => servers.FirstOrDefault(s => s.Id == x.ServerId)).Where(s => s != null)
                    .Select(s => new ServerVmDto { ServerId = s.Id, ServerName = s.Name }).ToList()
            }).ToArray();
        }
    }
}
