namespace BRARENEX.Web.Models.Shared
{
    /// <summary>The signed-in user, as the service clients are handed it.</summary>
    public class CrudUserModel
    {
        public int ActiveDirectoryId { get; set; }
        public string UserName { get; set; }
        public string Password { get; set; }
    }
}
