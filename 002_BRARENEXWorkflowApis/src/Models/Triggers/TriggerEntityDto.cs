/*
 * Links a trigger entity's id and name to a role id, plus inherited status fields.
 */
using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Models.Triggers
{
    public class TriggerEntityDto : StatusDto
    {
        public int RoleId { get; set; }
        public int TriggerEntityId { get; set; }
        public string EntityName { get; set; }
    }
}
