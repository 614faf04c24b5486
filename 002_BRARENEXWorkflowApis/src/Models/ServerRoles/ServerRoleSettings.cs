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

    /// <summary>The Amazon account of an Amazon server role: its access key, secret and region.</summary>
    public class AmazonServerRole
    {
        public string AccessKeyId { get; set; }
        public string SecretAccessKey { get; set; }
        public string Region { get; set; }

        /// <summary>The settings XML of the role read as this class; an empty account when there is none.</summary>
        public static AmazonServerRole Read(string settings)
        {
            if (string.IsNullOrEmpty(settings))
                return new AmazonServerRole();
            using (var reader = new System.IO.StringReader(settings))
                return (AmazonServerRole)new System.Xml.Serialization.XmlSerializer(typeof(AmazonServerRole)).Deserialize(reader);
        }
    }

    public class Office365ExchangeSetting
    {
        public bool IsAzureAD { get; set; }
        public string AdminCredentialUsername { get; set; }
        public string AdminCredentialPassword { get; set; }
    }

    public class Office365SharePointSetting { }
    public class Office365SkypeSetting { }
}
