using System.Collections.Generic;
using System.Linq;

namespace BRARENEX.Web.Models.Shared
{
    /// <summary>One page (from 1) of rows: the page's rows and the count of all (given, or counted).</summary>
    public class PagedList<T> : List<T>
    {
        public PagedList(IQueryable<T> rows, int page, int rowCount, int? totalCount = null)
        {
            Page = page < 1 ? 1 : page;
            RowCount = rowCount;
            TotalCount = totalCount ?? rows.Count();
            AddRange(rowCount > 0 && totalCount == null ? rows.Skip((Page - 1) * rowCount).Take(rowCount) : rows);
        }

        public int Page { get; }

        public int RowCount { get; }

        public int TotalCount { get; }
    }
}
