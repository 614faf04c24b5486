using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using BRARENEX.Web.Models.Shared;
using BRARENEX.Web.Models.Support;

namespace BRARENEX.Web.Models.Dns
{
    /// <summary>A DNS zone as the API's dns-zones routes give and take it (DnsZoneDto).</summary>
    public class DnsZoneModel : TemplateModel
    {
        public int DnsZoneId { get; set; }

        [Required]
        [RegularExpression(@"^([a-zA-Z0-9]([a-zA-Z0-9\-]{0,61}[a-zA-Z0-9])?\.)+[a-zA-Z]{2,}$")]
        public string DnsZoneName { get; set; }

        /// <summary>The configured DNS role whose server holds the zone.</summary>
        [Range(1, int.MaxValue)]
        public int ServerRoleId { get; set; }

        public int ServerId { get; set; }

        public string ServerName { get; set; }

        public string IpAddress { get; set; }

        public int OwnerId { get; set; }

        public string OwnerName { get; set; }

        public int MasterUserId { get; set; }

        public int WebsiteId { get; set; }

        public bool IsDNSSECInstalled { get; set; }

        public bool SoftwareAutomationDisabled { get; set; }

        public DateTime CreatedDate { get; set; }

        public SystemLogModel SystemLog { get; set; }
    }

    /// <summary>One page of DNS zones (the API's DnsZonesDto).</summary>
    public class DnsZonesModel
    {
        public IList<DnsZoneModel> DnsZones { get; set; }

        public int TotalRecords { get; set; }
    }

    /// <summary>The list page's model: the zones and the panel's host settings.</summary>
    public class DnsZoneListModel
    {
        public DnsZoneListModel(DnsZonesModel zones, AdminHostSettingsModel adminHostSettings)
        {
            DnsZones = zones?.DnsZones ?? new List<DnsZoneModel>();
            TotalRecords = zones?.TotalRecords ?? 0;
            AdminHostSettings = adminHostSettings;
        }

        public IList<DnsZoneModel> DnsZones { get; }

        public int TotalRecords { get; }

        public AdminHostSettingsModel AdminHostSettings { get; }
    }

    /// <summary>A reseller's name servers (the API's ResellerDnsDto).</summary>
    public class ResellerDnsModel : TemplateModel
    {
        public int ResellerDnsId { get; set; }

        public int OwnerId { get; set; }

        public int CustomerUserId { get; set; }

        [Required]
        public string PNameServer { get; set; }

        public string SNameServer { get; set; }

        public string TNameServer { get; set; }

        public string FNameServer { get; set; }

        public string HostMasterEmail { get; set; }
    }
}
