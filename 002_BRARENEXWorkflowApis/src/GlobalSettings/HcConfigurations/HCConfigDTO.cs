namespace BRARENEX.Workflow.Apis.GlobalSettings.HcConfigurations
{
    /// <summary>One stored configuration value: its section, key (setting name) and value.</summary>
    public class HCConfigDTO
    {
        public string Section { get; set; }

        public string Key { get; set; }

        public string Value { get; set; }

        public int UserId { get; set; }
    }
}
