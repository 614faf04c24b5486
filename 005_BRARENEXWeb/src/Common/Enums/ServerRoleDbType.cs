namespace BRARENEX.Web.Common.Enums
{
    /// <summary>Kinds of server role the servers pages ask for: repository servers and virtualization clusters.</summary>
    public enum ServerRoleDbType
    {
        REPOSERVER,
        VCLUSTER
    }
}
