/*
 * Holds a mailbox address, a request status string and an hour count for a PST export email; Hours
 * is an int, so it is 0 when unset.
 */
using System.Web;
using BRARENEX.Workflow.Apis.Attributes;

namespace BRARENEX.Workflow.Apis.Transactions.Helper.Emails
{
    public class PstExportOperation
    {
        [SimpleEmailTag(Name = "{{mailbox_smtp}}")]
        public string PrimarySMTP { get; set; }
        [SimpleEmailTag(Name = "{{pst_requeststatus}}")]
        public string Status { get; set; }
        [SimpleEmailTag(Name = "{{hours}}")]
        public int Hours { get; set; }
    }
}
