using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace BRARENEX.Web.Helpers
{
    /// <summary>One page of a grid's rows (Views/Shared/Grid/_Grid) and the count of all rows.</summary>
    public class MvcGridResult
    {
        public IEnumerable Data { get; set; }

        public int Total { get; set; }
    }

    public static class GridExtensions
    {
        /// <summary>
        /// The grid page of the rows: those holding the filter text in a field, ordered by the sort
        /// ("Field" or "Field desc"), skip then take (all when take is 0); total is given or counted.
        /// </summary>
        public static MvcGridResult ToDataSourceResult<T>(this IEnumerable<T> rows, int take, int skip, string sort = null, string filter = null, int? total = null)
        {
            var list = rows.ToList();
            if (!string.IsNullOrEmpty(filter))
                list = list.Where(row => typeof(T).GetProperties().Any(p => p.PropertyType == typeof(string) && p.GetIndexParameters().Length == 0
                    && ((string)p.GetValue(row))?.IndexOf(filter, StringComparison.OrdinalIgnoreCase) >= 0)).ToList();
            if (!string.IsNullOrEmpty(sort))
            {
                var parts = sort.Split(' ');
                var field = typeof(T).GetProperty(parts[0]);
                if (field != null)
                    list = parts.Length > 1 && parts[1].Equals("desc", StringComparison.OrdinalIgnoreCase)
                        ? list.OrderByDescending(row => field.GetValue(row)).ToList() : list.OrderBy(row => field.GetValue(row)).ToList();
            }
            var page = list.Skip(skip);
            return new MvcGridResult { Data = (take > 0 ? page.Take(take) : page).ToList(), Total = total ?? list.Count };
        }

        /// <summary>The first of the items of each key, in order.</summary>
        public static IEnumerable<T> DistinctBy<T, TKey>(this IEnumerable<T> items, Func<T, TKey> key)
        {
            var seen = new HashSet<TKey>();
            return items.Where(item => seen.Add(key(item)));
        }
    }
}
