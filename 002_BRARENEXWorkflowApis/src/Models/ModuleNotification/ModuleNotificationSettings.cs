using System.Collections.Generic;

namespace able.logics
{
    /// <summary>A get or set of the module notification settings (Action: EventNotificationsSettingsRequestTypeEnum).</summary>
    public class HcConfigurationModuleNotificationsRequest
    {
        public int Action { get; set; }

        public List<EventNotificationsSettingsData> Data { get; set; } = new List<EventNotificationsSettingsData>();
    }

    /// <summary>Whether notifications of one event code are on.</summary>
    public class EventNotificationsSettingsData
    {
        public int Id { get; set; }
        public int Code { get; set; }
        public bool Active { get; set; }
        public bool Enable { get; set; }
    }
}
