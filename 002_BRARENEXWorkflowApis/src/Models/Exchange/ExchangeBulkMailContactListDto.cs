using System.Collections.Generic;
using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Models.Exchange
{
    public class ExchangeBulkMailContactListDto : StatusDto
    {
        public string OU { get; set; }

        /// <summary>
        /// Count of items in MailContacts not created; it is not computed from the list in this
        /// type.
        /// </summary>
        public int NotCreatedCount { get; set; }

        public int OrganizationId { get; set; }

        public int OwnerId { get; set; }

        public int ApiUserId { get; set; }
        public int ServerRoleId { get; set; }

        public ExchangeBulkMailContactListDto()
        {
            // Initialized here so an empty request yields an empty list rather than null; a
            // deserializer may still assign null.
            MailContacts = new List<ExchangeBulkMailContactDto>();
        }

        public List<ExchangeBulkMailContactDto> MailContacts { get; set; }
    }
}
