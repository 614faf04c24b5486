using System.Collections.Generic;
using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Models.Skype
{
    /// <summary>
    /// List response for persistent chat policies, with the shared status.
    /// </summary>
    public class PersistentChatPolicyListDto : StatusDto
    {
        /// <summary>
        /// A public field, not a property; null until assigned, so callers should check it before
        /// use.
        /// </summary>
        public List<PersistentChatPolicyDto> PersistentChatPolicy;

        /// <summary>The panel's copies of the server role's policies, and the role's server.</summary>
        public List<PersistentChatPolicyDto> PersistentChatPolicyItems { get; set; }

        public SkypeServerSettings.ServerSettingsDto Settings { get; set; }
    }
}
