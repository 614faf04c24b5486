/*
 * Describes a request to import a PST file into one mailbox, on top of StatusDto: required
 * mailbox, path, request name and server role, plus ImportDetails with the local and upload paths.
 */
using BRARENEX.Workflow.Apis.Models.Shared;
using System.ComponentModel.DataAnnotations;
using System.Web;

namespace BRARENEX.Workflow.Apis.Models.Exchange
{
    public class ExchangeMailboxImportRequestDto : StatusDto
    {
        /// <summary>
        /// Being a non-nullable int, this always has a value, so [Required] passes with 0;
        /// ServerRoleId behaves the same.
        /// </summary>
        [Required]
        public int MailboxId { get; set; }

        [Required]
        public string PstImportPath { get; set; }

        [Required]
        public string RequestNameGuid { get; set; }

        [Required]
        public int ServerRoleId { get; set; }

        /// <summary>MailboxId under the name the mailbox jobs read.</summary>
        [Newtonsoft.Json.JsonIgnore]
        public int ExchangeMailboxId { get => MailboxId; set => MailboxId = value; }
        /// <summary>
        /// Starts as an empty instance rather than null.
        /// </summary>
        public ExchangeMailboxImportDetailsDto ImportDetails { get; set; } = new ExchangeMailboxImportDetailsDto();
        public int ApiUserId { get; set; }
        public string UserResourceId { get; set; }
    }

    /// <summary>Where the PST file to import is.</summary>
    public class ExchangeMailboxImportDetailsDto
    {
        public string LocalMachinePath { get; set; }
        public string UploadNSPath { get; set; }
        public bool IncludeOldItems { get; set; }
    }
}
