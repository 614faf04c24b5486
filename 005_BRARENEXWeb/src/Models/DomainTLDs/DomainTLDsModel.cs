/*
 * Wraps a page of TLD models with a total count; the implicit conversion lets a DataSetResult be
 * assigned directly to this type.
 */
using System.Collections.Generic;
using System.Web;

namespace BRARENEX.Web.Models.DomainTLDs
{
    public class DomainTLDsModel : Shared.PaginationModel
    {
        public IList<DomainTLDModel> DomainTLDs
        { get; set; }

        public int TotalRecords
        { get; set; }

        /// <summary>The TLDs under the name the list pages read.</summary>
        public List<DomainTLDModel> DataList => new List<DomainTLDModel>(DomainTLDs ?? new List<DomainTLDModel>());

        /// <summary>
        /// Maps DataList to DomainTLDs and TotalCount to TotalRecords, leaving pagination fields at
        /// their defaults; a null result throws NullReferenceException.
        /// </summary>
        public static implicit operator DomainTLDsModel(Common.DataSetResult<DomainTLDModel> result)
        {
            return new DomainTLDsModel { DomainTLDs = result.DataList, TotalRecords = result.TotalCount };
        }
    }
}
