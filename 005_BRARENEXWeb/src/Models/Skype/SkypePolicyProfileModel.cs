using System.Collections.Generic;
using BRARENEX.Web.Attributes.Validation;
using BRARENEX.Web.Models.Shared;
using System;
using System.ComponentModel.DataAnnotations; // DOT NOT REMOVE THIS, This is required for Validation
using System.Web;
using System.Web.UI.WebControls;
using System.Web.Mvc;

namespace BRARENEX.Web.Models.Skype
{
    /// <summary>
    /// Model is collection of Properties related to a View
    /// I.e. This model class is mapped to SkypePolicyProfile View
    /// </summary>
    public class SkypePolicyProfileModel : TemplateModel
    {
        /// <summary>
        /// The MVC default model binder creates this model on a post through a public parameterless
        /// constructor. If another constructor is ever added, this one must stay, or binding fails
        /// at runtime. The initializer on IsNoPolicyFound runs before this body, so every new
        /// instance, bound or built by hand, starts with it set to true until code clears it. After
        /// binding, any Int32 field missing from the request stays 0 and DateAdded stays
        /// DateTime.MinValue, so a zero id means nothing was posted, not record 0. The policy
        /// strings and the policy name strings stay null when absent, and only ProfileName carries
        /// a validation attribute. A policy left unselected therefore passes validation as null,
        /// not as an empty string. None of the SelectList properties round-trip through a form
        /// post; after binding they are always null. Refill every list before returning the view,
        /// for example after failed validation, or the dropdown helpers that read them will have no
        /// options to render.
        /// </summary>
        public SkypePolicyProfileModel()
        {

        }

        /// <summary>
        /// Unique Id of a record
        /// </summary>
        public Int32 SkypePolicyProfileId { get; set; }

        /// <summary>
        /// profile name of a record
        /// </summary>
        [LocalizedRequired("skypepolicyprofile", "prof-name")]
        public string ProfileName { get; set; }
        /// <summary>The profile's settings and policies as the profile form names them.</summary>
        public bool HostedMigrationEnabled { get; set; }
        public bool ExchangeHybridDeploymentEnabled { get; set; }
        public bool MoveToSkypeOnlineEnabled { get; set; }
        public bool MoveToExchangeOnlineEnabled { get; set; }
        public bool AllowOfflineStatus { get; set; }
        public bool VoiceRoutingEnabled { get; set; }
        public bool ExternalAppURLProtocolEnabled { get; set; }
        public string EnhancedPresenceAvailable { get; set; }
        public string ClientVersionFilter { get; set; }
        public string ExternalAccess { get; set; }
        public string GroupingPolicy { get; set; }
        public string HostedVoicemail { get; set; }
        public string InternalPSTNPolicy { get; set; }
        public string MeetingConfiguration { get; set; }
        public string PINPolicy { get; set; }
        public string PresencePolicy { get; set; }
        public string SoftPhoneClientDataPolicy { get; set; }
        /// <summary>The users the profile is given to, and whether the user a page asks for is one.</summary>
        public List<SkypePolicyProfile2UsersModel> Users { get; set; }
        public bool IsUserAssociated { get; set; }

        /// <summary>
        /// server role id of a record
        /// </summary>
        public Int32 ServerRoleId { get; set; }

        /// <summary>
        /// added by of a record
        /// </summary>
        public Int32 AddedBy { get; set; }

        /// <summary>
        /// owner id of a record
        /// </summary>
        public Int32 OwnerId { get; set; }

        /// <summary>
        /// user id of a record
        /// </summary>
        public Int32 UserId { get; set; }

        /// <summary>
        /// date added of a record
        /// </summary>
        public DateTime DateAdded { get; set; }

        /// <summary>
        /// dial in policy of a record
        /// </summary>
        public string DialInPolicy { get; set; }

        /// <summary>
        /// voice policy of a record
        /// </summary>
        public string VoicePolicy { get; set; }

