using BRARENEX.Workflow.Apis.Attributes.Validation;

namespace BRARENEX.Workflow.Apis.Models.Exchange
{
    public class ExchangePublicFolderForwardingInputDto
    {
        public int PublicFolderId { get; set; }

        public bool EnableForwarding { get; set; } = true;

        /// <summary>
        /// Required only while EnableForwarding is true; with forwarding off the address may be
        /// left empty.
        /// </summary>
        [RequiredIf("EnableForwarding", Operator.EqualTo, true)]
        public string MailboxForwardAddress { get; set; }

        public bool DeliverToMailboxAndForward { get; set; } = true;

        /// <summary>MailboxForwardAddress under the name the forwarding route reads.</summary>
        public string ForwardingEmailAddress { get => MailboxForwardAddress; set => MailboxForwardAddress = value; }

        public bool IsExternalForwardingEnabled { get; set; }

        /// <summary>SMTP when the address is outside the organization.</summary>
        public string ForwardingType { get; set; }
    }
}
