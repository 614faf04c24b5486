namespace BRARENEX.Workflow.Apis.Models.User
{
    /// <summary>The signed-in user as the request context holds it.</summary>
    public class UserDto
    {
        public int UserId { get; set; }

        /// <summary>UserId under the name the mailbox jobs read.</summary>
        [Newtonsoft.Json.JsonIgnore]
        public int Id => UserId;

        public string UserName { get; set; }

        public int RoleId { get; set; }

        public int OwnerId { get; set; }
        /// <summary>The account whose prices apply to the user: its owner's.</summary>
        public int UserAccountId => OwnerId;

        public int OwnerRoleId { get; set; }

        public bool? IsHost { get; set; }

        /// <summary>A user calling the API for others (conditional access); the data layer records none, so these stay unset.</summary>
        public bool IsConditionalApiUser { get; set; }

        public bool? IsProductionUser { get; set; }

        /// <summary>The owner when it is not the user itself.</summary>
        public UserDto OwnerUser { get; set; }

        public UserProfileDto UserProfile { get; set; }

        // The user's contact details and the mail built for the user (message centre)
        public string EmailAddress { get; set; }

        /// <summary>The name the user signs in with, as directories name it.</summary>
        public string UserPrincipalName => UserName;
        public string FirstName { get; set; }
        public string Surname { get; set; }
        public string Subject { get; set; }
        public string Message { get; set; }
    }
}
