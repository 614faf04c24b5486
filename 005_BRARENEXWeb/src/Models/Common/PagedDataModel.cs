using System.Collections.Generic;
using BRARENEX.Web.Models.Shared;

namespace BRARENEX.Web.Models.Common
{
    /// <summary>
    /// One page of a list the pages ask a client for: paging, sorting, a search text and the named
    /// values (Data) the call filters on.
    /// </summary>
    public class PagedDataModel : PaginationModel
    {
        public int SiDx { get; set; }
        public int UserId { get; set; }
        public bool EnablePaging { get; set; } = true;
        public bool EnableSorting { get; set; }
        public string SortExpression { get; set; }
        public int SortDirection { get; set; }
        public string FilterWhereClause { get; set; }
        public string CommonSearch { get; set; }
        public List<KeyValuePair<string, string>> Data { get; set; } = new List<KeyValuePair<string, string>>();

        /// <summary>The value Data holds under the name, or null.</summary>
        public string Value(string name)
        {
            foreach (var item in Data ?? new List<KeyValuePair<string, string>>())
            {
                if (string.Equals(item.Key, name, System.StringComparison.OrdinalIgnoreCase)) return item.Value;
            }
            return null;
        }
    }

    /// <summary>A list a client answers: one page of it and the count of all.</summary>
    public class DataResponseModel<T>
    {
        public List<T> entityList { get; set; } = new List<T>();
        public List<T> EntityList { get { return entityList; } set { entityList = value; } }
        public int TotalCount { get; set; }
        public int ErrorCode { get; set; }
        public string Value { get; set; }

        /// <summary>The list as the page's model.</summary>
        public List<TTarget> GetEntityList<TTarget, TSource>()
        {
            return Converter.EntityToViewModelConversions.GenericExtensions.ConvertTo<TTarget, T>(EntityList);
        }
    }
}
