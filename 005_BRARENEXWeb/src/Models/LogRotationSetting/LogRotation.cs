/*
 * Groups two log rotation settings, LogRotationLinx and LogRotationWin, into one template model.
 */
using static BRARENEX.Web.Common.Localizer;
using BRARENEX.Web.Models.Shared;

namespace BRARENEX.Web.Models.LogRotationSetting
{
    public class LogRotation : TemplateModel
    {
        public LogRotationSettingModel LogRotationLinx { get; set; }
        public LogRotationSettingModel LogRotationWin { get; set; }
    }
}
