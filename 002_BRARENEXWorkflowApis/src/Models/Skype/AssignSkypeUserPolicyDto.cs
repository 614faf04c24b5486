/*
 * Describes a Skype user policy along with the status fields inherited from StatusDto;
 * IsPolicyAssigned starts true unless set otherwise.
 */
using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Models.Skype
{
    public class AssignSkypeUserPolicyDto : StatusDto
    {
        public string Discription { get; set; }
        public string Name { get; set; }
        public string DisplayName { get; set; }
        public string PolicyType { get; set; }
        public bool IsPolicyAssigned { get; set; } = true;
    }
}
