/*
 * Plain data holder for one event notification setting: id, event name, display name, role,
 * enabled flag and DisplayIndex.
 */
namespace BRARENEX.Workflow.Apis.Models.ModuleNotification
{
    public class EventNotificationDto
    {
        public int EventNotificationId { get; set; }

        public string EventName { get; set; }

        public string EventDisplayName { get; set; }

        public int RoleId { get; set; }

        public bool IsEnabled { get; set; }

        public int DisplayIndex { get; set; }
    }
}
