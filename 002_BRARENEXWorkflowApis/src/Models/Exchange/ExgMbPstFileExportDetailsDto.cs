/*
 * Flat record of one PST export: the request, the mailbox, the export path and folder settings,
 * the creation time and the creator.
 */
using BRARENEX.Workflow.Apis.Models.Shared;
using System.Web;

namespace BRARENEX.Workflow.Apis.Models.Exchange
{
    public class ExgMbPstFileExportDetailsDto 
    {
        public string RequestNameGuid { get; set; }
        public string RequestQueuedOpStatus { get; set; }
        public int ExgMailboxId { get; set; }
        public string LocalMachinePath { get; set; }
        public int UploadNSPathId { get; set; }
        public string IncludeFolders { get; set; }
        public string ExcludeFolders { get; set; }
        public bool IncludeOldItems { get; set; }
        /// <summary>
        /// ExchangeMailboxExportDetailsDto calls this SubFoldersList, so a copy that matches
        /// property names would skip it.
        /// </summary>
        public string SubFoldersData { get; set; }
        public System.DateTimeOffset CreatedOn { get; set; }
        public int CreatedById { get; set; }
    }
}
