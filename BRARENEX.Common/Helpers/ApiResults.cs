using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;

namespace BRARENEX.Common.Helpers
{
    /// <summary>
    /// One page of a listing: the page that the request's query names (pageNumber, from 1, and
    /// pageSize; all items when it names no size) and the count of all items.
    /// </summary>
    public class ApiPagedResultDto<T>
    {
        public List<T> Items { get; set; }
        public int TotalRecords { get; set; }
        public int PageNumber { get; set; }
        public int PageSize { get; set; }

        public ApiPagedResultDto(HttpRequestMessage request, IEnumerable<T> items)
        {
            var all = (items ?? Enumerable.Empty<T>()).ToList();
            var query = request.GetQueryNameValuePairs().ToDictionary(x => x.Key, x => x.Value, StringComparer.OrdinalIgnoreCase);
            PageNumber = query.TryGetValue("pageNumber", out var page) && int.TryParse(page, out var number) && number > 0 ? number : 1;
            PageSize = query.TryGetValue("pageSize", out var size) && int.TryParse(size, out var count) && count > 0 ? count : all.Count;
            TotalRecords = all.Count;
            Items = all.Skip((PageNumber - 1) * PageSize).Take(PageSize).ToList();
        }
    }

    /// <summary>A result that carries only its message code.</summary>
    public class DataTransObject
    {
        public string Code { get; set; }

        public DataTransObject(string code)
        {
            Code = code;
        }
    }
}
