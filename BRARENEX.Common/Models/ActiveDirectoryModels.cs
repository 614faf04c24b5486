using System.Collections.Generic;

namespace BRARENEX.Common.Models
{
    /// <summary>Link data of an audit entry about a trusted Active Directory.</summary>
    public class AuditLinkDataDto
    {
        public string AuditFlowSource { get; set; }

        public int TrustedADId { get; set; }
    }

    /// <summary>An audit entry to add.</summary>
    public class AuditAddDto
    {
    }

    /// <summary>A directory object moved by an AD batch.</summary>
    public class ADMoveObjectDto
    {
    }

    /// <summary>One page of results.</summary>
    public class PageResultDto<T>
    {
        public List<T> Items { get; set; } = new List<T>();

        public int TotalCount { get; set; }
    }

    public class NameValueModelDto
    {
        public string Name { get; set; }

        public string Value { get; set; }
    }

    public class GroupPolicyConfigurationDto
    {
        public int GroupPolicyConfigurationId { get; set; }

        public int GroupPolicyOwnerId { get; set; }

        public string GroupPolicyPrefix { get; set; }
    }

    /// <summary>A directory subnet and the site links it belongs to.</summary>
    public class Subnet
    {
        public List<string> SiteLink { get; set; } = new List<string>();
    }

    /// <summary>The settings of one API group (whether it manages the directory's information).</summary>
    public class ApiConfiguration
    {
        public string ApiGroup { get; set; }

        public bool IsManagedInformationEnabled { get; set; }
    }

    public class GroupPolicyConfigurationListDto
    {
        public List<GroupPolicyConfigurationDto> GroupPolcyConfigurationList { get; set; } = new List<GroupPolicyConfigurationDto>();
    }
}
