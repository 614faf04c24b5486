using System;
using System.Collections.Generic;
using System.Linq;

namespace BRARENEX.Workflow.Apis
{
    /// <summary>The conversions and path forms the website file manager uses.</summary>
    public static class WebsiteIOExtensions
    {
        /// <summary>The value as an int; null is 0.</summary>
        public static int ToInt(this object value) => value == null ? 0 : Convert.ToInt32(value);

        public static bool IsAny<T>(this IEnumerable<T> items) => items != null && items.Any();

        /// <summary>The path with one leading '/' and none at its end ("/" for an empty path).</summary>
        public static string ToSlashFirstOnly(this string path) => "/" + (path ?? "").Trim('\\', '/');

        /// <summary>The path with one leading '/'.</summary>
        public static string ToSlashStartOnly(this string path) => "/" + (path ?? "").TrimStart('\\', '/');

        /// <summary>The path with one '/' at its end.</summary>
        public static string ToSlashEndOnly(this string path) => (path ?? "").TrimEnd('\\', '/') + "/";
    }
}
