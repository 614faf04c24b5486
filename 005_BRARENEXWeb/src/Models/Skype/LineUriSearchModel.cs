/*
 * Carries list-query criteria for line URIs: ids for the URI, server role, organization and user,
 * a URI text, the grid paging fields, and two flags.
 */
using BRARENEX.Web.Models.Shared;

namespace BRARENEX.Web.Models.Skype
{
    public class LineUriSearchModel : PaginationModel
    {

        public int LineURIId { get; set; }
        public int ServerRoleId { get; set; }

        public int OrganizationId { get; set; }

        public int UserId { get; set; }

        public string LineURI { get; set; }
        /// <summary>The grid's page (Take rows after Skip, or Top), order (Sort, SortBy/SortOrder) and filter text (Filter, SearchPhrase).</summary>
        public int Take { get; set; }
        public int Skip { get; set; }
        /// <summary>
        /// Top and SearchPhrase hold no value of their own; setting Top to 20 sets Take to 20, and
        /// SearchPhrase reads and writes Filter.
        /// </summary>
        public int Top { get => Take; set => Take = value; }
        public string Sort { get; set; }
        public string Filter { get; set; }
        public string SortBy { get; set; }
        public string SortOrder { get; set; }
        public string SearchPhrase { get => Filter; set => Filter = value; }

        public bool UserOnly { get; set; }

        public bool NotUsed { get; set; }

        public LineUriSearchModel() { }

    }
}
