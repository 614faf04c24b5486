/*
 * Carries the settings of one persistent chat policy, built on TemplateModel. Name is required,
 * with "manage-spcp" and "name-req" passed to its validation message. PolicyName and ActionType
 * store into Name, and ServerRoleId stores into SkypeServerRoleId.
 */
using System.Collections.Generic;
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
    public class PersistentChatPolicyModel : TemplateModel
    {
        #region Properties

        public int SkypeServerRoleId { get; set; }

        [LocalizedRequired("manage-spcp", "name-req")]
        public string Name { get; set; }
        /// <summary>The name and server role under the names the policy pages read (ActionType: the name as the API lists it).</summary>
        public string PolicyName { get => Name; set => Name = value; }
        public string ActionType { get => Name; set => Name = value; }
        public int ServerRoleId { get => SkypeServerRoleId; set => SkypeServerRoleId = value; }
        /// <summary>
        /// Starts as an empty list rather than null, so code can add to it or loop over it right
        /// away; assigning the property replaces that list.
        /// </summary>
        public List<string> PstnUsages { get; set; } = new List<string>();

        public string Description { get; set; }

        public bool EnablePersistentChat { get; set; }
        #endregion
    }
}
