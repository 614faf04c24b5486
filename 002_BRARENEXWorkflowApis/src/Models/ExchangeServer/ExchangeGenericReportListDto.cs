/*
 * Result of a generic report: its name, description, the command run and its rows, with inherited
 * status.
 */
using System.Collections.Generic;
using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Models.ExchangeServer
{
    public class ExchangeGenericReportListDto : StatusDto
    {
        public string ReportName { get; set; }
        public string ReportDescription { get; set; }
        public string ExchangeCommand { get; set; }
        /// <summary>
        /// Each dictionary is one row, with string keys and string values.
        /// </summary>
        public List<Dictionary<string, string>> Records { get; set; }
        /// <summary>
        /// Set apart from Records; nothing here keeps the two equal.
        /// </summary>
        public int RecordCount { get; set; }
    }
}
