/*
 * Adds database search filters to the paging members inherited from PaginationDto.
 */
using BRARENEX.Workflow.Apis.Models.Shared;
using System.Runtime.Serialization;

namespace BRARENEX.Workflow.Apis.Models.Databases
{
    public class ImportDatabaseSearchDto : PaginationDto
    {
        public int UserId { get; set; }
        public string DatabaseName { get; set; }
        public string Provider { get; set; }
        public int ServerRoleId { get; set; }
        public string InstanceName { get; set; }

        /// <summary>
        /// Excluded from serialization and defaulting to 0, so the owner filter cannot come from
        /// the payload.
        /// </summary>
        [IgnoreDataMember]
        public int OwnerId { get; set; } = 0;
    }
}
