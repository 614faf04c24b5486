using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using BRARENEX.Workflow.Apis.Models.Servers;
using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Models.ControlServers
{
    /// <summary>
    /// A server the panel controls (a Server row), with the credential it is reached with under
    /// its binding (Local when none is named).
    /// </summary>
    public class ControlServerDto : StatusDto
    {
        public int Id { get; set; }
        [Required]
        public string SystemName { get; set; }
        [Required]
        public string ServerIp { get; set; }
        public string InternalIpAddress { get; set; }
        public string ExternalIpAddress { get; set; }
        public string Domain { get; set; }
        public string BindingName { get; set; }
        public string UserName { get; set; }
        public string Password { get; set; }
        public bool IsRemotePowerShellEnabled { get; set; }
        public string ProductCode { get; set; }
    }

    public class ControlServersDto : StatusDto
    {
        public List<ControlServerDto> ControlServers { get; set; }
    }

    /// <summary>Filters by name and IP (parts of them); CompanyId is the caller's company.</summary>
    public class ControlServersSearchDto
    {
        public string SystemName { get; set; }
        public string ServerIp { get; set; }
        public int CompanyId { get; set; }
    }

    public class ControlServerCredentialsUpdateDto
    {
        public int ControlServerId { get; set; }
        public string BindingName { get; set; }
        [Required]
        public string UserName { get; set; }
        [Required]
        public string Password { get; set; }
        public bool IsRemotePowerShellEnabled { get; set; }
    }

    /// <summary>A field left empty keeps its value.</summary>
    public class ControlServerUpdateDto
    {
        public int ControlServerId { get; set; }
        public string SystemName { get; set; }
        public string ServerIp { get; set; }
        public string InternalIpAddress { get; set; }
        public string ExternalIpAddress { get; set; }
        public string Domain { get; set; }
    }

    public class ProvisioningServersSearchDto
    {
        public string Name { get; set; }
        public string Ip { get; set; }
    }

    public class ProvisioningServersDto : StatusDto
    {
        public List<ServerDto> Servers { get; set; }
    }

    /// <summary>An operation configured on a control server for a provisioning server (ServerId 0: general); a list carries ConfiguredOperations.</summary>
    public class ControlServersConfiguredOperationsDto : StatusDto
    {
        public int? Id { get; set; }
        [Required]
        public int? ControlServerId { get; set; }
        public int ServerId { get; set; }
        [Required]
        public string Operation { get; set; }
        public List<ControlServersConfiguredOperationsDto> ConfiguredOperations { get; set; }
    }

    public class ControlServersConfiguredOperationSearchDto
    {
        public int? ControlServerId { get; set; }
        public int? ServerId { get; set; }
    }

    public class ControlServers2ProvisioningServerSearchDto
    {
        public int? ControlServerId { get; set; }
    }

    /// <summary>A provisioning server that a control server has operations configured for.</summary>
    public class ControlServers2ProvisioningServerDto : StatusDto
    {
        public int ControlServerId { get; set; }
        public int ServerId { get; set; }
        public string ServerName { get; set; }
        public List<string> Operations { get; set; }
    }

    public class ControlServers2ProvisioningServersDto : StatusDto
    {
        public List<ControlServers2ProvisioningServerDto> ProvisioningServers { get; set; }
    }
}
