using System.Collections.Generic;

namespace BRARENEX.Web.Models.Base
{
    /// <summary>One page of a data-table grid: its rows (each a list of cells) and the counts.</summary>
    public class DataTableResultModel
    {
        public string sEcho { get; set; }
        public int iTotalRecords { get; set; }
        public int iTotalDisplayRecords { get; set; }
        public List<List<dynamic>> aaData { get; set; } = new List<List<dynamic>>();
    }

    /// <summary>What a page tells the views it opens (ViewBag.ParentObj).</summary>
    public class ParentViewBagModel
    {
        public bool IsMaster { get; set; }
    }
}
