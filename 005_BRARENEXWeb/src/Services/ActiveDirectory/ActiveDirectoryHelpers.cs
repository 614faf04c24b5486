using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;

namespace BRARENEX.Web.Services
{
    /// <summary>The descriptions of enum values.</summary>
    public static class Generic
    {
        /// <summary>The Description of the value of that name, else the name.</summary>
        public static string GetTypeDescription(Type enumType, string name)
        {
            var field = enumType.GetField(name ?? string.Empty);
            var description = field?.GetCustomAttributes(typeof(DescriptionAttribute), false).OfType<DescriptionAttribute>().FirstOrDefault();
            return description?.Description ?? name;
        }

        /// <summary>The names of the enum's values.</summary>
        public static List<string> GetModuleTypeDescriptionList(Type enumType)
        {
            return Enum.GetNames(enumType).ToList();
        }
    }

    /// <summary>The modules of an organization that its objects are listed by.</summary>
    public static class ModuleHelper
    {
        public static List<string> GetModules()
        {
            return new List<string> { "ActiveDirectory", "Exchange", "SharePoint", "Skype" };
        }
    }

    /// <summary>The dates of the object pages.</summary>
    public class TimeFormatModal
    {
        /// <summary>The date as "yyyy-MM-dd HH:mm:ss", or the text as given when it is no date.</summary>
        public string FormatDateTimeWithSeconds(string value)
        {
            DateTime date;
            return DateTime.TryParse(value, CultureInfo.InvariantCulture, DateTimeStyles.None, out date)
                ? date.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture)
                : value;
        }
    }

    /// <summary>The values an ajax form's answer carries (Success, RelatedId...).</summary>
    public class DynamicViewBag
    {
        public Dictionary<string, object> Data { get; } = new Dictionary<string, object>();

        public void AddViewData(string key, object value)
        {
            Data[key] = value;
        }
    }
}
