/*
 * Holds the display and validation metadata for one configuration item: control type and label,
 * default and current value, data source, display order, group, dependency, help text, regex
 * pattern, validator type, a superior flag and CSS classes.
 */
namespace BRARENEX.Web.Models.Shared
{
    public class ConfigurationItemMetaDataModel
    {
        public int ConfigurationItemId { get; set; }
        public string DisplayName { get; set; }
        public int ControlsTypeId { get; set; }
        public string ControlLabel { get; set; }
        public string DefaultValue { get; set; }
        public string DataSource { get; set; }
        public int DisplayIndex { get; set; }
        public int GroupId { get; set; }
        public int DependentId { get; set; }
        public string HelpText { get; set; }
        public string ControlTypeName { get; set; }
        public string RegexPattern { get; set; }
        public string ValidatorType { get; set; }
        public string Value { get; set; }
        public bool IsSuperior { get; set; }
        public string CssClasses { get; set; }

        public string DependentClasses { get; set; }
    }
}
