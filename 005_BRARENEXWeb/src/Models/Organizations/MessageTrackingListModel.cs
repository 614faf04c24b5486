using System.Collections.Generic;
using System.Web;
using BRARENEX.Web.Models.Shared;

namespace BRARENEX.Web.Models.Organizations
{
    /// <summary>
    /// One page of tracked messages with paging fields from PaginationModel.
    /// </summary>
    public class MessageTrackingListModel : PaginationModel
    {
        /// <summary>The user the last trace was made for, by key name.</summary>
        public Dictionary<string, string> MessageDetails { get; set; } = new Dictionary<string, string>();

        public List<MessageTrackingModel> MessageTrackingList;

        /// <summary>
        /// Текущая выбранная таймзона доп. инфо: https://technet.microsoft.com/en-us/library/cc156830.aspx
        /// </summary>
        public string TimeZoneId { get; set; }

        /// <summary>
        /// Count over all matches, not just this page, so it can exceed the list length.
        /// </summary>
        public int TotalRecords { get; set; }
    }
}
