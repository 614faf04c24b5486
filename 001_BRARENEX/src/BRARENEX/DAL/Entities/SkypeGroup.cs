using BRARENEX.DAL.Core.Base;

namespace BRARENEX.DAL.Entities
{
    /// <summary>
    /// Named by IUnitOfWork; holds the members code in the build uses.
    /// </summary>
    public class SkypeGroup : BusinessBaseObject
    {
        public int Id { get; set; }
        public int OrganizationId { get; set; }
        public int ServerRoleId { get; set; }
        public int OwnerId { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public string RoutingMethod { get; set; }
        public int AgentAlertTime { get; set; }
        public string ParticipationPolicy { get; set; }
        public string AgentsByUri { get; set; }
    }
}
