using System.Collections.Generic;

namespace BRARENEX.Web.Models.Shared
{
    /// <summary>A page of rows for a list view: the rows, whether the read succeeded, the count and pages.</summary>
    public class ResultModel<T>
    {
        public List<T> Data { get; set; } = new List<T>();
        public bool IsSuccess { get; set; }
        public int RecordsCount { get; set; }
        public string Message { get; set; }
        public int PageCount { get; set; }
    }
}
