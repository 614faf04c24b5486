/*
 * Describes one persistent chat policy for transfer. It extends StatusDto with the role and server
 * ids, name, description, an enable flag and a block of chat and IM settings. The role id can be
 * set through either SkypeServerRoleId or the ServerID alias, since both use the one value, while
 * ServerId is stored separately.
 */
using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Models.Skype
{
    public class PersistentChatPolicyDto : StatusDto
    {
        /// <summary>
        /// This is the only storage for the role id; reads and writes through ServerID land here.
        /// </summary>
        public int SkypeServerRoleId { get; set; }
        /// <summary>
        /// Kept out of JSON so the role id is written only once, and the output never holds
        /// ServerID beside ServerId, which differs only in letter case.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public int ServerID { get => SkypeServerRoleId; set => SkypeServerRoleId = value; }
        /// <summary>
        /// Independent of ServerID despite the similar name; setting one leaves the other
        /// unchanged.
        /// </summary>
        public int ServerId { get; set; }
        /// <summary>
        /// Gets or sets the Name.
        /// </summary>
        /// <value>The Name.</value>
        public string Name { get; set; }
        /// <summary>
        /// Gets or sets the Description.
        /// </summary>
        /// <value>The Description.</value>
        public string Description { get; set; }
        /// <summary>
        /// Gets or sets the EnablePersistentChat.
        /// </summary>
        /// <value>The EnablePersistentChat.</value>
        public bool EnablePersistentChat { get; set; }

        /// <summary>The panel's copy of the persistent chat policy (its row id and the fields it keeps).</summary>
        public int Id { get; set; }
        /// <summary>
        /// These settings are plain auto-properties with no range checks, so the KB sizes below
        /// accept any int, zero or negative included.
        /// </summary>
        public bool IMConferenceFileTransferEnabled { get; set; }
        public int IMConferenceFileTransferSizeKB { get; set; }
        /// <summary>
        /// Free text; no allowed set of values is enforced here.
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
