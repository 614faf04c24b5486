/*
 * Holds the recipient addresses for a group's membership. Serializers that honor IgnoreDataMember
 * skip the group's identifying properties, so only RecipientsAddresses and SubOuName are
 * exchanged.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace BRARENEX.Workflow.Apis.Models.ActiveDirectory
{
    public class GroupMembersDto
    {
        public IList<string> RecipientsAddresses { get; set; }

        [IgnoreDataMember]
        public int ServerRoleId { get; set; }

        [IgnoreDataMember]
        public int OrganizationId { get; set; }

        [IgnoreDataMember]
        public string GroupName { get; set; }

        [IgnoreDataMember]
        public string GroupOUPath { get; set; }

        public string SubOuName { get; set; }
    }
}
