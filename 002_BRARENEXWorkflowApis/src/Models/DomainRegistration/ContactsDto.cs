/*
 * Returns contacts as plain strings or with full details, plus a TotalRecords count and the
 * inherited status fields.
 */
using System.Collections.Generic;
using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Models.DomainRegistration
{
    public class ContactsDto : StatusDto
    {
        public IList<string> Contacts { get; set; }
        public IList<DomainContactDto> ContactsWithDetails { get; set; }
        public int TotalRecords { get; set; }
    }
}
