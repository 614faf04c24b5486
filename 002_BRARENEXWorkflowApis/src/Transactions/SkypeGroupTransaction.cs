/*
 * Keeps each organization's Skype response groups in step between the server and the SkypeGroup
 * table. Every change reaches the server first, through SkypeServerCommunication with the server
 * role's id and the Endpoints property. The row is written, changed or deleted only when the
 * server reports success, so a failed server call leaves the table as it was. Reads come from the
 * rows, except GetResponseGroupProperties, which lays the server's current values over the row's.
 * ToDto and ToPDto carry the agent list between its stored form, one string joined with ";", and
 * the list the DTOs use.
 */
using System.Collections.Generic;
using System.Linq;
using System.Net;
using BRARENEX.Common.Provisioning.Dtos.Skype;
using BRARENEX.DAL.Core;
using BRARENEX.DAL.Entities;
using BRARENEX.Workflow.Apis.Models.Shared;
using BRARENEX.Workflow.Apis.Models.Skype;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;
using static BRARENEX.Workflow.Apis.Transactions.OrganizationDirectory;

namespace BRARENEX.Workflow.Apis.Transactions
{
    /// <summary>
    /// The response groups of the organizations: made, changed and removed on the Skype for
    /// Business server of the organization's server role (through SkypeServerCommunication) and
    /// recorded as SkypeGroup rows.
    /// </summary>
    public class SkypeGroupTransaction : TransactionBase, ISkypeGroupTransaction
    {
        /// <summary>
        /// Every method that calls SkypeServerCommunication reaches the server through this. The
        /// constructor leaves it unset, so it must be assigned before those methods run.
        /// </summary>
        public IEndpointsTransaction Endpoints { get; set; }

        public SkypeGroupTransaction(IErrorLogTransaction logger, string transectionName) : base(logger, transectionName)
        {
        }

        /// <summary>
        /// Splits the stored agent string on ";" and drops empty pieces. A null column gives an
        /// empty list, and "a;;b" gives the two agents a and b.
        /// </summary>
        private static SkypeGroupDto ToDto(SkypeGroup row) => new SkypeGroupDto
        {
            SkypeGroupId = row.Id, OrganizationId = row.OrganizationId, ServerRoleId = row.ServerRoleId, Name = row.Name, Description = row.Description, RoutingMethod = row.RoutingMethod,
            AgentAlertTime = row.AgentAlertTime, ParticipationPolicy = row.ParticipationPolicy, AgentsByUri = (row.AgentsByUri ?? "").Split(new[] { ';' }, System.StringSplitOptions.RemoveEmptyEntries).ToList()
        };

        /// <summary>
        /// Builds the server request from the DTO and the settings that SkypeServerCommunication
        /// supplies. A null agent list is sent as an empty one, and the panel's ids are not sent.
        /// </summary>
        private static SkypeResponseGroupPDto ToPDto(SkypeGroupDto dto, SkypeServerSettingsPDto settings) => new SkypeResponseGroupPDto
        {
            Settings = settings, Name = dto.Name, Description = dto.Description, RoutingMethod = dto.RoutingMethod, AgentAlertTime = dto.AgentAlertTime,
            ParticipationPolicy = dto.ParticipationPolicy, AgentsByUri = dto.AgentsByUri ?? new List<string>()
        };

        /// <summary>
        /// Reads through a new UnitOfWork and gives null when no row has that id; each caller turns
        /// that into a 404.
        /// </summary>
        private static SkypeGroup Row(int skypeGroupId) => new UnitOfWork().Repository<SkypeGroup>().FirstOrDefault(x => x.Id == skypeGroupId);

        /// <summary>
        /// Makes the group on the server of the organization's server role (or of the one given) and
        /// records it; an unknown organization is refused (404), a name the server role already holds
        /// (409).
        /// </summary>
        public SkypeGroupDto AddResponseGroup(SkypeGroupDto skypeGroupDto)
        {
            var organization = Find(skypeGroupDto.OrganizationId);
            if (organization == null)
            {
                return Fail(skypeGroupDto, HttpStatusCode.NotFound, "Organization not found");
            }
            // A ServerRoleId of 0 means the organization's own role. For example, with 0 given and
            // the organization on role 7, the group goes to role 7 and the name check below runs
            // against role 7.
            var roleId = skypeGroupDto.ServerRoleId != 0 ? skypeGroupDto.ServerRoleId : organization.ServerRoleId;
            // Names are unique per server role, not per organization. The check runs before the
            // server call, so a clash never touches the server.
            if (new UnitOfWork().Repository<SkypeGroup>().Any(x => x.ServerRoleId == roleId && x.Name == skypeGroupDto.Name))
            {
                return Fail(skypeGroupDto, HttpStatusCode.Conflict, "Response group " + skypeGroupDto.Name + " already exists");
            }
            // The server is changed before the table. If it fails, its status and message are
            // returned and no row is written.
            var made = SkypeServerCommunication.Run(Endpoints, roleId, (skype, settings) => skype.AddResponseGroup(ToPDto(skypeGroupDto, settings)));
            if (!made.Success)
            {
                return Fail(skypeGroupDto, made.HttpStatus, made.Message);
            }
            using (var scope = new UnitOfWorkScope())
            {
                // The owner comes from the organization, not from the caller. Agents are joined
                // with ";" so that ToDto can split them back.
                var row = new UnitOfWork().Repository<SkypeGroup>().Add(new SkypeGroup
                {
                    OrganizationId = organization.Id, ServerRoleId = roleId, OwnerId = organization.OwnerId, Name = skypeGroupDto.Name, Description = skypeGroupDto.Description,
                    RoutingMethod = skypeGroupDto.RoutingMethod, AgentAlertTime = skypeGroupDto.AgentAlertTime, ParticipationPolicy = skypeGroupDto.ParticipationPolicy,
                    AgentsByUri = string.Join(";", skypeGroupDto.AgentsByUri ?? new List<string>())
                });
                scope.Complete();
                // The DTO is built from the added row, so it carries the new row's Id. It is then
                // marked 201 Created in both HttpStatus and the Code string "201".
                var dto = Ok(ToDto(row));
                dto.HttpStatus = HttpStatusCode.Created;
                dto.Code = ((int)HttpStatusCode.Created).ToString();
                return dto;
            }
        }

