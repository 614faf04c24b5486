using System.Collections.Generic;

namespace BRARENEX.Workflow.Apis.Http
{
    /// <summary>One page of items with the page count of the whole set.</summary>
    public class PaginationSet<T>
    {
        public int Page { get; set; }

        public int TotalCount { get; set; }

        public int TotalPages { get; set; }

        public IEnumerable<T> Items { get; set; }
    }
}
