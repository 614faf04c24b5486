using System.Collections.Generic;
using System.Linq;
using System.Linq;
using System.Web;
using System.Runtime.Serialization;
using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Models.ExchangeServer
{
    public class ExchangeRecipientListDto : StatusDto
    {
        public IList<ExchangeRecipientDto> ExchangeRecipients { get; set; }

        /// <summary>The recipients under the name the mail-contact sender routes read them (those of SenderList when none are sent).</summary>
        public IList<ExchangeRecipientDto> RecipientList
        {
            get { return ExchangeRecipients ?? SenderList?.Split(new[] { ';', '|' }, System.StringSplitOptions.RemoveEmptyEntries).Select(x => new ExchangeRecipientDto { EmailAddress = x.Trim() }).ToList(); }
            set { ExchangeRecipients = value; }
        }

        /// <summary>The mail contact the senders are of, and the connector and list the request names.</summary>
        public int ContactId { get; set; }
        public int ConnectorId { get; set; }
        public string ConnectorName { get; set; }
        public int? BlvId { get; set; }

        [IgnoreDataMember, Newtonsoft.Json.JsonIgnore]
        public string ExchangeOrgKey { get; set; }

        [IgnoreDataMember, Newtonsoft.Json.JsonIgnore]
        public StatusDto StatusDto { get; set; }

        /// <summary>The recipients under the name the Office 365 list routes read; not sent.</summary>
        [IgnoreDataMember]
        public IList<ExchangeRecipientDto> List { get { return ExchangeRecipients; } set { ExchangeRecipients = value; } }

        /// <summary>The recipients under the name the public-folder sender routes read; read from a request, not sent.</summary>
        public List<ExchangeRecipientDto> Recipients { get => ExchangeRecipients?.ToList(); set => ExchangeRecipients = value; }

        public bool ShouldSerializeRecipients() => false;

        public int MailboxId { get; set; }

        /// <summary>MailboxId under the name the bulk feasibility check reads, with the type of the mailbox.</summary>
        [Newtonsoft.Json.JsonIgnore]
        public int mailboxId { get => MailboxId; set => MailboxId = value; }
        public string MailboxType { get; set; }

        public int PublicFolderId { get; set; }

        /// <summary>
        /// Flags are plain bools, so a missing value arrives as false.
        /// </summary>
        public bool IsAllSender { get; set; }

        public bool ForwardToDelegates { get; set; }

        public bool AcceptOrDeclineBookingRequestsAutomatically { get; set; }

        public int RecipientId { get; set; }

        /// <summary>The recipients as text, addresses separated by ';' or '|' (the distribution-list routes).</summary>
        public string SenderList { get; set; }

        /// <summary>
        /// Left out of data-contract serialization, so a client cannot supply or read the owner.
        /// </summary>
        [IgnoreDataMember]
        public int OwnerId { get; set; }

    }
}
