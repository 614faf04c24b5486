/*
 * Carries the settings of one external access policy, built on TemplateModel. Name is required,
 * with "manage-seap" and "name-req" passed to its validation message. PolicyName and ActionType
 * store into Name, and ServerRoleId stores into SkypeServerRoleId. The four access switches are
 * booleans that start false.
 */
#region references

using BRARENEX.Web.Attributes.Validation;
using BRARENEX.Web.Models.Shared;

using System.Xml.XPath;
using BRARENEX.Common.Helpers;

using Newtonsoft.Json;
using BRARENEX.Common.Constants;

using System.Xml.Serialization;



using System.Web.Mvc;

#endregion

namespace BRARENEX.Web.Models.Skype
{
    public class ExternalAccessPolicyModel : TemplateModel
    {
        #region Properties

        public int SkypeServerRoleId { get; set; }

        [LocalizedRequired("manage-seap", "name-req")]
        public string Name { get; set; }
        /// <summary>The name and server role under the names the policy pages read (ActionType: the name as the API lists it).</summary>
        public string PolicyName { get => Name; set => Name = value; }
        /// <summary>
        /// Setting ActionType replaces Name, so it also changes what PolicyName returns.
        /// </summary>
        public string ActionType { get => Name; set => Name = value; }
        public int ServerRoleId { get => SkypeServerRoleId; set => SkypeServerRoleId = value; }

        public string Description { get; set; }

        public bool EnableFederationAccess { get; set; }

        public bool EnableXmppAccess { get; set; }

        public bool EnableOutsideAccess { get; set; }

        public bool EnablePublicCloudAccess { get; set; }
        #endregion
    }
}
