/*
 * Holds one statistics row: a date label as text, with the minimum, maximum and average usage
 * stored as decimals.
 */
namespace BRARENEX.Web.Models.Virtualization
{
    public class VmResourceStatModel
    {
        public string DateText { get; set; }

        public decimal MinUsage { get; set; }

        public decimal MaxUsage { get; set; }

        public decimal AvgUsage { get; set; }
    }
}
