/*
 * Plain data holder for one Exchange recipient: its address, display name, mailbox id and size,
 * forwarding address and type, auto-mapping value, and sub-OU path. IsSelected and IsPreSelected
 * record its selection state in a list.
 */
namespace BRARENEX.Workflow.Apis.Models.ActiveDirectory
{
    public class ExchangeRecipientDto
    {
        public string EmailAddress { get; set; }

        public string DisplayName { get; set; }

        public string AutoMapping { get; set; }

        public int MailboxId { get; set; }

        public string MailboxForwardAddress { get; set; }

        public string ForwardType { get; set; }

        public string SubOuPath { get; set; }

        public bool DeliverToMailboxAndForward { get; set; }

        public bool IsSelected { get; set; }

        public bool IsPreSelected { get; set; }

        public int MailboxSize { get; set; }
    }
}
