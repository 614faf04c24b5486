using System.Collections.Generic;
using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Models.Organization
{
    /// <summary>
    /// class for data transfer object of  organizations.
    /// </summary>
    public class ExchangeOrganizationOffersReportsDto : StatusDto
    {
        /// <summary>
        /// ExchangeOrganizationOffersReports
        /// Gets/sets List of organization offer  reports.
        /// </summary>
        public IList<ExchangeOrganizationOffersReportDto> ExchangeOrganizationOffersReports { get; set; }

        /// <summary>
        /// TotalCountOrganizationOfferreportrecords
        /// Gets/sets List of organization offers reports record count.
        /// </summary>
        public int TotalRecords { get; set; }
    }
}
