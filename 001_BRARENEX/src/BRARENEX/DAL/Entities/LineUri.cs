/*
 * A row of the LineUri table keyed by its generated Id. The property LineURI differs from the
 * class name only in case; one names the table and the other a column, so they do not clash.
 */
using BRARENEX.DAL.Core.Base;

namespace BRARENEX.DAL.Entities
{
    /// <summary>
    /// Named by IUnitOfWork; holds the members code in the build uses.
    /// </summary>
    public class LineUri : BusinessBaseObject
    {
        public int Id { get; set; }
        public string LineURI { get; set; }
        public string ExtensionNumber { get; set; }
        public int ServerRoleId { get; set; }
        public int OrganizationId { get; set; }
        public int DialPlanId { get; set; }
        public int LocationPolicyId { get; set; }
        public int SkypeLineServerId { get; set; }
        public int VoicePolicyId { get; set; }
        public int PstnUsageId { get; set; }
        public int AssignedTo { get; set; }
        public int OwnerId { get; set; }
    }
}
