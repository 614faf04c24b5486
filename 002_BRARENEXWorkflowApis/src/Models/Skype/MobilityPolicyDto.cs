/*
 * Holds one mobility policy for a server role: its name, its description and flags for mobility,
 * outside voice and IP audio/video.
 */
using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Models.Skype
{
    public class MobilityPolicyDto : StatusDto
    {
        public int SkypeServerRoleId { get; set; }
        /// <summary>
        /// Shares SkypeServerRoleId's value and is ignored by Newtonsoft, so JSON has one id.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public int ServerRoleId { get => SkypeServerRoleId; set => SkypeServerRoleId = value; }
        public int ServerId { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public bool EnableMobility { get; set; }
        public bool EnableOutsideVoice { get; set; }
        public bool EnableIPAudioVideo { get; set; }
    }
}
