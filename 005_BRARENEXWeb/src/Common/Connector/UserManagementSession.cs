using System.Web;
using BRARENEX.Web.Models.User;

namespace BRARENEX.Web.Common.Connector
{
    /// <summary>
    /// What the signed-in session keeps for the users pages: the signed-in user's profile, the
    /// users list's applied search and the user last worked on.
    /// </summary>
    public class UserManagementSessionModel
    {
        private readonly HttpSessionStateBase Session;

        /// <summary>What the given session (the signed-in user's) keeps.</summary>
        public UserManagementSessionModel(HttpSessionStateBase session)
        {
            Session = session;
            UserSecurityProfile = new UserSecurityProfileModel(session);
        }

        public UserSecurityProfileModel UserSecurityProfile { get; }

        /// <summary>The users list's search, once one was applied (else null).</summary>
        public UsersSearchModel GetUserManagement => Session?["UserManagement"] as UsersSearchModel;

        public UserShortModel GetUserItem
        {
            get
            {
                if (!(Session?["UserItem"] is UserShortModel item))
                {
                    item = new UserShortModel();
                    if (Session != null) Session["UserItem"] = item;
                }
                return item;
            }
        }

        public class UserSecurityProfileModel
        {
            private readonly HttpSessionStateBase Session;

            public UserSecurityProfileModel(HttpSessionStateBase session)
            {
                Session = session;
            }

            public int UserId => Session?["UserId"] as int? ?? 0;

            public int PageSize => 12;

            public int CurrentOrganizationId
            {
                get { return Session?["CurrentOrganizationId"] as int? ?? 0; }
                set { Session["CurrentOrganizationId"] = value; }
            }

            /// <summary>The directory base of the signed-in user's organization, once one was chosen.</summary>
            public string LdapBase => Session?["LdapBase"] as string ?? string.Empty;

            public bool AllowDemoAccountModifications => true;
        }
    }

    /// <summary>The names under which pages hand values to the next request.</summary>
    public enum Key
    {
        OrganizationDetails,
        Name,
        Email,
        FirstName,
        LastName,
        LdapBase,
        CustomerId
    }

    /// <summary>Values handed from one request of the session to a later one.</summary>
    public static class TempDataManager
    {
        public static object GetValue(Key key, bool remove = true)
        {
            var session = HttpContext.Current?.Session;
            var value = session?["TempDataManager." + key];
            if (remove) session?.Remove("TempDataManager." + key);
            return value;
        }

        public static void SetValue(Key key, object value)
        {
            HttpContext.Current.Session["TempDataManager." + key] = value;
        }
    }

    public static class Utilities
    {
        /// <summary>The sort column and direction ("0" ascending, "1" descending) of a list.</summary>
        public static string[] GetSortString(string sortExpression, int sortDirection)
        {
            return new[] { sortExpression ?? string.Empty, sortDirection == 0 ? "0" : "1" };
        }
    }
}