        /// <summary>
        /// mobility policy of a record
        /// </summary>
        public string MobilityPolicy { get; set; }

        /// <summary>
        /// conferencing policy of a record
        /// </summary>
        public string ConferencingPolicy { get; set; }

        /// <summary>
        /// client policy of a record
        /// </summary>
        public string ClientPolicy { get; set; }

        /// <summary>
        /// client version policy of a record
        /// </summary>
        public string ClientVersionPolicy { get; set; }

        /// <summary>
        /// location policy of a record
        /// </summary>
        public string LocationPolicy { get; set; }

        /// <summary>
        /// archiving policy of a record
        /// </summary>
        public string ArchivingPolicy { get; set; }

        /// <summary>
        /// exernal access policy of a record
        /// </summary>
        public string ExternalAccessPolicy { get; set; }

        /// <summary>
        /// pin policy of a record
        /// </summary>
        public string PinPolicy { get; set; }

        /// <summary>
        /// persistent chat policy of a record
        /// </summary>
        public string PersistentChatPolicy { get; set; }

        /// <summary>
        /// boolean flag to check if user has no existing policies
        /// </summary>
        public bool IsNoPolicyFound { get; set; } = true;


        /// <summary>
        /// dial in policy name
        /// </summary>
        public string DialInPolicyName { set; get; }

        /// <summary>
        /// voice policy of a record
        /// </summary>
        public string VoicePolicyName { set; get; }

        /// <summary>
        /// mobility policy of a record
        /// </summary>
        public string MobilityPolicyName { set; get; }

        /// <summary>
        /// conferencing policy of a record
        /// </summary>
        public string ConferencingPolicyName { set; get; }

        /// <summary>
        /// client policy of a record
        /// </summary>
        public string ClientPolicyName { set; get; }

        /// <summary>
        /// client version policy of a record
        /// </summary>
        public string ClientVersionPolicyName { set; get; }

        /// <summary>
        /// location policy of a record
        /// </summary>
        public string LocationPolicyName { set; get; }

        /// <summary>
        /// archiving policy of a record
        /// </summary>
        public string ArchivingPolicyName { set; get; }

        /// <summary>
        /// exernal access policy of a record
        /// </summary>
        public string ExternalAccessPolicyName { set; get; }

        /// <summary>
        /// pin policy of a record
        /// </summary>
        public string PinPolicyName { set; get; }

        /// <summary>
        /// persistent chat policy of a record
        /// </summary>
        public string PersistentChatPolicyName { set; get; }

        /// <summary>
        /// skype server list
        /// </summary>
        public SelectList SkypeServerList { get; set; }

            /// <summary>
        /// dialin policy list
        /// </summary>
        public SelectList DialInPolicyList { get; set; }

        /// <summary>
        /// voice policy list
        /// </summary>
        public SelectList VoicePolicyList { get; set; }


        /// <summary>
        /// mobility policy list
        /// </summary>
        public SelectList MobilityPolicyList { get; set; }

        /// <summary>
        /// conferencing policy list
        /// </summary>
        public SelectList ConferencingPolicyList { get; set; }
        /// <summary>
        /// client policy list
        /// </summary>
        public SelectList ClientPolicyList { get; set; }
        /// <summary>
        /// client version policy list
        /// </summary>
        public SelectList ClientVersionPolicyList { get; set; }

        /// <summary>
        /// location policy list
        /// </summary>
        public SelectList LocationPolicyList { get; set; }

        /// <summary>
        /// archiving policy list
        /// </summary>
        public SelectList ArchivingPolicyList { get; set; }

        /// <summary>
        /// external access policy list
        /// </summary>
        public SelectList ExternalAccessPolicyList { get; set; }

        /// <summary>
        /// pin policy list
        /// </summary>
        public SelectList PinPolicyList { get; set; }

        /// <summary>
        /// persistent chat policy list
        /// </summary>
        public SelectList PersistentChatPolicyList { get; set; }
    }
}
