using System;
using System.Collections.Generic;
using System.Linq;

namespace BRARENEX.Common.Constants
{
    /// <summary>
    /// The names of a quota violation report's elements and attributes (QuotaViolationException).
    /// Their values are not in the code: each is its own name.
    /// </summary>
    public static class Framework
    {
        public const string ReqQtyViolationAttrname_QTY = "ReqQtyViolationAttrname_QTY";
        public const string ReqQtyViolationAttrname_AQTY = "ReqQtyViolationAttrname_AQTY";
        public const string ReqQtyViolationAttrname_RCTY = "ReqQtyViolationAttrname_RCTY";
        public const string ReqQtyViolationAttrname_VTY = "ReqQtyViolationAttrname_VTY";
        public const string ReqQtyViolationAffectedElemname = "ReqQtyViolationAffectedElemname";
        public const string ReqQtyViolationAffectedAttrname_RTY = "ReqQtyViolationAffectedAttrname_RTY";
        public const string ReqQtyViolationAffectedAttrname_RCTY = "ReqQtyViolationAffectedAttrname_RCTY";
    }

    /// <summary>The violation types' translation: Tag is the prefix their screaming names carry.</summary>
    public class ViolationTypeTransylvania
    {
        public string Tag => "VIOLATION_TYPE_";
    }

    public static class EnumSyntaxExtensions
    {
        /// <summary>
        /// The name in the other syntax, without the tag it starts with: SCREAMING_CASE to
        /// PascalCase, or PascalCase to SCREAMING_CASE.
        /// </summary>
        public static string ChangeSyntax(this string name, string tag, EnumHelper.EnumSyntax from, EnumHelper.EnumSyntax to)
        {
            if (name == null || from == to)
                return name;
            if (!string.IsNullOrEmpty(tag) && name.StartsWith(tag, StringComparison.Ordinal))
                name = name.Substring(tag.Length);
            if (to == EnumHelper.EnumSyntax.Pascal)
                return string.Concat(name.Split(new[] { '_' }, StringSplitOptions.RemoveEmptyEntries).Select(w => char.ToUpperInvariant(w[0]) + w.Substring(1).ToLowerInvariant()));
            return string.Concat(name.Select((c, i) => i > 0 && char.IsUpper(c) ? "_" + c : char.ToUpperInvariant(c).ToString()));
        }
    }
}

namespace BRARENEX.Common.Helpers
{
    public static class FunctionalExtensions
    {
        /// <summary>The function's result for the value.</summary>
        public static TResult With<T, TResult>(this T value, Func<T, TResult> function) => function(value);

        /// <summary>The value as a sequence of one.</summary>
        public static IEnumerable<T> Yield<T>(this T value)
        {
            yield return value;
        }
    }
}
