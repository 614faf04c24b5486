/*
 * Carries what the advanced DNS zone editor shows and posts back: the zone's identity, its SOA
 * timers, its name servers and its records as DnsParametersModel items. It holds data only and has
 * no logic.
 */
using System.Collections.Generic;
using BRARENEX.Web.Models.Dns;
using BRARENEX.Web.Models.Shared;
using System.ComponentModel.DataAnnotations;

namespace BRARENEX.Web.Models.Dns
{
    public class DnsAdvEditorModel : TemplateModel
    {
        public int DnsZoneId { get; set; }
        public string DnsZoneName { get; set; }
        public string DnsPath { get; set; }
        public bool IpBased { get; set; }
        public string DomainIpAddress { get; set; }
        public string HostName { get; set; }
        public string SoaAdminEmail { get; set; }
        /// <summary>
        /// Serial and the SOA timers below are uint, so they cannot go negative, matching the
        /// unsigned 32-bit fields of a DNS SOA record.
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
        /// <summary>
        /// Never initialized, so it stays null until a caller assigns a list.
        /// </summary>
        public IList<DnsParametersModel> RecordsCollection { get; set; }

        /// <summary>
        /// Defaults to false here, while UpdateDnsZoneModel starts it as true.
        /// </summary>
        [Display(Name = "Save and Reload")]
        public bool SaveReload { get; set; }

        public string DnsServerType { get; set; }

        /// <summary>Whether the page lets the zone's records be edited.</summary>
        public bool AllowEditZoneFile { get; set; }
    }
}
