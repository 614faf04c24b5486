using System.Runtime.Serialization;
using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Models.ExchangeServer
{
    /// <summary>
    /// Web mail access policy for one mailbox. Both flags default to true when omitted by the
    /// caller.
    /// </summary>
    public class MailboxOWAPolicyDto : StatusDto
    {
        /// <summary>
        /// Gets or sets MailboxId
        /// </summary>
        public int MailboxId { get; set; }

        /// <summary>
        /// Gets or sets ApiUserId
        /// </summary>
        [IgnoreDataMember]
        public int ApiUserId { get; set; }

        /// <summary>
        /// Gets or sets OwnerId
        /// </summary>
        public int OwnerId { get; set; }

        /// <summary>
        /// Gets or sets IsActivated
        /// </summary>
        public bool IsActivated { get; set; } = true;

        /// <summary>
        /// Gets or sets OwaEnabled
        /// </summary>
        public bool OwaEnabled { get; set; } = true;

        /// <summary>
        /// Gets or sets DisplayName
        /// </summary>
        public string DisplayName { get; set; }

        /// <summary>
        /// Gets or sets OwaMailboxPolicy
        /// </summary>
        public string OwaMailboxPolicy { get; set; }     
      
    }
}
