/*
 * Pairs report message records, which start as an empty list, with tracking events, which stay
 * null until set.
 */
using BRARENEX.Web.Models.Shared;
using System.Collections.Generic;
using System.Web;


namespace BRARENEX.Web.Models.Organizations
{
    public class TrackingEventListModel : StatusModel
    {
        public List<ReportMessageListModel> Records { get; set; } = new List<ReportMessageListModel>();

        public List<TrackingEventModel> TrackingEvents;
    }
}
