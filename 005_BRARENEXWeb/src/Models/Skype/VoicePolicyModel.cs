using System.Linq;
using System.Collections.Generic;
using System.Web;
using BRARENEX.Web.Attributes.Validation;
using BRARENEX.Web.Models.Shared;

namespace BRARENEX.Web.Models.Skype
{
    public class VoicePolicyModel : TemplateModel
    {
        public int SkypeServerRoleId { get; set; }

        /// <summary>
        /// Name is the only field with a localized required check; the other voice policy fields
        /// may be left empty.
        /// </summary>
        [LocalizedRequired("manage-sdvp", "name-req")]
        public string Name { get; set; }
        /// <summary>The name and server role under the names the policy pages read (ActionType: the name as the API lists it).</summary>
        public string PolicyName { get => Name; set => Name = value; }
        public string ActionType { get => Name; set => Name = value; }
        public int ServerRoleId { get => SkypeServerRoleId; set => SkypeServerRoleId = value; }
        /// <summary>The usages as the edit page lists them; PstnUsage the custom usages the form joins with ';'.</summary>
        public string[] Pstn => PstnUsages?.ToArray() ?? new string[0];
        public string PstnUsage { get; set; }
        public bool PstnLustomPlace { get; set; }
        public string Description { get; set; }
        public bool AllowCallForwarding { get; set; }
        public bool EnableDelegation { get; set; }
        public bool EnableCallTransfer { get; set; }
        public bool EnableCallPark { get; set; }
        public bool AllowSimulRing { get; set; }
        public bool EnableTeamCall { get; set; }
        public bool AllowPSTNReRouting { get; set; }
        public bool EnableBWPolicyOverride { get; set; }
        public bool EnableMaliciousCallTracing { get; set; }
        public bool EnableBusyOptions { get; set; }
        public List<string> PstnUsages { get; set; }
        /// <summary>
        /// Decides how CustomCallForwardingSimulRingUsages below is used alongside PstnUsages for
        /// forwarding and simultaneous ring.
        /// </summary>
        public string CallForwardingSimulRingUsageType { get; set; }
        public List<string> CustomCallForwardingSimulRingUsages { get; set; }
    }
}
