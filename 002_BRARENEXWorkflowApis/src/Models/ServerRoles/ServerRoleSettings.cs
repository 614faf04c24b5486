namespace BRARENEX.Workflow.Apis.Models.ServerRoles
{
    // The settings of a server role, stored as XML in ServerRoleSetting.Settings (or
    // Office365Setting.Settings) and read back by TransactionBase.GetServerRoleDetails /
    // GetOffice365*SettingsObject; members come with the callers that use them.
    public class ExchangeServerRole
    {
        public string NetworkSharedPath { get; set; }
    }
    public class SharepointServerRole { }
    public class ActiveDirectoryServerRole { }
    public class HyperVServerRole { }
    public class LyncServerRole { }
    public class AzurePackServerRole { }

    public class Office365ExchangeSetting
    {
        public bool IsAzureAD { get; set; }
        public string AdminCredentialUsername { get; set; }
        public string AdminCredentialPassword { get; set; }
    }

    public class Office365SharePointSetting { }
    public class Office365SkypeSetting { }
}
