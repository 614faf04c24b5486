using System.ComponentModel.DataAnnotations;
using BRARENEX.Web.Models.Shared;
using System.Web.Mvc;

namespace BRARENEX.Web.Models.Exchange
{
    //Note: This model class is used instantiated in ExchangeMailboxController -> MailboxEmailSignatureSet.
    //API Endpoints used: Exchange/Mailbox/EmailSignatureSet.
    public class ExchangeMailboxEmailSignatureModel : TemplateModel
    {
        [Required]
        public int MailboxId { get; set; }

        /// <summary>
        /// [AllowHtml] skips MVC request validation for this field, so markup arrives unencoded and
        /// must be encoded wherever it is rendered.
        /// </summary>
        [AllowHtml]
        public string SignatureHTML { get; set; }

        public string ExchangeServerType { get; set; }

        public bool AutoAdd { get; set; }

        public bool AutoAddOnReply { get; set; }
    }
}
