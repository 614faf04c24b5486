using BRARENEX.Web.Models.Shared;

namespace BRARENEX.Web.Models.Exchange
{
    //Note: This model class is used mainly as return type. No data is submitted to endpoint using a model of this type.
    //API Endpoints used: Exchange/Mailbox/PSTExportDownload.
    public class ExchangeMailboxPstExportFileModel : TemplateModel
    {
        public string FileName { get; set; }

        /// <summary>
        /// Holds the whole file in memory, so large PST exports cost their full size in memory.
        /// </summary>
        public byte[] FileBytes { get; set; }
    }
}
