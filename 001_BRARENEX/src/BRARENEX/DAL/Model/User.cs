namespace BRARENEX.DAL.Model
{
    /// <summary>A user as permission checks name it (by its id).</summary>
    public class User
    {
        public int UserId { get; set; }
    }
}
