/*
 * Plain data shapes for DNS work: a request to replace a zone's raw settings, a result that says
 * whether something exists, MX record lists, the full editor form of a zone with its SOA timers
 * and records, and the login settings for a DNS server's API. Most of them extend StatusDto, so
 * they also carry its status fields.
 */
using BRARENEX.Workflow.Apis.Attributes;
using BRARENEX.Workflow.Apis.Models.Shared;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace BRARENEX.Workflow.Apis.Models.Dns
{
    public class UpdateDnsZoneDto : StatusDto
    {
        public int DnsZoneId { get; set; }
        /// <summary>
        /// Under DataAnnotations validation, a null, empty or whitespace-only ZoneSettings fails
        /// this check.
        /// </summary>
        [Required]
        public string ZoneSettings { get; set; }

        /// <summary>
        /// Defaults to true, so a request that leaves this field out still asks for save and
        /// reload.
        /// </summary>
        public bool SaveReload { get; set; } = true;
    }

    public class DnsResultDto : StatusDto
    {
        public bool Exists { get; set; }
    }

    public class MXRecords
    {
        public IList<MXRecord> SpamExpertsMXRecords { get; set; }
    }
    public class MXRecord
    {
        public string Priority { get; set; }
        public string HostRecord { get; set; }
    } 

    public class DnsAdvEditorDto : StatusDto
    {
        public string DnsZoneName { get; set; }
        public string DnsPath { get; set; }
        public bool IpBased { get; set; }
        public string DomainIpAddress { get; set; }
        public string HostName { get; set; }
        public string SoaAdminEmail { get; set; }
        /// <summary>
        /// The SOA numbers are unsigned, so they can never hold a negative value.
        /// </summary>
        public uint SoaSerial { get; set; }
        public uint SoaExpire { get; set; }
        public uint SoaRefresh { get; set; }
        public uint SoaRetry { get; set; }
        public uint SoaTtl { get; set; }
        public string IdnName { get; set; }
        public string SecondaryDnsServers { get; set; }
        public string DomainName { get; set; }
        public string NameServer1 { get; set; }
        public string NameServer2 { get; set; }
        public string NameServer3 { get; set; }
        public string NameServer4 { get; set; }
        public int TimeDifference { get; set; }
        public IList<DnsParametersDto> RecordsCollection { get; set; }
        public bool SaveReload { get; set; } = true;
        public string DnsServerType { get; set; }
    }

    public class DnsParametersDto
    {
        public string Name { get; set; }
        public string Value { get; set; }
        /// <summary>
        /// Preference, Port and Weight are plain strings, so nothing here checks that they are
        /// numbers.
        /// </summary>
        public string Preference { get; set; }
        public string Type { get; set; }
        public string Port { get; set; }
        public string Weight { get; set; }
        public string HostName { get; set; }
    }

    public class SimpleDnsAuthenticationSettingsDto
    {
        public string DnsServerType { get; set; }
        public string ApiUrl { get; set; }
        public string UserId { get; set; }
        [Encrypt]
        public string UserPassword { get; set; }
    }
}
