using System.Web;

namespace BRARENEX.Web.Models.Organizations
{
    /// <summary>
    /// Identifies one tracked message of an organization by report id and recipient.
    /// </summary>
    public class ExchangeMessageTrackingSearchModel
    {
        public int OrganizationId
        { get; set; }

        public string MessageTrackingReportId
        { get; set; }

        public string Recipient
        { get; set; }

        public string TimeZoneId
        { get; set; }

        /// <summary>
        /// Per-row id matching MessageTempId on MessageTrackingModel.
        /// </summary>
        public int MessageTempId
        { get; set; }
    }
}
