/*
 * Describes a request to export one mailbox to a PST file, on top of StatusDto: required mailbox,
 * path, request name and server role, plus ExportDetails with the local path, upload path id and
 * folder filters.
 */
using BRARENEX.Workflow.Apis.Models.Shared;
using System.ComponentModel.DataAnnotations;
using System.Web;

namespace BRARENEX.Workflow.Apis.Models.Exchange
{
    public class ExchangeMailboxExportRequestDto : StatusDto
    {
        /// <summary>
        /// Being a non-nullable int, this always holds a value, so [Required] accepts 0 as well;
        /// ServerRoleId behaves the same.
        /// </summary>
        [Required]
        public int MailboxId { get; set; }

        [Required]
        public string PstExportPath { get; set; }

        [Required]
        public string RequestNameGuid { get; set; }

        [Required]
        public int ServerRoleId { get; set; }

        /// <summary>MailboxId under the name the mailbox jobs read.</summary>
        [Newtonsoft.Json.JsonIgnore]
        public int ExchangeMailboxId { get => MailboxId; set => MailboxId = value; }
        /// <summary>
        /// Starts as an empty instance, so it is non-null unless something sets it to null.
        /// </summary>
        public ExchangeMailboxExportDetailsDto ExportDetails { get; set; } = new ExchangeMailboxExportDetailsDto();
        public int ApiUserId { get; set; }
        public string UserResourceId { get; set; }
    }

    /// <summary>Where the PST file is exported to and which folders go into it.</summary>
    public class ExchangeMailboxExportDetailsDto
    {
        public string LocalMachinePath { get; set; }
        public int UploadNSPathId { get; set; }
        public string IncludeFolders { get; set; }
        public string ExcludeFolders { get; set; }
        public bool IncludeOldItems { get; set; }
        public string SubFoldersList { get; set; }
    }
}
