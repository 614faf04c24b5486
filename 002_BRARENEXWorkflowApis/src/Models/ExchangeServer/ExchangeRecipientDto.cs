using System.Web;
using System.ComponentModel.DataAnnotations;

namespace BRARENEX.Workflow.Apis.Models.ExchangeServer
{
    public class ExchangeRecipientDto
    {
        /// <summary>
        /// Model validation rejects a request that leaves the address null or empty.
        /// </summary>
        [Required]
        public string EmailAddress { get; set; }

        /// <summary>EmailAddress under the name the mail-contact sender routes send it.</summary>
        public string UserPrincipalName { get => EmailAddress; set => EmailAddress = value; }

        public string DisplayName { get; set; }
        
        /// <summary>
        /// Held as text, not a flag, so any value passes through unchecked.
        /// </summary>
        public string AutoMapping { get; set; }

        public int MailboxSize { get; set; }

        /// <summary>MailboxSize under the name the sender lists read.</summary>
        [Newtonsoft.Json.JsonIgnore]
        public int Size { get => MailboxSize; set => MailboxSize = value; }

        /// <summary>The recipient's row and its kind (CN or OU a public folder, DL a distribution group, UV a unified group).</summary>
        public int Id { get; set; }

        public string Type { get; set; }

        public int CResourceId { get; set; }

        public string MailboxType { get; set; }
    }
}
