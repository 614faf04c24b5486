/*
 * Holds one list of NatIpAddressModel entries, plus a separate TotalRecords count, alongside the
 * paging fields from PaginationModel.
 */
using BRARENEX.Web.Models.Shared;
using System.Collections.Generic;
using System.Web;

namespace BRARENEX.Web.Models.NatIpAddress
{
    public class NatIpAddressesModel : PaginationModel
    {
        public NatIpAddressesModel()
        {

        }

        public IList<NatIpAddressModel> NatIpAddresses { get; set; }

        public int TotalRecords { get; set; }
    }
}
