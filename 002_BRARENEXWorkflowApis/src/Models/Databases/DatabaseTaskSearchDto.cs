/*
 * Paged search input for database task lists; DatabaseId is excluded from data-contract
 * serialization.
 */
using BRARENEX.Workflow.Apis.Models.Shared;
using System.Runtime.Serialization;

namespace BRARENEX.Workflow.Apis.Models.Databases
{
    public class DatabaseTaskSearchDto : PaginationDto
    {
        [IgnoreDataMember]
        public int DatabaseId { get; set; }
        public string Flag { get; set; }
    }
}
