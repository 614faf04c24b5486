using System.Collections.Generic;
using System.Linq;
using System.Web;
using BRARENEX.Web.Models.Servers;
using BRARENEX.Web.Models.Shared;

namespace BRARENEX.Web.Common.GridHelpers
{
    /// <summary>The rows of a list page, with their total count and the search that chose them.</summary>
    public class GridOptionModel<T>
    {
        public List<T> Rows { get; set; }
        public int TotalRecords { get; set; }
        public object Search { get; set; }
    }

    /// <summary>Combo-box options made from servers.</summary>
    public static class AnonymousModelHelper
    {
        public static List<AyncComboboxDataOptionModel> ToCbo(IEnumerable<ServerModel> servers)
        {
            return (servers ?? Enumerable.Empty<ServerModel>()).Select(x => new AyncComboboxDataOptionModel(x.ServerId.ToString(), x.ServerName)).ToList();
        }

        /// <summary>The options the selector makes of the items (none when there are no items).</summary>
        public static List<T> ToCbo<T>(HttpRequestBase request, IEnumerable<ServerModel> items, System.Func<ServerModel, T> option, bool isComboBox)
        {
            return (items ?? Enumerable.Empty<ServerModel>()).Select(option).ToList();
        }
    }
}
