namespace BRARENEX.Workflow.Apis.Models.Models
{
    /// <summary>The user a permission is checked for.</summary>
    public class UserModel
    {
        public BRARENEX.DAL.Model.User User { get; set; }
    }
}
