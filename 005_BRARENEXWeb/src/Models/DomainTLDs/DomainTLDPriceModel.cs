/*
 * Holds one yearly price of a TLD, marked as registration or renewal by IsRenewPrice, which
 * defaults to false, so an unset entry counts as registration.
 */
using System.Web;

namespace BRARENEX.Web.Models.DomainTLDs
{
    public class DomainTLDPriceModel : Shared.TemplateModel
    {
        public int TLDIdPriceId
        { get; set; }

        public int Year
        { get; set; }

        public double Price
        { get; set; }

        public string TLDName
        { get; set; }

        public bool IsRenewPrice
        { get; set; } = false;

        public int TLDId
        { get; set; }

        public int UserId
        { get; set; }

        public string ItemType
        { get; set; }

        /// <summary>
        /// Reads and writes TLDIdPriceId; both names share one value.
        /// </summary>
        public int Id
        { get => TLDIdPriceId; set => TLDIdPriceId = value; }

        /// <summary>"registration" or "renewal".</summary>
        public string ExtendedAttribute1 => IsRenewPrice ? "renewal" : "registration";

        /// <summary>
        /// Fixed at 0, so PriceWithTax always equals Price.
        /// </summary>
        public double Tax => 0;

        public double PriceWithTax => Price + Tax;
    }
}
