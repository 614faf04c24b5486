namespace BRARENEX.Web.Models.ServerRoles
{
    using System.ComponentModel.DataAnnotations;
    using BRARENEX.Web.Attributes.Validation;

    /// <summary>
    ///   Holds form fields related to Azure server role.
    /// </summary>
    public class MicrosoftAzure
    {
        /// <summary>
        ///   Gets or sets Azure administrator name.
        /// </summary>
        /// <value>Azure administrator name.</value>
        [LocalizedRequired("office365-server", "JS13")]
        public string AzureAdminName { get; set; }

        /// <summary>
        ///   Gets or sets Azure administrator password.
        /// </summary>
        /// <value>Azure administrator password.</value>
        [LocalizedRequired("office365-server", "JS14")]
        [UIHint("Password")]
        public string AzureAdminPassword { get; set; }

        /// <summary>
        ///   Gets or sets Azure subscription id.
        /// </summary>
        /// <value>Azure subscription id.</value>
        public string AzureSubscriptionId { get; set; }

        /// <summary>
        ///   Gets or sets Azure network resource group.
        /// </summary>
        /// <value>Azure network resource group.</value>
        public string AzureNetworkResourceGroup { get; set; }

        /// <summary>
        ///   Gets or sets Azure virtual networkName.
        /// </summary>
        /// <value>Azure virtual networkName.</value>
        public string AzureVirtualNetworkName { get; set; }

        /// <summary>
        ///   Gets or sets Azure Subnet name.
        /// </summary>
        /// <value>Azure Subnet name.</value>
        public string AzureSubnetName { get; set; }

        /// <summary>
        /// Gets or sets  Azure Virtual Network Location.
        /// </summary>
        /// <value> Azure Virtual Network Location.</value>
        public string AzureLocation { get; set; }
    }
}
