/*
 * Holds role statistics data: StatsSearchDto and StatsUserSearchDto carry the owner and stats type
 * for a search, the latter adding a user name and paging, while StatsListDto returns StatsDto rows
 * with a record total.
 */
using System.Collections.Generic;
using System.Runtime.Serialization.Json;

namespace BRARENEX.Workflow.Apis.Models.Shared
{
    public class StatsDto : StatusDto
    {
        public string RoleName { get; set; }
        public int Count { get; set; }
        public int TotalCount { get; set; }
    }

    public class StatsListDto : StatusDto
    {
        /// <summary>
        /// The constructor sets nothing, so Stats stays null until assigned.
        /// </summary>
        public StatsListDto()
        {
        }

        public IList<StatsDto> Stats { get; set; }
        public int TotalRecords { get; set; }
    }

    public class StatsSearchDto
    {
        public int OwnerId { get; set; }
        public string StatsType { get; set; }
    }

    public class StatsUserSearchDto : PaginationDto
    {
        public int OwnerId { get; set; }
        public string UserName { get; set; }
        public string StatsType { get; set; }
    }
}
