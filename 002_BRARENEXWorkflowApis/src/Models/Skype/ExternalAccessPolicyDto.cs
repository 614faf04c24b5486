using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Models.Skype
{
    /// <summary>
    /// One external access policy, carrying the shared status from StatusDto. The four access
    /// switches below are independent bools, each defaulting to false, so a policy whose fields are
    /// omitted grants none of the federation, XMPP, outside or public cloud access.
    /// </summary>
    public class ExternalAccessPolicyDto : StatusDto
    {
        /// <summary>
        /// Defaults to 0 when absent, because an int cannot be null.
        /// </summary>
        public int SkypeServerRoleId { get; set; }
        public int ServerId { get; set; }
        /// <summary>
        /// Gets or sets the Name.
        /// </summary>
        /// <value>The Name.</value>
        public string Name { get; set; }
        /// <summary>
        /// Gets or sets the Description.
        /// </summary>
        /// <value>The Description.</value>
        public string Description { get; set; }
        /// <summary>
        /// Gets or sets the EnableFederationAccess.
        /// </summary>
        /// <value>The EnableFederationAccess.</value>
        public bool EnableFederationAccess { get; set; }
        /// <summary>
        /// Gets or sets the EnableXmppAccess.
        /// </summary>
        /// <value>The EnableXmppAccess.</value>
        public bool EnableXmppAccess { get; set; }
        /// <summary>
        /// Gets or sets the EnableOutsideAccess.
        /// </summary>
        /// <value>The EnableOutsideAccess.</value>
        public bool EnableOutsideAccess { get; set; }
        /// <summary>
        /// Gets or sets the EnablePublicCloudAccess.
        /// </summary>
        /// <value>The EnablePublicCloudAccess.</value>
        public bool EnablePublicCloudAccess { get; set; }
    }
}
