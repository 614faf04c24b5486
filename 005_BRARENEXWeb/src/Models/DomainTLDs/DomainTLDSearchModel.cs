using System.Web;

namespace BRARENEX.Web.Models.DomainTLDs
{
    /// <summary>
    /// Filter for paged extension lists; UserId, DomainRegId and TLDId default to 0 when not
    /// supplied.
    /// </summary>
    public class DomainTLDSearchModel : Shared.PaginationModel
    {
        public int UserId
        { get; set; }

        public int DomainRegId
        { get; set; }

        public string Flag
        { get; set; }

        public int TLDId
        { get; set; }
    }
}
