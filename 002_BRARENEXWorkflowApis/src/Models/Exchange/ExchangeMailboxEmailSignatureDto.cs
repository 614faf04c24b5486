using BRARENEX.Workflow.Apis.Attributes.Validation;
using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Models.Exchange
{
    /// <summary>
    /// Signature settings for one mailbox. MailBoxId must be non-zero under NonZero validation;
    /// both auto-add flags default to true, so a caller that omits them turns them on.
    /// </summary>
    public class ExchangeMailboxEmailSignatureDto : StatusDto
    {
        /// <summary>
        /// Gets or sets the mailbox id
        /// </summary>
        [NonZero]
        public int MailBoxId { get; set; }

        /// <summary>Which signature is sent (SendSignature); the new-mail and reply signatures are SignatureHTML when AutoAdd and AutoAddOnReply.</summary>
        public int SendSignature => string.IsNullOrEmpty(SignatureHTML) ? (int)Commands.OperationExecution.SendSignature.None : (int)Commands.OperationExecution.SendSignature.MailboxDefault;
        public bool UseNewSignature => AutoAdd;
        public string NewSignature => SignatureHTML;
        public bool UseReplySignatrure => AutoAddOnReply;
        public string ReplySignature => SignatureHTML;
        public bool UseHtmlSignature => true;
        public bool UseReceivedSignatureForReply => false;

        /// <summary>MailBoxId under the name the mailbox jobs read.</summary>
        [Newtonsoft.Json.JsonIgnore]
        public int MailboxId { get => MailBoxId; set => MailBoxId = value; }

        /// <summary>
        /// Gets or sets the signature html
        /// </summary>
        public string SignatureHTML { get; set; }

        /// <summary>
        /// Gets or sets the server type
        /// Outlook or Outlook Web Access
        /// </summary>
        public string ExchangeServerType { get; set; }

        /// <summary>
        /// Gets or sets AutoAdd
        /// </summary>
        public bool AutoAdd { get; set; } = true;

        /// <summary>
        /// Gets or sets AutoAddOnReply
        /// </summary>
        public bool AutoAddOnReply { get; set; } = true;
    
    }
}
