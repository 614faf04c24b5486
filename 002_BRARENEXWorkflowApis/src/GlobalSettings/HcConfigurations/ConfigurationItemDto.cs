namespace BRARENEX.Workflow.Apis.GlobalSettings.HcConfigurations
{
    /// <summary>One named configuration value.</summary>
    public class ConfigurationItemDto
    {
        public string SettingName { get; set; }

        public string Value { get; set; }

        /// <summary>The value, as Helper.Extensions.GetValue reads it.</summary>
        [Newtonsoft.Json.JsonIgnore]
        public string SettingValue1 => Value;
    }
}
