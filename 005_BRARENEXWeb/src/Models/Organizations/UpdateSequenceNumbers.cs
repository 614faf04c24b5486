/*
 * Pairs a current and an original long value, both defaulting to zero.
 */
namespace BRARENEX.Web.Models.Organizations
{
    public class UpdateSequenceNumbers
    {
        public long Current { get; set; }
        public long Original { get; set; }
    }
}
