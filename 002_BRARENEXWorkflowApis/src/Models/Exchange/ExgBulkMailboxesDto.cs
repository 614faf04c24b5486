namespace BRARENEX.Workflow.Apis.Models.Exchange
{
    using System.Runtime.Serialization;
    using System.Collections.Generic;
    using BRARENEX.Workflow.Apis.Models.Shared;

    public class ExgBulkMailboxesDto : StatusDto
    {
        public IList<ExgBulkMailboxDto> Mailboxes { get; set; }
        public int OwnerId { get; set; }
        public int OrganizationId { get; set; }
        /// <summary>
        /// ApiUserId is excluded from data-contract serialization, so a client cannot supply it in
        /// the request body and it is not written back in responses; it has to be set on the server
        /// side.
        /// </summary>
        [IgnoreDataMember]
        public int ApiUserId { get; set; }
    }
}
