/*
 * Carries a page of TLD price entries with a TotalRecords count beside the shared pagination
 * fields.
 */
using BRARENEX.Web.Models.DomainTLDs;
using System.Collections.Generic;
using System.Web;

namespace BRARENEX.Web.Models.DomainTLDs
{
    public class DomainTLDPricesModel : Shared.PaginationModel
    {
        public IList<DomainTLDPriceModel> DomainTLDPrices
        { get; set; }

        public int TotalRecords
        { get; set; }
    }
}
