namespace BRARENEX.Workflow.Apis.Models.PermissionCategory
{
    /// <summary>The rights a user holds on one menu item for one HTTP method.</summary>
    public class UserPermissionDto
    {
        public bool Create { get; set; }

        public bool Read { get; set; }

        public bool Update { get; set; }

        public bool Delete { get; set; }

        public bool HasAnyPermissions() { return Create || Read || Update || Delete; }

        public bool HasDeletePermissions() { return Delete; }
    }
}
