/*
 * Finds a configuration item by setting name, ignoring letter case, and returns its first value.
 */
using BRARENEX.Workflow.Apis.Models.Shared;
using BRARENEX.Workflow.Apis.GlobalSettings.HcConfigurations;
using System.Collections.Generic;
using System.Linq;

namespace BRARENEX.Workflow.Apis.Helper
{
    public static class Extensions
    {
        public static string GetValue(this IList<ConfigurationItemDto> list, string settingname)
        {
            var obj = list.FirstOrDefault(m => m.SettingName.ToLower() == settingname.ToLower());
            // Null when no name matches; with duplicate names the earliest item wins.
            return obj?.SettingValue1; 
        }
    }
}
