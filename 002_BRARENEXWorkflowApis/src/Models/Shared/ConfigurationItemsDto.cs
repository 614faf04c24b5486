using System.Collections.Generic;

namespace BRARENEX.Workflow.Apis.Models.Shared
{
    /// <summary>One setting of a configuration section, by its system name.</summary>
    public class ConfigurationItemInputDto
    {
        public ConfigurationItemInputDto() { }

        public ConfigurationItemInputDto(ConfigurationItemInputDto item)
        {
            SystemName = item.SystemName;
            Value = item.Value;
        }

        public string SystemName { get; set; }

        public string Value { get; set; }

        /// <summary>The system name, as DisplaySettingsController names it.</summary>
        public string Key { get { return SystemName; } set { SystemName = value; } }

        public int UserId { get; set; }
    }

    /// <summary>Settings to store in a section (for the panel, or for UserId's own).</summary>
    public class ConfigurationItemsInputDto
    {
        public int UserId { get; set; }

        public List<ConfigurationItemInputDto> ConfigurationItems { get; set; } = new List<ConfigurationItemInputDto>();

        public List<ConfigurationItemInputDto> Values { get => ConfigurationItems; set => ConfigurationItems = value; }
    }

    /// <summary>The stored settings of a configuration section.</summary>
    public class ConfigurationItemsDto : StatusDto
    {
        public string Section { get; set; }

        public List<ConfigurationItemInputDto> ConfigurationItems { get; set; } = new List<ConfigurationItemInputDto>();
    }

    /// <summary>The settings of one sign-in method (section "Auth Settings {name}").</summary>
    public class AuthSettingDto
    {
        public string LabelContent { get; set; }

        public List<AuthSettingItemDto> Settings { get; set; } = new List<AuthSettingItemDto>();
    }

    public class AuthSettingItemDto
    {
        public string SystemName { get; set; }

        public string Value { get; set; }

        /// <summary>The input the setting is edited with (e.g. Password, whose value is never sent).</summary>
        public string Control { get; set; }
    }

    public class AuthSettingsDto : StatusDto
    {
        public List<AuthSettingDto> AuthSettings { get; set; } = new List<AuthSettingDto>();
    }
}
