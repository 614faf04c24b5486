/*
 * Holds one price for a given year, marked as a renewal price or not.
 */
namespace BRARENEX.Workflow.Apis.Models.DomainTLDs
{
    public class MigrateTLDPricesDto
    {
        public int Year { get; set; }
        public double Price { get; set; }
        public bool IsRenewPrice { get; set; } = false;
    }
}
