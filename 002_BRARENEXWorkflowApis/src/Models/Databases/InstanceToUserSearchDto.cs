/*
 * Paged search input for instance-to-user assignments, with fields for the assignment, instance,
 * user, flag, server role, instance IP address and provider.
 */
using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Models.Databases
{
    public class InstanceToUserSearchDto : PaginationDto
    {
        public int InstanceToUserId { get; set; }
        public string InstanceToUserName { get; set; }
        public string InstanceName { get; set; }
        public int UserId { get; set; }
        public string UserName { get; set; }
        public string Flag { get; set; }

        public int ServerRoleId { get; set; }
        public string InstanceIpAddress { get; set; }
        public string Provider { get; set; }
    }
}
