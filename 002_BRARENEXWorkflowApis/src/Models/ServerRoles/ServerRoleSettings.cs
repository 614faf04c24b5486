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

    /// <summary>
    /// The settings of a Skype for Business (Lync) server role as the policy transactions read them:
    /// its server's names, its role type and version, and how it is reached.
    /// </summary>
    public class SkypeServerRole
    {
        public SkypeServerRole()
        {
        }

        /// <summary>The role of the server at the given address (its front end).</summary>
        public SkypeServerRole(string serverSettings)
        {
            FrontEndFQDN = Identity = SipFqdn = serverSettings;
        }

        public string FrontEndFQDN { get; set; }
        public SkypeServerRoleType ServerRoleType { get; set; } = new SkypeServerRoleType();
        public string TopologyMode { get; set; }
        public string Identity { get; set; }
        public string SipFqdn { get; set; }
        public string SqlServerFqdn { get; set; }
        public string SqlInstanceName { get; set; }
        public string SharedRolesFqdn { get; set; }
        public string AdminTool { get; set; }
        public string PowerShellUrl { get; set; }
        public string SharedSettings { get; set; }
        public string TopDir { get; set; }
        public string WebDir { get; set; }
        public string WebAppDir { get; set; }
        public string WebSvcDir { get; set; }
        public string CsAdmin { get; set; }
        public string CsMgmt { get; set; }
        public string Runas_OAuth { get; set; }
        public string StorageService { get; set; }
        public string StorageServiceDbUrl { get; set; }
        public string Runas_TopologyMonitoring { get; set; }
        public string Runas_QoEAgent { get; set; }
        public string Runas_QoEAgent_BackEndServer { get; set; }
        public string Runas_QoEAgent_ReportFetch { get; set; }
        public string Runas_QoEAgent_Purge { get; set; }
        public string Runas_QoEAgent_RecordPurge { get; set; }
        public string Runas_QoEAgent_UpdateBin { get; set; }
        public string Runas_QoEAgent_ArchivingBin { get; set; }
        public string Runas_QoEAgent_BackEndServerBin { get; set; }
        public string Runas_QoEAgent_ReportFetchBin { get; set; }
        public string Runas_QoEAgent_QoERecordPurgeBin { get; set; }
        public string Runas_QoEAgent_QoEPurgeBin { get; set; }
        public string Runas_QoEAgent_TopologyMonitoringBin { get; set; }
        public string XdsServer { get; set; }
        public string User { get; set; }
        public string Password { get; set; }
        public int SipListenPort { get; set; }
        public string ImplicitProvisionStatus { get; set; }
        public bool AutoRestoreServices { get; set; }
        public string ExternalServices { get; set; }
        public int? PowerShellPort { get; set; }
        public string PowerShellUsername { get; set; }
        public string PowerShellPassword { get; set; }
        public int VersionMajor { get; set; }
        public int PSTNEquipmentInterval { get; set; }
        public int PSTNPeerInterval { get; set; }
        public int PSTNPhoneInterval { get; set; }
        public int PSTNEquipmentAdditionalDurationMask { get; set; }
        public int PSTNPhoneAdditionalDurationMask { get; set; }
        public int PSTNPeerAdditionalDurationMask { get; set; }
        public int NetworkRetryAmount { get; set; }
        public int NetworkRetryTimeout { get; set; }
        public int NetworkTransferRetryAmount { get; set; }
        public int NetworkTransferRetryTimeout { get; set; }
        public int TransactionMaxLoop { get; set; }
        public int TransactionMaxTries { get; set; }
        public int TransactionResponseTimeout { get; set; }
    }

    public class SkypeEndpointDto
    {
        public int EndpointTypeId { get; set; }
    }

    public class SkypeServerRoleType
    {
        public string Version { get; set; }
        public string RoleType { get; set; }
    }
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

    /// <summary>The Azure account of an Azure server role: its user, password, subscription and region.</summary>
    public class AzureServerRole
    {
        public string UserName { get; set; }
        public string Password { get; set; }
        public string SubscriptionId { get; set; }
        public string Region { get; set; }

        /// <summary>The settings XML of the role read as this class; an empty account when there is none.</summary>
        public static AzureServerRole Read(string settings) => string.IsNullOrEmpty(settings)
            ? new AzureServerRole()
            : (AzureServerRole)new System.Xml.Serialization.XmlSerializer(typeof(AzureServerRole)).Deserialize(new System.IO.StringReader(settings));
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
