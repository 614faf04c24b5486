using System;
using System.Collections.Generic;

namespace BRARENEX.Common.Extensions
{
    public static class EnumerableExtensions
    {
        /// <summary>The items with the first of each distinct key, in their order.</summary>
        public static IEnumerable<T> DistinctBy<T, TKey>(this IEnumerable<T> source, Func<T, TKey> keySelector)
        {
            var seen = new HashSet<TKey>();
            foreach (var item in source)
                if (seen.Add(keySelector(item)))
                    yield return item;
        }
    }

    public static class EnumExtensions
    {
        /// <summary>The [Description] text of the member, else its name.</summary>
        public static string GetDescription(this Enum value)
        {
            return Constants.EnumHelper.GetEnumDescription(value);
        }
    }
}
