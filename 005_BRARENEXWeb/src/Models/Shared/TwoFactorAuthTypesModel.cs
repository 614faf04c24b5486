/*
 * Describes one two-factor auth type by its system name, an enabled flag and its configuration
 * item inputs.
 */
using System.Collections.Generic;

namespace BRARENEX.Web.Models.Shared
{
    public class TwoFactorAuthTypesModel
    {
        public string SystemName { get; set; }
        public bool IsEnabled { get; set; }

        public IList<ConfigurationItemInputModel> ConfigItems { get; set; }
    }
}
