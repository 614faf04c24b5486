namespace BRARENEX.Web.Models.Shared
{
    /// <summary>
    /// Paging of a list: the page shown (from 1) and the rows on a page.
    /// </summary>
    public class PaginationModel
    {
        public int CurrentPage { get; set; }

        public int PageSize { get; set; }
    }
}
