namespace BRARENEX.DAL.CommonModel
{
    /// <summary>The role a signed-in caller acts in: an administrator (the host or an Admin) or a user.</summary>
    public enum Role
    {
        User,
        Admin
    }
}
