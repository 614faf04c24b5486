namespace BRARENEX.Model.Skype
{
    /// <summary>The kinds of Skype policy a user's policy list names (its Key), by number.</summary>
    public static class SkypePolicyProfiledIds
    {
        public const int ClientPolicy = 1;
        public const int DialPlanPolicy = 2;
        public const int ExternalAccessPolicy = 3;
        public const int LobbyPolicy = 4;
        public const int ArchivingPolicy = 5;
        public const int PinPolicy = 6;
        public const int MobilityPolicy = 7;

        /// <summary>The number of the kind of policy named (its constant's name), 0 when none.</summary>
        public static int LoadProfile(string key)
        {
            var field = typeof(SkypePolicyProfiledIds).GetField(key ?? "");
            return field == null ? 0 : (int)field.GetValue(null);
        }
    }
}
