/*
 * Two flat records hold the panel's copies of server-side policies, one class per policy kind.
 * Each has its own Id and is tied to a server role by ServerId and to the server's policy by Name.
 * Every switch is a plain bool, so an unset flag reads false, and nothing here validates the
 * fields or relates them to each other. The classes sit in BRARENEX.Workflow.Apis.Entities rather
 * than BRARENEX.DAL.Entities, so code using them must import that namespace.
 */
using BRARENEX.DAL.Core.Base;

namespace BRARENEX.Workflow.Apis.Entities
{
    /// <summary>
    /// The panel's copy of a PIN policy of a Skype server role (ServerId), written after the server
    /// accepted it.
    /// </summary>
    public class SkypePinPolicy : BusinessBaseObject
    {
        /// <summary>
        /// Id is the panel's own key, while the server knows the policy by Name. Nothing in this
        /// class prevents two rows with the same ServerId and Name.
        /// </summary>
        public int Id { get; set; }
        public int ServerId { get; set; }
        public string Name { get; set; }
        public string AdminDescription { get; set; }
        /// <summary>
        /// A decimal amount, so fractional values are kept exactly rather than rounded as in
        /// floating point.
        /// </summary>
        public decimal AllocationCostDollor { get; set; }
        public bool IsConferenceRecordingAllowed { get; set; }
        /// <summary>
        /// IsDefault is an ordinary flag; nothing in this class keeps it unique per ServerId.
        /// </summary>
        public bool IsDefault { get; set; }
        public bool IsEnterpriseVoiceEnabled { get; set; }
        public bool IsFederationAllowed { get; set; }
        public bool IsGuestUserAllowed { get; set; }
        public bool IsHostedVoiceMailEnabled { get; set; }
        public bool IsIPAudioConferencingAllowed { get; set; }
        public bool IsIPVideoConferencingAllowed { get; set; }
        public bool IsIPVideoPreferred { get; set; }
        public bool IsIPVideoTelephonyAllowed { get; set; }
        public bool IsIntegratedPhonebookAllowed { get; set; }
        public bool IsLocationRestrictionEnabled { get; set; }
        public bool IsMaliciousCallTracingEnabled { get; set; }
        public bool IsOnlineVoicemailAllowed { get; set; }
        public bool IsPstnTransferAllowed { get; set; }
        public bool IsVideoChatAllowed { get; set; }
        public bool IsVoiceRoutingAllowed { get; set; }
        public bool IsVoicemailForwardingAllowed { get; set; }
        public bool IsVoicemailingAllowed { get; set; }
    }

    /// <summary>
    /// The panel's copy of a persistent chat policy of a Skype server role (ServerId), written after
    /// the server accepted it.
    /// </summary>
    public class SkypePersistentChatPolicy : BusinessBaseObject
    {
        public int Id { get; set; }
        public int ServerId { get; set; }
        public string Name { get; set; }
        public bool IMConferenceFileTransferEnabled { get; set; }
        /// <summary>
        /// The size limits are whole kilobytes held as int, next to the bool that enables each
        /// transfer kind. A limit is stored even when its transfer is disabled.
        /// </summary>
        public int IMConferenceFileTransferSizeKB { get; set; }
        /// <summary>
        /// IMFileTransferType is free text with no checked set of values.
        /// </summary>
        public string IMFileTransferType { get; set; }
        public bool IMP2PFileTransferEnabled { get; set; }
        public int IMP2PFileTransferSizeKB { get; set; }
        public bool IsChatAnonymousUserAllowed { get; set; }
        public bool IsChatFileTransferEnabled { get; set; }
        public bool IsChatPermanentSessionEnabled { get; set; }
        public bool IsChatPrivateChatRoomAllowed { get; set; }
        public bool IsChatPublicChatRoomAllowed { get; set; }
        public bool IsChatRoutingEnabled { get; set; }
        public bool IsChatTabbedConversationsEnabled { get; set; }
        public bool IsChatUserDefinedChatRoomAllowed { get; set; }
        public bool IsChatVideoChatEnabled { get; set; }
        /// <summary>
        /// As in the PIN policy, nothing here keeps IsDefault unique per server role.
        /// </summary>
        public bool IsDefault { get; set; }
        public bool IsIMExplicitEnabled { get; set; }
        public bool IsIMGraphicalEmoticonEnabled { get; set; }
        public bool IsIMHyperLinkEnabled { get; set; }
        public bool IsIMMultimediaConferenceEnabled { get; set; }
        public bool IsIMStickyMessageEnabled { get; set; }
        public bool IsIMUserDisplayPictureEnabled { get; set; }
        public bool IsIMUserTextColorEnabled { get; set; }
        public bool IsMaxChatSessions2Way { get; set; }
        public bool IsMaxChatSessionsMultiParty { get; set; }
        public bool IsMaxChatTextSize { get; set; }
        public bool IsPersistentChatAllowed { get; set; }
        public bool IsPersistentChatEnabled { get; set; }
        public bool IsPersistentChatManagingPrimitivesAllowed { get; set; }
        public bool IsPersistentChatStateful { get; set; }
        public bool IsPersistentChatUrlEnabled { get; set; }
        public bool IsScreenSharingAllowed { get; set; }
        public bool IsSendIdleInfoToNonBuddies { get; set; }
    }
}
