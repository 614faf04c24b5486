using System.ComponentModel.DataAnnotations;
using BRARENEX.Web.Models.Shared;

namespace BRARENEX.Web.Models.Exchange
{
    //Note: This model class is used whenever a user defined a request to Import a PST file into an Exchange Mailbox. 
    //Instantiated in: ExchangeMailboxController -> MailboxPstImportQueue.
    //API Endpoints used: Exchange/Mailbox/PSTImportQueue.
    public class ExchangeMailboxImportRequestModel : TemplateModel
    {
        /// <summary>
        /// [Required] on an int never fails, because an omitted value binds as 0 rather than null.
        /// </summary>
        [Required]
        public int MailboxId { get; set; }

        [Required]
        public string PstImportPath { get; set; }

        [Required]
        public string RequestNameGuid { get; set; }

        [Required]
        public int ServerRoleId { get; set; }

        /// <summary>
        /// Has no validation and can be left null on submit; the import endpoint is expected to
        /// fill it in.
        /// </summary>
        public string RequestQueuedOpStatus { get; set; }

        public int ID { get; set; }
        public string ImportPath { get; set; }
    }
}
