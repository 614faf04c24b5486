/*
 * Carries one location policy for a Skype server role, together with the customer and
 * stored-policy ids the panel keeps, plus the inherited status fields.
 */
using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Models.Skype
{
    public class LocationPolicyDto : StatusDto
    {
        public int SkypeServerRoleId { get; set; }
        public int ServerId { get; set; }

        /// <summary>The customer, the location (a Skype server role) and the customer's stored policy.</summary>
        public int UserId { get; set; }
        public int LocationId { get; set; }
        public int ServiceLocationPolicyId { get; set; }
        public string LocationInformation { get; set; }
        public string Name { get; set; }
        /// <summary>
        /// When JSON omits these flags, enhanced emergency services start off, and location is used
        /// for E911 only.
        /// </summary>
        public bool EnhancedEmergencyServicesEnabled { get; set; } = false;
        /// <summary>
        /// LocationRequired is a string, not a bool, so its value passes through as text.
        /// </summary>
        public string LocationRequired { get; set; }
        public bool UseLocationForE911Only { get; set; } = true;
        public string PstnUsage { get; set; }
        public string EmergencyDialString { get; set; }
        public string EmergencyDialMask { get; set; }
        public string NotificationUri { get; set; }
        public string ConferenceUri { get; set; }
        public string ConferenceMode { get; set; }
    }
}
