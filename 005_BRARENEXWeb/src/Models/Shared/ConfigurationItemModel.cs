using System.Collections.Generic;

namespace BRARENEX.Web.Models.Shared
{
    /// <summary>
    /// Configuration item for display, pairing its stored values with the metadata used to render
    /// its control.
    /// </summary>
    public class ConfigurationItemModel: StatusModel
    {
        public string SystemName { get; set; }
        public bool ServerRoleConfigured { get; set; }
        public IList<ControlValueModel> ControlValues { get; set; }
        public ConfigurationItemMetaDataModel ItemMetaData { get; set; }
    }
}
