/*
 * Holds one log rotation rule for an owner and platform: whether it is enabled, its condition and
 * action types, and its size, day and file-count limits.
 */
using static BRARENEX.Web.Common.Localizer;
using BRARENEX.Web.Models.Shared;

namespace BRARENEX.Web.Models.LogRotationSetting
{
    public class LogRotationSettingModel : TemplateModel
    {
        public int LogRotationId { get; set; }
        private CaptionDelegate T { get; set; }
        public int OwnerId { get; set; }
        public bool IsEnable { get; set; }
        public string ConditionType { get; set; }
        public string ActionType { get; set; }
        public int SizeLimit { get; set; }
        public int DaysLimit { get; set; }
        public int FileCountLimit { get; set; }
        /// <summary>
        /// Platform is a numeric code and PlatformName is its text, set separately; nothing here
        /// keeps the two matched.
        /// </summary>
        public int Platform { get; set; }
        public string PlatformName { get; set; }
    }
}
