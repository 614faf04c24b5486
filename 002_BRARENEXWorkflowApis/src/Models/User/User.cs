using System;

namespace BRARENEX.Workflow.Apis.Models.User
{
    /// <summary>
    /// A panel user as UsersController and IUserTransaction handle it: the User row with its
    /// status (Active or Disabled from IsActive; a deleted user is gone), its primary owner and
    /// whether it administers the panel. UpdateType says which part an update changes: 0 the
    /// general profile, 5 the Microsoft profile, anything else the account (UserUpdateDto).
    /// </summary>
    public class User
    {
        public int UserId { get; set; }

        public string UserName { get; set; }

        [Newtonsoft.Json.JsonIgnore]
        public string Password { get; set; }

        public string FullName { get; set; }

        public string Email { get; set; }

        public int RoleId { get; set; }

        public int PrimaryOwnerId { get; set; }

        public int Status { get; set; }

        public bool? IsDefaulter { get; set; }

        public bool? IsAdmin { get; set; }

        public int? OrganizationId { get; set; }

        public string Description { get; set; }

        public string DescriptionType { get; set; }

        public int UpdateType { get; set; }

        public int CreatedBy { get; set; }

        public DateTime CreatedDate { get; set; }

        public int LastModifiedBy { get; set; }
    }
}
