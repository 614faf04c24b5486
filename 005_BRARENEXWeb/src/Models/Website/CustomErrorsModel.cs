/*
 * Groups a website's custom-error entries with paging fields inherited from PaginationModel and a
 * TotalRecords count.
 */
using BRARENEX.Web.Models.Shared;
using System.Collections.Generic;

namespace BRARENEX.Web.Models.Website
{
    public class CustomErrorsModel : PaginationModel
    {
        /// <summary>
        /// This constructor leaves CustomErrors null, so callers must assign the list before
        /// reading it.
        /// </summary>
        public CustomErrorsModel()
        {
        }

        public IList<CustomErrorModel> CustomErrors { get; set; }

        public int WebsiteId { get; set; }

        public int TotalRecords { get; set; }
    }
}
