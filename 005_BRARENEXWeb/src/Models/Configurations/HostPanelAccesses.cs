namespace BRARENEX.Web.Models.Configurations
{
    #region references

    using System.Collections.Generic;
    using Attributes.Validation;
    using Shared;

    #endregion

    #region HostPanelAccessModel

    /// <summary>
    ///     Host Panel Access View Model
    /// </summary>
    public class HostPanelAccessModel : TemplateModel
    {
        #region Properties

        /// <summary>
        ///     Id of the Host Panel Access
        /// </summary>
        public int HostPanelAccessId { get; set; }


        /// <summary>
        ///     Ip Address of the Host Panel Access
        /// </summary>
        [LocalizedRequired("ip-address", "JS6")]
        public string IpAddress { get; set; }

        /// <summary>
        ///     Limit of the Host Panel Access
        /// </summary>
        public int Limit { get; set; }

        /// <summary>
        /// Access type IPv4, IPv6 or IP range
        /// </summary>
        public string AccessType { get; set; }

        public string WlOrBlFlag { get; set; }
        public bool AccessSecure { get; set; }
        public bool IsDomainWise { get; set; }
        public string PermitOrDenyFlag { get; set; }
        public string WhiteListedIpAddress { get; set; }
        public string DeniedIpAddresses { get; set; }

        #endregion
    }

    #endregion

    #region HostPanelAccessDeleteModel

    /// <summary>
    ///     Host Panel Access Delete View Model
    /// </summary>
    public class HostPanelAccessDeleteModel
    {
        #region Properties

        /// <summary>
        /// Ip Addresses to Delete
        /// </summary>
        public List<string> IpAddresses { get; set; }

        /// <summary>
        /// Whether collection delete was requested
        /// </summary>
        public bool ClearAll { get; set; }

        /// <summary>
        /// Selected Website
        /// </summary>
        public string Website { get; set; }
                
        #endregion
    }

    #endregion

    #region HostPanelAccessConfModel

    /// <summary>
    ///     Host Panel Access Configuration View Model
    /// </summary>
    public class HostPanelAccessConfModel : TemplateModel
    {
        #region Properties

        /// <summary>
        ///     MaxFailedLoginAttempts
        /// </summary>
        [LocalizedRequired("host-panel-access", "MaxAttemptsReq")]
        public int MaxFailedLoginAttempts { get; set; }
        
        /// <summary>
        ///     BlockedForMinutes
        /// </summary>
        [LocalizedRequired("host-panel-access", "MaxAttemptsDurationReq")]
        public int BlockedForMinutes { get; set; }


        /// <summary>
        ///     UnblockAfterMinutes
        /// </summary>
        [LocalizedRequired("host-panel-access", "UnblockAfter")]
        public int UnblockAfterMinutes { get; set; }

        public string IpAddress { get; set; }
        public string LoggedInUser { get; set; }
        public string ipAdr { get; set; }

        #endregion
    }

    #endregion
}
