/*
 * Holds a page of LineUriModel rows, a TotalRecords count and a ServerRoleId, on top of the
 * inherited paging fields.
 */
using BRARENEX.Web.Models.Shared;
using System.Collections.Generic;

namespace BRARENEX.Web.Models.Skype
{
    public class LineUriListModel : PaginationModel
    {
        public IList<LineUriModel> LineUris { get; set; }
        public int TotalRecords { get; set; }

        public int ServerRoleId { get; set; }
        public LineUriListModel() : base()
        {

        }
    }
}
