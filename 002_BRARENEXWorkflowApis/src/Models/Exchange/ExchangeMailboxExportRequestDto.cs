using BRARENEX.Workflow.Apis.Models.Shared;
using System.ComponentModel.DataAnnotations;
using System.Web;

namespace BRARENEX.Workflow.Apis.Models.Exchange
{
    public class ExchangeMailboxExportRequestDto : StatusDto
    {
        /// <summary>
        /// The mailbox whose contents are written to the PST file at PstExportPath.
        /// </summary>
        [Required]
        public int MailboxId { get; set; }

        [Required]
        public string PstExportPath { get; set; }

        /// <summary>
        /// This value identifies the export request when it is queued and when its status is
        /// checked later.
        /// </summary>
        [Required]
        public string RequestNameGuid { get; set; }

        [Required]
        public int ServerRoleId { get; set; }
    }
}
