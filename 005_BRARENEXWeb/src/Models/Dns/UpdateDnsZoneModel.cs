/*
 * Data for updating one DNS zone: its id, owner, name and settings text, plus a SystemLogModel.
 */
using System.ComponentModel.DataAnnotations;

using BRARENEX.Web.Models.Shared;

namespace BRARENEX.Web.Models.Dns
{
    public class UpdateDnsZoneModel : TemplateModel
    {
        public int DnsZoneId { get; set; }

        public int OwnerId { get; set; }

        public string DnsZoneName { get; set; }

        public string ZoneSettings { get; set; }

        /// <summary>
        /// Starts as true, so Save and Reload stays on unless the posted form sets it to false.
        /// </summary>
        [Display(Name = "Save and Reload")]
		public bool SaveReload { get; set; } = true;

        public Support.SystemLogModel SystemLog { get; set; }

    }
}
