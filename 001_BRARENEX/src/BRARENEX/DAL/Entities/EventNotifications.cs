using BRARENEX.DAL.Core.Base;

namespace BRARENEX.DAL.Entities
{
    /// <summary>
    /// Whether an event is notified by e-mail to users of a role (EventNotificationDto's fields).
    /// </summary>
    public class EventNotifications : BusinessBaseObject
    {
        public int Id { get; set; }
        public string EventName { get; set; }
        public int RoleId { get; set; }
        public bool IsEnabled { get; set; }
    }
}
