/*
 * Search filter for registrant privacy records, adding user and registrant ids to the inherited
 * PaginationDto paging fields.
 */
using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Models.DomainRegistrants
{
    public class DomainRegistrantPrivacySearchDto : PaginationDto
    {
        public int UserId { get; set; }
        public int DomainRegId { get; set; }

        [System.Runtime.Serialization.IgnoreDataMember]
        public int ApiUserId { get; set; }
    }
}
