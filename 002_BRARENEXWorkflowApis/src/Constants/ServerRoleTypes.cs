namespace BRARENEX.Workflow.Apis.Constants
{
    /// <summary>Role and machine types of the servers an organization's resources run on (their numbers are the filter ids).</summary>
    public enum EnumRolesAndMachineTypes
    {
        CAS = 1,
        Multirole,
        CAS_OWA,
        ADFS,
        ADFS_PROXY
    }

    /// <summary>Exchange and unified-communications server roles (their numbers are the role ids).</summary>
    public enum ServerRoleIds
    {
        UCCMultiRole = 1,
        EDGE,
        CAS,
        MB,
        Multirole
    }

    /// <summary>Names of the filters the server resource reports take.</summary>
    public static class SqlFilters
    {
        public const string Organizationfilter = "Organizationfilter";
    }
}
