using System.Collections.Generic;
using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Models.ServerRoles
{
    // The DTOs IServersTransaction names; members come with the callers that use them.

    /// <summary>A role configured on a server (a ServerRoleSetting row): Id is the setting's id.</summary>
    public class ServerRoleDto : StatusDto
    {
        public int Id { get; set; }
        public int ServerId { get; set; }
        public string ServerName { get; set; }
        public int RoleId { get; set; }
        public string RoleName { get; set; }
        public string BindingName { get; set; }
        public string Settings { get; set; }

        /// <summary>RoleId and RoleName under the names the organizations' stats use.</summary>
        [Newtonsoft.Json.JsonIgnore]
        public int ServerRoleId { get => RoleId; set => RoleId = value; }
        [Newtonsoft.Json.JsonIgnore]
        public string Name { get => RoleName; set => RoleName = value; }
    }

    public class ServerRolesDto : StatusDto
    {
        public List<ServerRoleDto> ServerRoles { get; set; }
    }

    public class ServerRolesStatsListDto : StatusDto
    {
        public List<StatsDto> Stats { get; set; }
        public int TotalRecords { get; set; }
    }

    public class ExchangeNetworkSharedPathDto : StatusDto
    {
        public string NetworkSharedPath { get; set; }
    }
}
