namespace BRARENEX.Web.Models.Shared
{
    /// <summary>The signed-in user as the Active Directory pages read it.</summary>
    public class IdentityModel
    {
        public int UserId { get; set; }

        /// <summary>The organization chosen in the session.</summary>
        public int OrgId { get; set; }

        public bool IsSuperAdmin { get; set; }

        public string ADUserName { get; set; }

        public bool IsExchangeServer { get; set; }

        public bool IsExchangeServer2007 { get; set; }
    }

    /// <summary>What a browse page is opened with.</summary>
    public class BrowseModel
    {
        public string ReturnUrl { get; set; }
    }
}
