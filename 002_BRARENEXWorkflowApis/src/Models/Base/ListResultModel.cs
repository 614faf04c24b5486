using System.Collections.Generic;

namespace BRARENEX.Workflow.Apis.Models.Base
{
    /// <summary>One page of a list and the count of all its matches.</summary>
    public class ListResultModel<T>
    {
        public ListResultModel(IList<T> items, int totalCount)
        {
            Items = items;
            TotalCount = totalCount;
        }

        public IList<T> Items { get; set; }

        public int TotalCount { get; set; }
    }
}
