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

        public int DomainTLDId
        { get => TLDId; set => TLDId = value; }

        /// <summary>The TLD's name, with or without its leading dot.</summary>
        public string TopLevelDomain
        { get; set; }

        public string RegistrantName
        { get; set; }

        /// <summary>The TLD names to keep; empty keeps all.</summary>
        public System.Collections.Generic.List<string> DomainFormats
        { get; set; }
    }
}

namespace BRARENEX.Web.Models.DomainTLDs
{
    public class DomainTLDIdModel
    {
        public int DomainTLDId { get; set; }
    }
}
