/*
 * Combines a configuration item's name, description and value with its metadata, its allowed
 * control values and a list of input values, and inherits every member of StatusModel.
 */
using System.Collections.Generic;

namespace BRARENEX.Web.Models.Shared
{
    public class ConfigurationItemModel: StatusModel
    {
        public string SystemName { get; set; }
        public bool ServerRoleConfigured { get; set; }
        public IList<ControlValueModel> ControlValues { get; set; }
        public ConfigurationItemMetaDataModel ItemMetaData { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public string Value { get; set; }
        public List<ConfigurationItemInputModel> ItemValues { get; set; }
    }
}
