/*
 * Reports which servers hold an organization's resources as a tree: each role lists its Vms, each
 * Vm lists its Exchange mailbox servers, and each mailbox server lists extra text entries. The
 * answer also carries the role lists, the Exchange dashboard and a string-to-int dictionary, along
 * with a status from StatusDto.
 */
using System.Collections.Generic;
using BRARENEX.Workflow.Apis.Models.Exchange;
using BRARENEX.Workflow.Apis.Models.Roles;
using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Models.ServerResourcesReport
{
    /// <summary>The servers an organization's resources use, by role, with the Exchange dashboard.</summary>
    public class ServerResourcesListDto : StatusDto
    {
        /// <summary>
        /// ServerResources is an array rather than a list, so its size is fixed once it is built.
        /// </summary>
        public ServerRoleResourcesDto[] ServerResources { get; set; }
        public List<RolesListDto> Roles { get; set; }
        public ExchangeDashboardDto Exchange { get; set; }
        public Dictionary<string, int> RackspaceApiStatus { get; set; }
    }

    /// <summary>The servers (Vms) of one role that hold an organization's resources.</summary>
    public class ServerRoleResourcesDto
    {
        public int ServerRoleId { get; set; }
        public string RoleName { get; set; }
        public List<ServerVmDto> Vms { get; set; }
    }

    public class ServerVmDto
    {
        public int ServerId { get; set; }
        public string ServerName { get; set; }
        public List<MailboxServerDto> VmExchangeServers { get; set; }
    }

    public class MailboxServerDto
    {
        public int MailboxServerId { get; set; }
        public string Name { get; set; }
        public List<string> MailboxServersMoreData { get; set; }
    }
}
