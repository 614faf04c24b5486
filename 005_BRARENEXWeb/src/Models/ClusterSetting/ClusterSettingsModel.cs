namespace BRARENEX.Web.Models.ClusterSetting
{
    #region

    using System.Collections.Generic;
    using System.Web.Mvc;
    using BRARENEX.Common;
    using BRARENEX.Common.Helpers;
    using BRARENEX.Common.Models.ClusterSetting;
    using Shared;

    #endregion

    #region ClusterSettingsModel

    /// <summary>
    ///     Cluster Setting view model
    /// </summary>
    public class ClusterSettingsModel : TemplateModel
    {
        #region fields

        #region Properties

        /// <summary>
        /// Windows and Dns cluster model
        /// </summary>
        public WinClusterDns WinClusterDns { get; set; }

        /// <summary>
        /// Windows and Mail cluster model
        /// </summary>
        public WinClusterMail WinClusterMail { get; set; }

        /// <summary>
        /// Windows and Database cluster model
        /// </summary>
        public WinClusterDatabase WinClusterDatabase { get; set; }

        /// <summary>
        /// Windows and Virtualization cluster model
        /// </summary>
        public WinClusterVirtualization WinClusterVirtualization { get; set; }

        /// <summary>
        /// Windows and Web cluster model
        /// </summary>
        public WinClusterWeb WinClusterWeb { get; set; }

        /// <summary>
        /// Linux and Dns cluster model
        /// </summary>
        public LinClusterDns LinClusterDns { get; set; }

        /// <summary>
        /// Linux and Mail cluster model
        /// </summary>
        public LinClusterMail LinClusterMail { get; set; }

        /// <summary>
        /// Linux and Database cluster model
        /// </summary>
        public LinClusterDatabase LinClusterDatabase { get; set; }

        /// <summary>
        /// Linux and Virtualization cluster model
        /// </summary>
        public LinClusterVirtualization LinClusterVirtualization { get; set; }

        /// <summary>
        /// Linux and Web cluster model
        /// </summary>
        public LinClusterWeb LinClusterWeb { get; set; }

        /// <summary>
        /// Remote and Virtualization cluster model
        /// </summary>
        public RemoteClusterVirtualization RemoteClusterVirtualization { get; set; }

        /// <summary>
        /// Exchange cluster model
        /// </summary>
        public ClusterExchange ClusterExchange { get; set; }

        /// <summary>
        /// Skype cluster model
        /// </summary>
        public ClusterSkype ClusterSkype { get; set; }

        /// <summary>
        /// Active Directory cluster model
        /// </summary>
        public ClusterActiveDirectory ClusterActiveDirectory { get; set; }
        
        /// <summary>
        /// SharePoint cluster model
        /// </summary>
        public ClusterSharePoint ClusterSharePoint { get; set; }

        /// <summary>
        /// MsOnline cluster model
        /// </summary>
        public ClusterMsOnline ClusterMsOnline { get; set; }

        /// <summary>
        /// CloudClusterVirtualization cluster model
        /// </summary>
        public CloudClusterVirtualization CloudClusterVirtualization { get; set; }

        /// <summary>
        /// Amazon cluster model
        /// </summary>
        public ClusterAmazon ClusterAmazon { get; set; }

        /// <summary>
        /// Selected Cluster platform type
        /// </summary>
        public string Platform { get; set; }

        /// <summary>
        /// Selected Role type
        /// </summary>
        public string RoleType { get; set; }

        /// <summary>
        /// OnCloud
        /// </summary>
        public bool OnCloud { get; set; }
        #endregion

        #endregion
    }

    #endregion

    #region WinClusterDns

    /// <summary>
    ///     Windows and Dns cluster model
    /// </summary>
    public class WinClusterDns
    {
        #region Properties

        /// <summary>
        ///     Dns providers collection
        /// </summary>
        public List<string> DnsProvidersList { get; set; }

        /// <summary>
        ///     Status of the cluster
        /// </summary>
        public bool IsActive { get; set; }

        /// <summary>
        /// Owner's id of the cluster
        /// </summary>
        public int OwnerId { get; set; }

        /// <summary>
        /// Status of the server role configuration for cluster
        /// </summary>
        public bool ServerRoleConfigured { get; set; }
        #endregion
    }

    #endregion

    #region WinClusterMail

    /// <summary>
    ///     Windows and Mail cluster model
    /// </summary>
    public class WinClusterMail
    {
        #region Properties

        /// <summary>
        ///     Mail providers collection
        /// </summary>
        public List<string> MailProvidersList { get; set; }

        /// <summary>
        ///     Status of the cluster
        /// </summary>
        public bool IsActive { get; set; }

        /// <summary>
        /// Owner's id of the cluster
        /// </summary>
        public int OwnerId { get; set; }

        /// <summary>
        /// Status of the server role configuration for cluster
        /// </summary>
        public bool ServerRoleConfigured { get; set; }
        #endregion
    }

    #endregion
}
