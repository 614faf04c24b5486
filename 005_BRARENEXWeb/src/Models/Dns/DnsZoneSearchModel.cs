/*
 * Criteria for a DNS zone search, extending PaginationModel. Ids left unset stay 0 and names stay
 * null.
 */
using BRARENEX.Web.Models.Shared;

namespace BRARENEX.Web.Models.Dns
{
    public class DnsZoneSearchModel : PaginationModel
    {
        public int UserId { get; set; }

        public string DnsZoneName { get; set; }

        public string OwnerName { get; set; }

        public string ProviderName { get; set; }

        public string ServerName { get; set; }

        public int OwnerId { get; set; }

        public int WebsiteId { get; set; }

        /// <summary>
        /// The explicit false is the same as the bool default.
        /// </summary>
        public bool IsDNSSECInstalled { get; set; } = false;
    }
}
