using System.Collections.Generic;
using System.Linq;
using BRARENEX.Web.Attributes.Validation;
using BRARENEX.Web.Models.Shared;
using System.Web.Mvc;

namespace BRARENEX.Web.Models.Skype
{
    public class LocationPolicyModel: TemplateModel
    {
        public int SkypeServerRoleId { get; set; }
        [LocalizedRequired("manage-slp", "name-req")]
        public string Name { get; set; }
        /// <summary>The name and server role under the names the policy pages read (ActionType: the name as the API lists it).</summary>
        public string PolicyName { get => Name; set => Name = value; }
        public string ActionType { get => Name; set => Name = value; }
        public int ServerRoleId { get => SkypeServerRoleId; set => SkypeServerRoleId = value; }
        /// <summary>The PSTN usages of PstnUsage (';' between them).</summary>
        public List<string> PstnUsages => (PstnUsage ?? "").Split(new[] { ';' }, System.StringSplitOptions.RemoveEmptyEntries).ToList();
        public bool EnhancedEmergencyServicesEnabled { get; set; }
        public string LocationRequired { get; set; }
        public bool UseLocationForE911Only { get; set; }
        /// <summary>
        /// A single string, unlike the list models that carry usages as separate entries.
        /// </summary>
        public string PstnUsage { get; set; }
        public string EmergencyDialString { get; set; }
        public string EmergencyDialMask { get; set; }
        public string NotificationUri { get; set; }
        public string ConferenceUri { get; set; }
        public string ConferenceMode { get; set; }
    }
}
