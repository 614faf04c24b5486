/*
 * Plain data models for the panel users: one user as the reports read it, the list's search with
 * filter, sort and page fields, and an administrator setting as a key and number.
 */
using BRARENEX.Web.Models.Shared;

namespace BRARENEX.Web.Models.User
{
    /// <summary>A panel user as the report pages read it (GET panel-users).</summary>
    public class PanelUserModel
    {
        public int UserId { get; set; }

        public string UserName { get; set; }

        public string Name { get; set; }

        public string Email { get; set; }

        public int GroupId { get; set; }

        public string TypeKey { get; set; }

        public string FirstName { get; set; }

        public string LastName { get; set; }

        public string TimeZone { get; set; }

        public string CompanyName { get; set; }

        public int CompanyAdminId { get; set; }

        public string Address { get; set; }

        public string City { get; set; }

        public string State { get; set; }

        public string Country { get; set; }

        public string ZipCode { get; set; }

        public string ContactNo { get; set; }

        /// <summary>
        /// Numeric codes for the location, kept beside the City, State and Country text; nothing
        /// here keeps the two forms in step.
        /// </summary>
        public int CountryCode { get; set; }

        public int StateCode { get; set; }

        public int CityCode { get; set; }

        public string OrderNo { get; set; }

        public string ProjectCode { get; set; }
    }

    /// <summary>The search of the panel users list.</summary>
    public class UserListSearchModal : PaginationModel
    {
        public int FilterId { get; set; }

        public string SortExpression { get; set; }

        public string SortDirection { get; set; }

        /// <summary>
        /// The page number to fetch; as an int it reads 0 when the search does not send one.
        /// </summary>
        public int PageNo { get; set; }

        public string FilterKey { get; set; }

        public string OrderBy { get; set; }
    }

    /// <summary>A setting of a user's administrator: its key and number.</summary>
    public class AdminSettingModel
    {
        public string AdminSettingKey { get; set; }

        public int Integer { get; set; }
    }
}
