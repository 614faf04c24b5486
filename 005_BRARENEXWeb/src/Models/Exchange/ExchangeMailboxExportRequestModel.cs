using System.ComponentModel.DataAnnotations;
using BRARENEX.Web.Models.Shared;

namespace BRARENEX.Web.Models.Exchange
{
    //Note: This model class is used whenever a user defined a request to Export an Exchange Mailbox to a PST file. 
    //Instantiated in: ExchangeMailboxController -> MailboxPstExportQueue.
    //API Endpoints used: Exchange/Mailbox/PSTExportQueue.
    public class ExchangeMailboxExportRequestModel : TemplateModel
    {
        /// <summary>
        /// [Required] on an int never fails on its own, because the value defaults to 0 and is
        /// never null.
        /// </summary>
        [Required]
        public int MailboxId { get; set; }

        [Required]
        public string PstExportPath { get; set; }

        /// <summary>
        /// Keep this the same string as the request name the export stats report under Name.
        /// </summary>
        [Required]
        public string RequestNameGuid { get; set; }

        [Required]
        public int ServerRoleId { get; set; }

        public int SelectedExchangeOrg { get; set; }
        public int SourceType { get; set; }
        public string SubFolderName { get; set; }
    }
}
