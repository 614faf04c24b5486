using System.Collections.Generic;
using System.Web;

namespace BRARENEX.Web.Models.DomainTLDs
{
    /// <summary>
    /// One page of extensions; TotalRecords counts all matches, not just this page.
    /// </summary>
    public class DomainTLDsModel : Shared.PaginationModel
    {
        public IList<DomainTLDModel> DomainTLDs
        { get; set; }

        public int TotalRecords
        { get; set; }
    }
}
