/*
 * Form and list models for Skype mobility policies. MobilityPolicyModel stores each value once:
 * PolicyName and ActionType read and write Name, and ServerRoleId reads and writes
 * SkypeServerRoleId. The list model holds the policies with the role id and a total record count.
 */
using System.Collections.Generic;
using BRARENEX.Web.Attributes.Validation;
using BRARENEX.Web.Models.Shared;

namespace BRARENEX.Web.Models.Skype
{
    public class MobilityPolicyModel : TemplateModel
    {
        public int SkypeServerRoleId { get; set; }

        [LocalizedRequired("manage-smp", "name-req")]
        public string Name { get; set; }
        /// <summary>The name and server role under the names the policy pages read (ActionType: the name as the API lists it).</summary>
        public string PolicyName { get => Name; set => Name = value; }
        /// <summary>
        /// All three name properties share Name, so the last one set wins: setting PolicyName to
        /// "A" and then ActionType to "B" leaves all three as "B".
        /// </summary>
        public string ActionType { get => Name; set => Name = value; }
        public int ServerRoleId { get => SkypeServerRoleId; set => SkypeServerRoleId = value; }

        public string Description { get; set; }

        public bool EnableMobility { get; set; }

        public bool EnableOutsideVoice { get; set; }
    }

    public class MobilityPolicyListModel : PaginationModel
    {
        public List<MobilityPolicyModel> MobilityPolicy;

        public int SkypeServerRoleId { get; set; }
        public int TotalRecords { get; set; }
    }
}
