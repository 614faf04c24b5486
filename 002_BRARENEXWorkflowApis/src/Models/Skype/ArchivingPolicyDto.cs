/*
 * Holds one server role's archiving policy plus the status fields it inherits from StatusDto.
 */
using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Models.Skype
{
    public class ArchivingPolicyDto : StatusDto
    {
        public int SkypeServerRoleId { get; set; }
        /// <summary>
        /// ServerRoleId only aliases SkypeServerRoleId, and Newtonsoft.Json skips it, so JSON
        /// carries the id once.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public int ServerRoleId { get => SkypeServerRoleId; set => SkypeServerRoleId = value; }
        public int ServerId { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public bool ArchiveInternal { get; set; } = true;
        public bool ArchiveExternal { get; set; } = true;
    }
}