        public SkypeGroupListDto ListSkypeGroups(SkypeGroupSearchDto searchDetails)
        {
            // The organization filter runs in the query, where 0 means every organization. The
            // name search runs in memory after ToList as a case-sensitive substring match. There
            // is no paging: TotalRecords is the number of groups returned.
            var rows = new UnitOfWork().Repository<SkypeGroup>().Where(x => searchDetails.OrganizationId == 0 || x.OrganizationId == searchDetails.OrganizationId).ToList()
                .Where(x => string.IsNullOrEmpty(searchDetails.SearchTerm) || (x.Name ?? "").Contains(searchDetails.SearchTerm)).Select(x => Ok(ToDto(x))).ToList();
            return Ok(new SkypeGroupListDto { SkypeGroups = rows, TotalRecords = rows.Count });
        }

        public SkypeGroupDto GetSkypeGroupDetails(int skypeGroupId)
        {
            var row = Row(skypeGroupId);
            return row == null ? Fail(new SkypeGroupDto(), HttpStatusCode.NotFound, "Response group not found") : Ok(ToDto(row));
        }

        /// <summary>The group as its server holds it now.</summary>
        public SkypeGroupDto GetResponseGroupProperties(int groupId)
        {
            var output = GetSkypeGroupDetails(groupId);
            // A failed row lookup is returned as it is. Otherwise the server's description,
            // routing, alert time, participation policy and agents replace the row's values in the
            // output only. The name and ids stay the row's, and the table is not changed.
            return !output.Success ? output : SkypeServerCommunication.Read(output, () =>
            {
                var group = SkypeServerCommunication.Call(Endpoints, output.ServerRoleId, (skype, settings) => skype.GetResponseGroup(ToPDto(output, settings)));
                output.Description = group.Description;
                output.RoutingMethod = group.RoutingMethod;
                output.AgentAlertTime = group.AgentAlertTime;
                output.ParticipationPolicy = group.ParticipationPolicy;
                output.AgentsByUri = group.AgentsByUri;
            });
        }

        /// <summary>Changes the group (its name stays) on its server, then its row.</summary>
        public StatusDto UpdateResponseGroupProperties(SkypeGroupDto skypeGroupDto)
        {
            var row = Row(skypeGroupDto.SkypeGroupId);
            if (row == null)
            {
                return Fail(new StatusDto(), HttpStatusCode.NotFound, "Response group not found");
            }
            // The stored name is forced onto the request, so a caller cannot rename the group and
            // the server is asked about the group it already holds.
            skypeGroupDto.Name = row.Name;
            // As in AddResponseGroup, the server goes first; on failure its status comes back and
            // the row keeps its old values.
            var changed = SkypeServerCommunication.Run(Endpoints, row.ServerRoleId, (skype, settings) => skype.UpdateResponseGroup(ToPDto(skypeGroupDto, settings)));
            if (!changed.Success)
            {
                return changed;
            }
            using (var scope = new UnitOfWorkScope())
            {
                row.Description = skypeGroupDto.Description;
                row.RoutingMethod = skypeGroupDto.RoutingMethod;
                row.AgentAlertTime = skypeGroupDto.AgentAlertTime;
                row.ParticipationPolicy = skypeGroupDto.ParticipationPolicy;
                row.AgentsByUri = string.Join(";", skypeGroupDto.AgentsByUri ?? new List<string>());
                new UnitOfWork().Repository<SkypeGroup>().Update(row);
                scope.Complete();
            }
            // The caller gets the server's status, not one made for the row update.
            return changed;
        }

        public StatusDto DeleteSkypeGroup(SkypeGroupDeleteDto deleteSkypeGroup)
        {
            var row = Row(deleteSkypeGroup.SkypeGroupId);
            if (row == null)
            {
                return Fail(new StatusDto(), HttpStatusCode.NotFound, "Response group not found");
            }
            // Only the name and settings are sent. The row is deleted only after the server
            // reports the group removed, so a refusal keeps both in place.
            var removed = SkypeServerCommunication.Run(Endpoints, row.ServerRoleId, (skype, settings) => skype.DeleteResponseGroup(new SkypeResponseGroupPDto { Settings = settings, Name = row.Name }));
            if (!removed.Success)
            {
                return removed;
            }
            using (var scope = new UnitOfWorkScope())
            {
                new UnitOfWork().Repository<SkypeGroup>().Delete(row);
                scope.Complete();
            }
            return removed;
        }
    }
}
