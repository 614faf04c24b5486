/*
 * Search filter by server id and user id, added to the inherited pagination fields.
 */
using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Web.Models.CustomerSettings
{
    public class DedicatedSeverSearchModel : PaginationDto
    {
        public int ServerId { get; set; }
        public int DedicatedUserId { get; set; }
    }
}
