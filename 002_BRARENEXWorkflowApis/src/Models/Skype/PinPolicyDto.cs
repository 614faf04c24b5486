using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Models.Skype
{
    public class PinPolicyDto : StatusDto
    {
        public int SkypeServerRoleId { get; set; }
        public int ServerId { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public int MinPasswordLength { get; set; }
        /// <summary>
        /// This defaults to true when the body omits it, unlike the other PIN flags, which default
        /// to false.
        /// </summary>
        public bool ArchiveExternal { get; set; } = true;

        /// <summary>
        /// MaximumLogonAttempts sits beside this flag; both are carried as separate values.
        /// </summary>
        public bool SetMaximumLogonAttempts { get; set; }
        public int MaximumLogonAttempts { get; set; }
        public bool EnablePinExpiration { get; set; }
        public int PINLifetime { get; set; }
        public int PINHistoryCount { get; set; }
        public bool AllowCommonPatterns { get; set; }
    }
}
