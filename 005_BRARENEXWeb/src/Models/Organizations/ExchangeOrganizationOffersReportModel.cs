/*
 * Describes one offer row for an organization. It holds service, meter, price and credit objects,
 * plus a resource quantity and a unit price. Two read-only properties turn those numbers into
 * display strings with the currency appended.
 */
using BRARENEX.Web.Models.Shared;

namespace BRARENEX.Web.Models.Organizations
{
    public class ExchangeOrganizationOffersReportModel : TemplateModel
    {
        public BRARENEX.Web.Models.Reports.UsageNameModel Service { get; set; } = new BRARENEX.Web.Models.Reports.UsageNameModel();

        public BRARENEX.Web.Models.Reports.UsageNameModel Meter { get; set; } = new BRARENEX.Web.Models.Reports.UsageNameModel();

        public BRARENEX.Web.Models.Reports.UsagePriceModel Price { get; set; } = new BRARENEX.Web.Models.Reports.UsagePriceModel();

        /// <summary>
        /// Unlike Service, Meter and Price, Credit has no initializer, so it is null by default.
        /// </summary>
        public BRARENEX.Web.Models.Reports.UsageCreditModel Credit { get; set; }

        public string Category { get; set; }

        public string MeterValue { get; set; }

        public string Plan { get; set; }

        public int OrganizationId { get; set; }
        public string OrganizationName { get; set; }
        public int CResourceId { get; set; }
        public string CResourceName { get; set; }
        public int CResourceUsedQty { get; set; }
        public decimal CResourcePrice { get; set; }
        public string CResourcePriceDisplay
        {
            get
            {
                // The n2 format gives two decimals with group separators in the current culture,
                // e.g. 1234.5 with EUR gives "1,234.50 EUR". A null Currency leaves a trailing
                // space.
                return CResourcePrice.ToString("n2") + " " + Currency;
            }
        }
        public string Currency { get; set; }
        public string TotalPrice
        {
            get
            {
                // Multiplies as decimal before formatting, e.g. 2.50 times 3 with EUR gives "7.50
                // EUR".
                return (CResourcePrice * CResourceUsedQty).ToString("n2") + " " + Currency;
            }
        }
    }
}
