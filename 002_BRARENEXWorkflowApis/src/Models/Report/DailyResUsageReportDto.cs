using System.Collections.Generic;
using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Models.Report
{
    /// <summary>A count per period (day, week or month), oldest first.</summary>
    public class DailyResUsageReportDto : StatusDto
    {
        public List<ResUsagePeriodDto> Usage { get; set; }
    }

    public class ResUsagePeriodDto
    {
        /// <summary>The period's first day, yyyy-MM-dd.</summary>
        public string Period { get; set; }

        public int Count { get; set; }
    }
}
