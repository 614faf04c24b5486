/*
 * Form model for assigning IP addresses to a user. It requires an IP address and a user name, and
 * IsPublicIps chooses between public and private addresses.
 */
namespace BRARENEX.Web.Models.Virtualization
{
    #region

    using BRARENEX.Web.Attributes.Validation;
    using BRARENEX.Web.Models.Shared;

    #endregion

    public class UserIpAddressModel : TemplateModel
    {
        #region Public Properties

        public int ServerRoleId { get; set; }

        public int UserId { get; set; }

        public bool IsPublicIps { get; set; }

        [LocalizedRequired("ip-address", "JS6")]
        public string IpAddress { get; set; }

        // Set IP Limit for Request
        public int Limit { get; set; }

        [LocalizedRequired("add-mailboxdb", "JS2")]
        public string UserName { get; set; }

        /// <summary>
        /// The server cluster is identified by text, but the failover cluster by an integer.
        /// </summary>
        public string ServerClusterId { get; set; }

        public int FailoverClusterId { get; set; }

        #endregion
    }
}
