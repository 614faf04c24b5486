namespace BRARENEX.Web.Models.ServerRoles
{
    using System.ComponentModel.DataAnnotations;
    using System.Web.Mvc;
    using BRARENEX.Web.Attributes.Validation;

    /// <summary>
    ///   Holds form fields related to AWS server role.
    /// </summary>
    public class AmazonServerRole
    {
        /// <summary>
        /// Provider picked from AmazonProviders; it carries no required attribute, so it may arrive
        /// null or empty on post.
        /// </summary>
        public string SelectedAmazonProvider { get; set; }
        /// <summary>
        /// Options for the provider drop-down; model binding does not fill this, so set it again
        /// before redisplaying the form.
        /// </summary>
        public SelectList AmazonProviders { get; set; }

        /// <summary>
        ///   Gets or sets AWS access key id.
        /// </summary>
        /// <value>AWS access key id.</value>
        [LocalizedRequired("Amazon-Server", "JS1")]
        [UIHint("Password")]
        public string AccessKeyId { get; set; }

        /// <summary>
        ///   Gets or sets AWS secret access key.
        /// </summary>
        /// <value>AWS secret access key.</value>
        [LocalizedRequired("Amazon-Server", "JS2")]
        [UIHint("Password")]
        public string SecretAccessKey { get; set; }

        /// <summary>
        ///   Gets or sets AWS region.
        /// </summary>
        /// <value>AWS region.</value>
        public string Region { get; set; }

        /// <summary>
        ///   Gets or sets security group.
        /// </summary>
        /// <value>AWS security group.</value>
        public string SecurityGroup { get; set; }

        /// <summary>
        ///   Gets or sets subnet.
        /// </summary>
        /// <value>AWS subnet.</value>
        public string Subnet { get; set; }
    }
}
