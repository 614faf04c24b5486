/*
 * Wraps a list of ListObjectDetailsModel entries with PaginationModel's members, and the list
 * starts null.
 */
using System.Collections.Generic;
using BRARENEX.Web.Models.Shared;

namespace BRARENEX.Web.Models.Organizations
{
    public class ListObjectDetailsListModel : PaginationModel
    {
        public ListObjectDetailsListModel() { }
        public IList<ListObjectDetailsModel> ListObjectDetails { get; set; }
    }
}
