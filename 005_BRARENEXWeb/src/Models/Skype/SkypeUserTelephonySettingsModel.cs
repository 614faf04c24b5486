/*
 * Carries a Skype user's telephony option, line server URI and line URI, all as strings, under
 * SkypeUserId.
 */
using BRARENEX.Web.Models.Shared;
using System.Web;

namespace BRARENEX.Web.Models.Skype
{
    public class SkypeUserTelephonySettingsModel : TemplateModel
    {
        #region Properties

        public int SkypeUserId { get; set; }
        public string TelephonyOption { get; set; }
        public string LineServerUri { get; set; }
        public string LineUri { get; set; }

        #endregion
    }
}
