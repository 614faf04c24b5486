using BRARENEX.Web.Attributes.Validation;
using BRARENEX.Web.Models.Shared;

namespace BRARENEX.Web.Models.Skype
{
    public class ArchivingPolicyModel : TemplateModel
    {
        public int SkypeServerRoleId { get; set; }
        [LocalizedRequired("manage-sap", "name-req")]
        public string Name { get; set; }
        /// <summary>The name and server role under the names the policy pages read (ActionType: the name as the API lists it).</summary>
        public string PolicyName { get => Name; set => Name = value; }
        public string ActionType { get => Name; set => Name = value; }
        public int ServerRoleId { get => SkypeServerRoleId; set => SkypeServerRoleId = value; }
        public string Description { get; set; }
        /// <summary>
        /// Both archiving flags start true, so a new policy form opens with internal and external
        /// archiving checked.
        /// </summary>
        public bool ArchiveInternal { get; set; } = true;
        public bool ArchiveExternal { get; set; } = true;
    }
}
