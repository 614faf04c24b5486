using System.Collections.Generic;
using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Models.ModuleNotification
{
    /// <summary>
    /// Adds paging totals to the shared status fields; TotalRecords can exceed the count of
    /// EventNotifications when a page is returned.
    /// </summary>
    public class EventNotificationListDto : StatusDto
    {
        public List<EventNotificationDto> EventNotifications { get; set; }
        public int TotalRecords { get; set; }
    }
}
