/*
 * Holds the directory user models: the user, an add form that adds Password, a page of users with
 * a total, the general profile, and the status and password-change requests keyed by UserId. Most
 * derive from StatusModel and gain its members.
 */
using System.Collections.Generic;
using BRARENEX.Web.Models.Shared;

namespace BRARENEX.Web.Models.ActiveDirectory
{
    /// <summary>A user of an organization's directory (the API's ActiveDirectoryObjectDto).</summary>
    public class ActiveDirectoryUserModel : StatusModel
    {
        public int Id { get; set; }
        public int OrganizationId { get; set; }
        public string UserName { get; set; }
        public string DisplayName { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string UserPrincipalName { get; set; }
        public bool IsEnabled { get; set; }
    }

    public class ActiveDirectoryAddUserModel : ActiveDirectoryUserModel
    {
        public string Password { get; set; }
    }

    public class ActiveDirectoryUserListModel : StatusModel
    {
        /// <summary>
        /// Items has no initializer, so it is null until set, while TotalCount defaults to 0.
        /// </summary>
        public IList<ActiveDirectoryUserModel> Items { get; set; }
        public int TotalCount { get; set; }
    }

    public class ActiveDirectoryGeneralProfileModel : StatusModel
    {
        public int UserId { get; set; }
        public string UserPrincipalName { get; set; }
        public string DisplayName { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public bool IsEnabled { get; set; }
    }

    public class ActiveDirectoryUserStatusModel
    {
        public int UserId { get; set; }
        public bool IsEnabled { get; set; }
    }

    public class ActiveDirectoryUserChangePasswordModel
    {
        public int UserId { get; set; }
        public string NewPassword { get; set; }
        /// <summary>
        /// Defaults to false when the request does not set it.
        /// </summary>
        public bool ForceChangePasswordNextLogon { get; set; }
    }
}
