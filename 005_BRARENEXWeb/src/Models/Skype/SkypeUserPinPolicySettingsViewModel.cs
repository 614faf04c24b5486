/*
 * Backs a page that shows a user's PIN state (set, locked out, last change and expiry times as
 * text) next to the PinPolicy form, keyed by SkypeUserId and UserName.
 */
using BRARENEX.Web.Models.Shared;

namespace BRARENEX.Web.Models.Skype
{
    public class SkypeUserPinPolicySettingsViewModel : TemplateModel
    {
        public int SkypeUserId { get; set; }
        /// <summary>The PIN settings the form posts.</summary>
        public SkypeUserPinPolicySettingsModel PinPolicy { get; set; }
        public string UserName { get; set; }
        public string Pin { get; set; }
        public bool IsPinSet { get; set; }
        public bool IsLockedOut { get; set; }
        public string LastPinChangeTime { get; set; }
        public string PinExpirationTime { get; set; }

        public SkypeUserPinPolicySettingsViewModel() { }

    }

}
