using BRARENEX.DAL.Core.Base;

namespace BRARENEX.DAL.Entities
{
    /// <summary>
    /// Named by IUnitOfWork; holds the members code in the build uses: a workflow of an
    /// organization on the Skype server of its server role, the line URI it answers, whether it
    /// answers with an IVR and is active, and the servers that host it (ids joined by ';').
    /// </summary>
    public class SkypeWorkflow : BusinessBaseObject
    {
        public int Id { get; set; }
        public int OrganizationId { get; set; }
        public int ServerRoleId { get; set; }
        public int OwnerId { get; set; }
        public string Name { get; set; }
        public int? LineUriId { get; set; }
        public bool Ivr { get; set; }
        public bool Active { get; set; }
        public string ServerArrangement { get; set; }
        public string ServerIds { get; set; }
    }
}
