using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Models.Virtualization
{
    /// <summary>One address of the IP pool of a server, in its network (NetworkAddress/CIDRNotation).</summary>
    public class IpAddressDto : StatusDto
    {
        public int IpAddressId { get; set; }
        [Required]
        public string IpAddress { get; set; }
        [Required]
        public string NetworkAddress { get; set; }
        [Range(0, 32)]
        public int CIDRNotation { get; set; }
        public string SubnetMask { get; set; }
        public string Gateway { get; set; }
        /// <summary>Public or Private.</summary>
        public string IpType { get; set; }
        [Range(1, int.MaxValue)]
        public int ServerId { get; set; }
        public string ServerName { get; set; }
        public int ServerRoleId { get; set; }
        public int UserId { get; set; }
        public int VirtualMachineId { get; set; }
        /// <summary>The cluster and data center of the caller's cloud platform.</summary>
        public string ClusterId { get; set; }
        public string DataCenterId { get; set; }
    }

    public class IpAddressSearchDto : PaginationDto
    {
        public int ServerId { get; set; }
        public string IpAddress { get; set; }
        public string IpType { get; set; }
        public int VirtualMachineId { get; set; }
        public int UserId { get; set; }
    }

    public class IpAddressesDto : StatusDto
    {
        public IList<IpAddressDto> IpAddresses { get; set; }
        public int TotalRecords { get; set; }
    }

    /// <summary>Gives a customer free addresses of the pool: the one named, else up to Limit of the type.</summary>
    public class UserIpAddressDto
    {
        [Range(1, int.MaxValue)]
        public int UserId { get; set; }
        public int ServerRoleId { get; set; }
        public bool IsPublicIps { get; set; }
        public string IpAddress { get; set; }
        public int Limit { get; set; }
    }
}

namespace BRARENEX.Workflow.Apis.Models.Servers
{
    /// <summary>The network a server's IP pool lies in: its address and prefix length (SubnetId).</summary>
    public class ServerAddressInformationDto
    {
        public string NetworkAddress { get; set; }
        public int SubnetId { get; set; }
    }
}

namespace BRARENEX.Workflow.Apis.Models.ClusterConfigurations
{
    /// <summary>The cluster and data center of a cloud platform's cluster configuration.</summary>
    public class ClusterConfigurationDto : StatusDto
    {
        public string ClusterId { get; set; }
        public string DataCenterId { get; set; }
        public string PlatformName { get; set; }
        public string RoleName { get; set; }
        public bool OnPremises { get; set; }
        public string ProviderList { get; set; }
    }
}

// Namespaces IpAddressController imports.
namespace BRARENEX.Workflow.Apis.Handlers.Http
{
}

namespace BRARENEX.Workflow.Apis.Models.Sys
{
}
