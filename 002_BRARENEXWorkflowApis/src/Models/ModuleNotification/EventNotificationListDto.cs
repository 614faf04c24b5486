using System.Collections.Generic;
using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Models.ModuleNotification
{
    /// <summary>
    /// Adds paging totals to the shared status fields; TotalRecords can exceed the count of
    /// EventNotifications when a page is returned.
    /// </summary>
    [Newtonsoft.Json.JsonObject] // read and written as an object (a save sends its Items), its list as an array
    public class EventNotificationListDto : StatusDto, IEnumerable<EventNotificationListDto>
    {
        public List<EventNotificationDto> EventNotifications { get; set; }
        public int TotalRecords { get; set; }

        // One module notification setting as the configuration routes list it; a list of them is
        // what they save (the Items).
        public int Id { get; set; }
        public string Desc { get; set; }
        public int Code { get; set; }
        public bool Active { get; set; }
        public bool Enable { get; set; }
        public string Route { get; set; }
        public List<EventNotificationListDto> Items { get; set; } = new List<EventNotificationListDto>();
        public IEnumerator<EventNotificationListDto> GetEnumerator() => Items.GetEnumerator();
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => GetEnumerator();
    }
}
