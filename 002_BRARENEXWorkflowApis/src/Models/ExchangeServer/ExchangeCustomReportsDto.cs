/*
 * One page of custom reports, with inherited status fields.
 */
using System.Collections.Generic;
using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Models.ExchangeServer
{
    public class ExchangeCustomReportsDto : StatusDto
    {
        public IList<ExchangeCustomReportDto> ExchangeCustomReports { get; set; }
        /// <summary>
        /// Set apart from the list, so it can differ from ExchangeCustomReports.Count.
        /// </summary>
        public int TotalRecords { get; set; }
    }
}
