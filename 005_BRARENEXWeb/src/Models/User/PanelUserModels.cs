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
    }

    /// <summary>The search of the panel users list.</summary>
    public class UserListSearchModal : PaginationModel
    {
        public int FilterId { get; set; }

        public string SortExpression { get; set; }

        public string SortDirection { get; set; }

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
