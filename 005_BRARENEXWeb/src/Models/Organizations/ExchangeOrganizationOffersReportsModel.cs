/*
 * Gathers one page of offer report rows for an organization, with a shared currency, usage headers
 * and usage details, on top of PaginationModel.
 */
using System.Collections.Generic;
using BRARENEX.Web.Models.Shared;

namespace BRARENEX.Web.Models.Organizations
{
    public class ExchangeOrganizationOffersReportsModel : PaginationModel
    {
        public int OrganizationId { get; set; }

        public string Currency { get; set; }

        /// <summary>The offers of the financial report, with their usage headers and details.</summary>
        public List<ExchangeOrganizationOffersReportModel> Reports { get; set; }

        public List<BRARENEX.Web.Models.Reports.ReportUsageAzureOrgModelLevel1> UsageHeaders { get; set; }

        public IEnumerable<BRARENEX.Web.Models.Reports.ReportUsageDetailsModel> UsageDetails { get; set; }

        public ExchangeOrganizationOffersReportsModel() { }

        /// <summary>
        /// Holds the same row type as Reports in a separate IList, and nothing here keeps the two
        /// in step.
        /// </summary>
        public IList<ExchangeOrganizationOffersReportModel> ExchangeOrganizationOffersReports { get; set; }
        public int TotalRecords { get; set; }
    }
}
