/*
 * Lists Pf mailboxes, each tied to an organization by id, with a total count. The list stays null
 * until assigned.
 */
using System.Collections.Generic;
using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Models.Exchange
{
    public class ExchangePfMailboxDto
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public int OrganizationId { get; set; }
    }

    public class ExchangePfMailboxesDto : StatusDto
    {
        public IList<ExchangePfMailboxDto> ExchangePfMailboxes { get; set; }
        public int TotalRecords { get; set; }
    }
}
