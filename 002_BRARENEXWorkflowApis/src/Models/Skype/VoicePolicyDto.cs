/*
 * Voice policy settings bound to a server role and server. Each carries a name and description, a
 * set of on/off call features, the PSTN usages it may use, and the call-forwarding and
 * simultaneous-ring usage choice with its custom usage list. VoicePolicyListDto wraps several of
 * them with the inherited status fields.
 */
using System.Collections.Generic;
using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Models.Skype
{
    public class VoicePolicyDto : StatusDto
    {
        public int SkypeServerRoleId { get; set; }
        public int ServerId { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public bool AllowCallForwarding { get; set; }
        public bool EnableDelegation { get; set; }
        public bool EnableCallTransfer { get; set; }
        public bool EnableCallPark { get; set; }
        public bool AllowSimulRing { get; set; }
        public bool EnableTeamCall { get; set; }
        public bool AllowPSTNReRouting { get; set; }
        public bool EnableBWPolicyOverride { get; set; }
        public bool EnableMaliciousCallTracing { get; set; }
        public bool EnableBusyOptions { get; set; }
        public List<string> PstnUsages { get; set; }
        public string CallForwardingSimulRingUsageType { get; set; }
        public List<string> CustomCallForwardingSimulRingUsages { get; set; }
    }

    public class VoicePolicyListDto : StatusDto
    {
        /// <summary>
        /// This is a public field, not a property, and it has no initializer, so it is null until
        /// set. Newtonsoft.Json writes public fields by default, while System.Text.Json only does
        /// so when field handling is turned on.
        /// </summary>
        public List<VoicePolicyDto> VoicePolicy;
    }
}
