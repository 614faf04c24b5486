namespace BRARENEX.Web.Models.ControlServer
{
    using Attributes.Validation;
    using Shared;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;

    /// <summary>
    /// Model for Control Servers
    /// </summary>
    public class ControlServersModel : PaginationModel
    {
        #region Properties

        /// <summary>
        /// Gets or sets Control Servers
        /// </summary>
        public IList<ControlServerModel> ControlServers { get; set; }

        /// <summary>
        /// Gets or sets Total Records
        /// </summary>
        public int TotalRecords { get; set; }
        #endregion

    }

    /// <summary>
    /// Model for Control Server Search
    /// </summary>
    public class ControlServerSearchModel : PaginationModel
    {
        #region Properties
        /// <summary>
        /// Gets or sets Flag
        /// </summary>
        public string Flag { get; set; }
        /// <summary>
        /// Gets or sets Control Server Id
        /// </summary>
        public int ControlServerId { get; set; }

        /// <summary>
        /// Gets or sets Server Id
        /// </summary>
        public int ServerId { get; set; }

        #endregion
    }

    /// <summary>
    /// Model for Control Server Credentials Update
    /// </summary>
    public class ControlServerCredentialsUpdateModel : TemplateModel
    {
        #region Properties
        /// <summary>
        /// Gets or sets User Id
        /// </summary>
        public int UserId { get; set; }
        /// <summary>
        /// Gets or sets Control Server Id
        /// </summary>
        public int ControlServerId { get; set; }

        /// <summary>
        /// Gets or sets Friendly Name
        /// </summary>
        public string FriendlyName { get; set; }
        /// <summary>
        /// Gets or sets Domain Name
        /// </summary>
        public string DomainName { get; set; }

        /// <summary>
        /// Gets or sets Password
        /// </summary>
        [LocalizedRequired("control-server", "JS1"), UIHint("Password")]
        public string Password { get; set; }

        /// <summary>
        /// Gets or sets Confirm Password
        /// </summary>
        [LocalizedRequired("control-server", "JS2"), UIHint("Password"), EqualTo("Password", "control-server", "JS3")]
        public string ConfirmPassword { get; set; }
        #endregion
    }
}
