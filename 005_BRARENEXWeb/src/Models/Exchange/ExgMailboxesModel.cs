/*
 * Holds one page of mailbox results, the paging state inherited from PaginationModel, and a
 * separate count of all matching records.
 */
using System.Collections.Generic;
using BRARENEX.Web.Models.Shared;

namespace BRARENEX.Web.Models.Exchange
{
    public class ExgMailboxesModel : PaginationModel
    {
        public IList<ExgMailboxModel> Mailboxes { get; set; }
        public int TotalRecords { get; set; }
    }
}
