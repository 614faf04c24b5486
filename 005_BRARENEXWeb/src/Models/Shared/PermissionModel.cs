namespace BRARENEX.Web.Models.Shared
{
    /// <summary>The signed-in user a page's rights are those of.</summary>
    public class PermissionModel
    {
        public int UserId { get; set; }

        public string UserName { get; set; }
    }
}
