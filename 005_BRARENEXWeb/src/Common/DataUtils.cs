using System;
using System.Globalization;
using System.Net;

namespace BRARENEX.Web.Common
{
    /// <summary>How the pages show the addresses they list.</summary>
    public static class DataUtils
    {
        /// <summary>The address as the IP it names (an IPv4 mapped into IPv6 shown as IPv4); anything else as given.</summary>
        public static string GetNetworkAddress(string address)
        {
            IPAddress ip;
            if (string.IsNullOrEmpty(address) || !IPAddress.TryParse(address, out ip))
            {
                return address;
            }
            return (ip.IsIPv4MappedToIPv6 ? ip.MapToIPv4() : ip).ToString();
        }
    }

    /// <summary>How the pages show dates and times.</summary>
    public static class DateTimeHandling
    {
        public const string DateTimeFormat = "yyyy-MM-dd HH:mm";

        public static string GetFormattedDateTime(DateTime value)
        {
            return value == default(DateTime) ? string.Empty : value.ToString(DateTimeFormat, CultureInfo.InvariantCulture);
        }
    }
}
