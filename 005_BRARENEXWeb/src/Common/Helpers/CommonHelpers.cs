using System.Web;

namespace BRARENEX.Web
{
    /// <summary>The signed-in user as the session keeps it.</summary>
    public static class CommonHelpers
    {
        public static SessionUser GetSessionUser() => new SessionUser { UserID = HttpContext.Current?.Session?["UserId"] as int? ?? 0 };
    }

    public class SessionUser
    {
        public int UserID { get; set; }
    }
}
