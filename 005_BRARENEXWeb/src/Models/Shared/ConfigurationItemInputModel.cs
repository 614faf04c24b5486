/*
 * Carries one configuration setting as a system name and value, tagged with the domain,
 * application and module it applies to.
 */
namespace BRARENEX.Web.Models.Shared
{
    public class ConfigurationItemInputModel
    {
        public ConfigurationItemInputModel()
        {
        }

        /// <summary>The item of a setting given as its name and value.</summary>
        public ConfigurationItemInputModel(System.Collections.Generic.KeyValuePair<string, string> setting)
        {
            // The pair's key fills SystemName and its value fills Value, while Name, Domain,
            // ApplicationId and ModuleId keep their defaults.
            SystemName = setting.Key;
            Value = setting.Value;
        }

        public string SystemName { get; set; }

        public string Value { get; set; }
        public string Name { get; set; }

        /// <summary>SystemName and Value as ExgHybridSettingsController names them.</summary>
        [Newtonsoft.Json.JsonIgnore]
        public string KeyName { get { return SystemName; } set { SystemName = value; } }

        /// <summary>
        /// Both aliases read and write SystemName and Value, so JsonIgnore stops Newtonsoft.Json
        /// from handling each setting twice.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public string KeyValue { get { return Value; } set { Value = value; } }

        public BRARENEX.Web.Common.Enums.DomainTypes Domain { get; set; }

        public int ApplicationId { get; set; }

        public int ModuleId { get; set; }
    }
}
