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
