using System.Collections.Generic;
using BRARENEX.Web.Models.Shared;

namespace BRARENEX.Web.Models.Organizations
{
    public class ExchangeOrganizationOffersReportsModel : PaginationModel
    {
        public ExchangeOrganizationOffersReportsModel() { }

        public IList<ExchangeOrganizationOffersReportModel> ExchangeOrganizationOffersReports { get; set; }
        /// <summary>
        /// TotalRecords is set separately from the list, and nothing here keeps the two in
        /// agreement.
        /// </summary>
        public int TotalRecords { get; set; }
    }
}
