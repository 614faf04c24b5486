/*
 * Flat record of one PST import: request name, mailbox id, the local and upload paths, the
 * old-items flag, creation time and creator id.
 */
using BRARENEX.Workflow.Apis.Models.Shared;
using System.Web;

namespace BRARENEX.Workflow.Apis.Models.Exchange
{
    public class ExgMbPstFileImportDetailsDto
    {
        public string RequestNameGuid { get; set; }
        public int ExgMailboxId { get; set; }
        public string LocalMachinePath { get; set; }
        public string UploadNSPath { get; set; }
        public bool IncludeOldItems { get; set; }
        public System.DateTimeOffset CreatedOn { get; set; }
        public int CreatedById { get; set; }
    }
}
