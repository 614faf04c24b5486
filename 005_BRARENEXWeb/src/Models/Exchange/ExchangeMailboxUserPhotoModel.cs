using System.ComponentModel.DataAnnotations;
using BRARENEX.Web.Models.Shared;

namespace BRARENEX.Web.Models.Exchange
{
    //Note: This model class is used instantiated in: ExchangeMailboxController -> MailUserPhotoSet.
    //API Endpoints used: Exchange/Mailbox/UserPhotoSet.
    public class ExchangeMailboxUserPhotoModel : TemplateModel
    {
        /// <summary>
        /// The misspelled name is the bound field name, so renaming it breaks binding with the same
        /// endpoint.
        /// </summary>
        [Required]
        public byte[] PictuureBytes { get; set; }

        /// <summary>
        /// Defaults to true, so a request that leaves this out means set rather than clear.
        /// </summary>
        public bool IsSet { get; set; } = true;

        [Required]
        public int MailboxId { get; set; }
    }
}
