/*
 * Carries one PIN policy of a Skype server role, with the status fields inherited from StatusDto.
 * The server-side PIN rules come first, and the panel's stored copy of the policy follows. The
 * type has no logic, so every value passes through exactly as it was set.
 */
using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Models.Skype
{
    public class PinPolicyDto : StatusDto
    {
        public int SkypeServerRoleId { get; set; }
        /// <summary>
        /// ServerID, unlike ServerId below, only aliases SkypeServerRoleId. Writing ServerID
        /// changes the role id, not ServerId. Newtonsoft.Json skips it, so JSON carries the role id
        /// once.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public int ServerID { get => SkypeServerRoleId; set => SkypeServerRoleId = value; }
        public int ServerId { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public int MinPasswordLength { get; set; }
        /// <summary>
        /// Defaults to true, so a JSON body that omits it still reads as enabled.
        /// </summary>
        public bool ArchiveExternal { get; set; } = true;

        public bool SetMaximumLogonAttempts { get; set; }
        public int MaximumLogonAttempts { get; set; }
        public bool EnablePinExpiration { get; set; }
        public int PINLifetime { get; set; }
        public int PINHistoryCount { get; set; }
        public bool AllowCommonPatterns { get; set; }

        /// <summary>The panel's copy of the PIN policy (its row id and the fields it keeps).</summary>
        public int Id { get; set; }
        public string AdminDescription { get; set; }
        /// <summary>
        /// Held as a decimal so that cost amounts keep exact cents without binary floating-point
        /// rounding.
        /// </summary>
        public decimal AllocationCostDollor { get; set; }
        public bool IsConferenceRecordingAllowed { get; set; }
        public bool IsDefault { get; set; }
        public bool IsEnterpriseVoiceEnabled { get; set; }
        public bool IsFederationAllowed { get; set; }
        public bool IsGuestUserAllowed { get; set; }
        public bool IsHostedVoiceMailEnabled { get; set; }
        public bool IsIPAudioConferencingAllowed { get; set; }
        public bool IsIPVideoConferencingAllowed { get; set; }
        public bool IsIPVideoPreferred { get; set; }
        public bool IsIPVideoTelephonyAllowed { get; set; }
        public bool IsIntegratedPhonebookAllowed { get; set; }
        public bool IsLocationRestrictionEnabled { get; set; }
        public bool IsMaliciousCallTracingEnabled { get; set; }
        public bool IsOnlineVoicemailAllowed { get; set; }
        public bool IsPstnTransferAllowed { get; set; }
        public bool IsVideoChatAllowed { get; set; }
        public bool IsVoiceRoutingAllowed { get; set; }
        public bool IsVoicemailForwardingAllowed { get; set; }
        public bool IsVoicemailingAllowed { get; set; }
    }
}
