/*
 * Names a group's manager and sub-OU. Serializers that honor IgnoreDataMember leave out the
 * group's identifying properties, so only ManagedBy and SubOuName are written or read.
 */
using System.Runtime.Serialization;

namespace BRARENEX.Workflow.Apis.Models.ActiveDirectory
{
    public class GroupAdminDto
    {
        public string ManagedBy { get; set; }

        [IgnoreDataMember]
        public int ServerRoleId { get; set; }

        [IgnoreDataMember]
        public int OrganizationId { get; set; }

        [IgnoreDataMember]
        public string GroupName { get; set; }

        [IgnoreDataMember]
        public string GroupOUPath { get; set; }

        [IgnoreDataMember]
        public string GroupDn { get; set; }

        public string SubOuName { get; set; }
    }
}
