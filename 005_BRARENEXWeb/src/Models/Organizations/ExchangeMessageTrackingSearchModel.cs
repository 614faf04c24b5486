/*
 * Carries the results of one message trace back to the page: the tracked records, the filters
 * applied to them, and the organization, report id, recipient, time zone and temporary message id
 * that identify the trace.
 */
using System.Web;

namespace BRARENEX.Web.Models.Organizations
{
    public class ExchangeMessageTrackingSearchModel
    {
        /// <summary>The tracked messages that the page hands back to be shown or filtered.</summary>
        public System.Collections.Generic.List<ExchangeMessageTrackingModel> Records { get; set; } = new System.Collections.Generic.List<ExchangeMessageTrackingModel>();

        /// <summary>
        /// Filters starts as an empty list, like Records, so it is never null on a new instance.
        /// </summary>
        public System.Collections.Generic.List<BRARENEX.Web.Models.Reports.ReportsSearchFilterModel> Filters { get; set; } = new System.Collections.Generic.List<BRARENEX.Web.Models.Reports.ReportsSearchFilterModel>();

        public int OrganizationId
        { get; set; }

        public string MessageTrackingReportId
        { get; set; }

        public string Recipient
        { get; set; }

        public string TimeZoneId
        { get; set; }

        public int MessageTempId
        { get; set; }
    }
}
