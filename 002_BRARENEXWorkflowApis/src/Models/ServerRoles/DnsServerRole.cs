namespace BRARENEX.Workflow.Apis.Models.ServerRoles
{
    /// <summary>The settings of a DNS server role that IDnsTransaction's callers hand on.</summary>
    public class DnsServerRole
    {
        public string DnsServerType { get; set; }
        public string DnsPath { get; set; }
        public string SecondaryDnsServers { get; set; }
    }
}
