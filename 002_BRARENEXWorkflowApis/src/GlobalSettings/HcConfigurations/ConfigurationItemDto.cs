namespace BRARENEX.Workflow.Apis.GlobalSettings.HcConfigurations
{
    /// <summary>One named configuration value.</summary>
    public class ConfigurationItemDto
    {
        public string SettingName { get; set; }

        public string Value { get; set; }
    }
}
