/*
 * DNS shapes: zone search, zone record and page, a reseller's name server set, a server's DNSSEC
 * state and key. It also holds the record a deleted website's clean-up works from. Checks live in
 * attributes: the zone name is Required and must match a host-name pattern, and the role carries
 * NonZero.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using BRARENEX.Workflow.Apis.Attributes.Validation;
using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Models.Dns
{
    // The DNS job's DTOs, written from DnsController, IDnsTransaction and the web front end's DNS
    // models (the same field names).

    public class DnsZoneSearchDto : PaginationDto
    {
        public int UserId { get; set; }
        public string DnsZoneName { get; set; }
        public int OwnerId { get; set; }
        public int WebsiteId { get; set; }
    }

    public class DnsZoneDto : StatusDto
    {
        public int DnsZoneId { get; set; }
        /// <summary>
        /// The pattern wants one or more labels, each followed by a dot, then a last label of two
        /// or more letters. Each label is 1 to 63 letters, digits or hyphens and neither starts nor
        /// ends with a hyphen. So example.com and a.b.co pass, while localhost (no dot), -a.com and
        /// example.com. (trailing dot) fail. The regular expression check lets an empty value
        /// through, which is why Required is also set.
        /// </summary>
        [Required]
        [RegularExpression(@"^([a-zA-Z0-9]([a-zA-Z0-9\-]{0,61}[a-zA-Z0-9])?\.)+[a-zA-Z]{2,}$")]
        public string DnsZoneName { get; set; }
        /// <summary>The configured DNS role (ServerRoleSetting) whose server holds the zone.</summary>
        [NonZero]
        public int ServerRoleId { get; set; }
        public int ServerId { get; set; }
        public string ServerName { get; set; }
        /// <summary>The address the zone's A records point at.</summary>
        public string IpAddress { get; set; }
        public int OwnerId { get; set; }
        public string OwnerName { get; set; }
        public int MasterUserId { get; set; }
        public int WebsiteId { get; set; }
        public bool IsDNSSECInstalled { get; set; }
        public bool SoftwareAutomationDisabled { get; set; }
        public DateTime CreatedDate { get; set; }
        [IgnoreDataMember]
        public int ApiUserId { get; set; }
    }

    public class DnsZonesDto : StatusDto
    {
        public IList<DnsZoneDto> DnsZones { get; set; }
        public int TotalRecords { get; set; }
    }

    public class ResellerDnsDto : StatusDto
    {
        public int ResellerDnsId { get; set; }
        public int OwnerId { get; set; }
        public int CustomerUserId { get; set; }
        /// <summary>
        /// Only PNameServer is Required; SNameServer, TNameServer and FNameServer may be left null.
        /// </summary>
        [Required]
        public string PNameServer { get; set; }
        public string SNameServer { get; set; }
        public string TNameServer { get; set; }
        public string FNameServer { get; set; }
        public string HostMasterEmail { get; set; }
        [IgnoreDataMember]
        public int ApiUserId { get; set; }
    }

    public class DnsSecServerDto : StatusDto
    {
        public int ServerId { get; set; }
        public string DomainName { get; set; }
        public bool EnableDnsSec { get; set; }
        public string DSKey { get; set; }
    }
}

namespace BRARENEX.Workflow.Apis.Models.Dns
{
    /// <summary>A DNS record a website is named by (WebsitesController's clean-up of a deleted website).</summary>
    public class DomainsDnsDto
    {
        public int DnsServerId { get; set; }
        public string DomainName { get; set; }
        public BRARENEX.Workflow.Constants.DomainNameFormat DomainNameType { get; set; }
        public string PlainDnsRecordType { get; set; }
    }
}
