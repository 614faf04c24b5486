using System.Collections.Generic;

namespace BRARENEX.Web.Models.Reports
{
    /// <summary>The search of a billing report (one page of it).</summary>
    public class BillingReportSearchModel : Common.PagedDataModel
    {
        public List<BillingFilterReportModel> EntityList { get; set; }
        public int TotalCount { get; set; }
    }
}
