using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Web.Routing;

namespace BRARENEX.Web.Models.Shared
{
    public enum KendoGridFilterOperator
    {
        IsEqualTo
    }

    /// <summary>A filter of a grid: the field, the value it is compared with, and how.</summary>
    public class KendoGridFilterModel
    {
        public KendoGridFilterModel(string field, object value, KendoGridFilterOperator filterOperator)
        {
            Field = field;
            Value = value;
            Operator = filterOperator;
        }

        public string Field { get; }
        public object Value { get; }
        public KendoGridFilterOperator Operator { get; }
    }

    /// <summary>
    /// A list page's grid: the page and page size the request asks for (page, pageSize in the query;
    /// 1 and 50 when absent), its filters, the search model and the rows bound to it.
    /// </summary>
    public class KendoGridBinderModel<T>
    {
        public KendoGridBinderModel(RouteData routeData, NameValueCollection query)
        {
            int number;
            Page = int.TryParse(query?["page"], out number) && number > 0 ? number : 1;
            PageSize = int.TryParse(query?["pageSize"], out number) && number > 0 ? number : 50;
        }

        public int Page { get; set; }
        public int PageSize { get; set; }
        public List<KendoGridFilterModel> Filters { get; } = new List<KendoGridFilterModel>();
        public T Model { get; set; }
        public IEnumerable Data { get; private set; }

        /// <summary>Binds the rows given; null leaves the rows to the search model, which finds them itself.</summary>
        public void DataBind(IEnumerable data)
        {
            Data = data;
        }
    }
}
