/*
 * Holds a Skype user's advanced settings as plain get/set properties over TemplateModel: two
 * voice-mail flags, a telephony option, a dial plan, policy names kept as strings, a policy list,
 * and the line URI with its id.
 */
using System.Collections.Generic;
using BRARENEX.Web.Models.Shared;
using System.ComponentModel.DataAnnotations;
using System.Web;

namespace BRARENEX.Web.Models.Skype
{
    public class SkypeAdvancedSettingsModel : TemplateModel
    {
        #region Properties
        
        /// <summary>
        /// SkypeUserId is the only stored id, and UserId reads and writes it, so setting UserId = 7
        /// leaves SkypeUserId at 7 too.
        /// </summary>
        public int SkypeUserId { get; set; }
        /// <summary>The user's id under the name the users pages give it, its voice mail and the policies chosen.</summary>
        public int UserId { get => SkypeUserId; set => SkypeUserId = value; }
        public bool EnableUserVoicemail { get; set; }
        public bool EnableExchangeUnifiedMessaging { get; set; }
        /// <summary>
        /// With no initializer, the list is null until a caller assigns it.
        /// </summary>
        public List<SkypeUserPolicyItemModel> SkypeUserPolicyList { get; set; }
        public string TelephonyOption { get; set; }
        public string DialPlan { get; set; }
        public string VoicePolicy { get; set; }
        public string MeetingPolicy { get; set; }
        public string ConferencingPolicy { get; set; }
        public string ClientVersionPolicy { get; set; }
        public string PinPolicy { get; set; }
        public string ExternalAccessPolicy { get; set; }
        public string ArchivingPolicy { get; set; }
        public string LocationPolicy { get; set; }
        public string MobilityPolicy { get; set; }
        public string ClientPolicy { get; set; }
        public string PersistentChatPolicy { get; set; }
        public string LineUri { get; set; }
        public int LineURIId { get; set; }
        public int SkypePolicyProfileId { get; set; }

        #endregion
    }
}
