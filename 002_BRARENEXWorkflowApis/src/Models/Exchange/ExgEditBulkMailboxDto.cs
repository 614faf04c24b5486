/*
 * Carries one bulk edit of Exchange mailboxes as settable properties with no logic. The target set
 * is given as an all-users flag, a recipient list and recipient filters, alongside values for
 * mailbox size, protocols, message limits, retention and policies.
 */
namespace BRARENEX.Workflow.Apis.Models.Exchange
{
    using BRARENEX.Workflow.Apis.Models.ExchangeServer;
    using System.Runtime.Serialization;
    using System.Collections.Generic;
    using BRARENEX.Workflow.Apis.Models.Shared;

    public class ExgEditBulkMailboxDto : StatusDto
    {
        public string Property { get; set; }
        
        public bool IsAllUsers { get; set; }
        /// <summary>
        /// Both lists start null, since neither has an initializer.
        /// </summary>
        public IList<ExchangeRecipientDto> ExchangeRecipients { get; set; }
        public IList<ExchangeRecipientFiltersDto> ExchangeRecipientsFilters { get; set; }

        /// <summary>
        /// The int and bool members have no nullable form, so a payload that omits one leaves 0 or
        /// false, which cannot be told apart from a value sent on purpose.
        /// </summary>
        public int MailboxSize { get; set; }
        public int OrganizationId { get; set; }
        public int CResourceId { get; set; }
        public bool IMAP { get; set; }
        public bool POP { get; set; }
        public bool MAPI { get; set; }
        public bool OWA { get; set; }
        public bool ActiveSync { get; set; }
        public bool HideFromAddressBook { get; set; }
        public string DefaultPublicFolderMailbox { get; set; }
        public int MaxIncomingMsgSize { get; set; }
        public int MaxOutgoingMsgSize { get; set; }
        public int MaximumRecipients { get; set; }
        public int ProhibitSend { get; set; }
        public int WarnAt { get; set; }
        public bool IsRetentionDefault { get; set; }
        public bool IsPermanentDelete { get; set; }
        public int RetentionDays { get; set; }
        public int OwnerId { get; set; }
        /// <summary>
        /// Skipped by serializers that honor IgnoreDataMember, so it is filled in code, not from
        /// the payload.
        /// </summary>
        [IgnoreDataMember]
        public int ApiUserId { get; set; }
        public bool ASyncEnabled { get; set; }
        public bool OWAEnabled { get; set; }
        public string OWAPolicyName { get; set; }
        public string ASyncPolicyName { get; set; }
        /// <summary>The reference of the bulk preview job whose mailboxes are created.</summary>
        public string RefGuid { get; set; }
        public int CurrentUserId { get; set; }
        public bool IsSkipVmssResUpdate { get; set; }
    }
}
