using BRARENEX.DAL.Core.Base;

namespace BRARENEX.DAL.Entities
{
    /// <summary>
    /// An automation trigger: a command run on a server role when an action of its trigger entity
    /// happens (TriggerAt), for one organization or all.
    /// </summary>
    public class Triggers : BusinessBaseObject
    {
        public int Id { get; set; }
        public string TriggerName { get; set; }
        public string TriggerAt { get; set; }
        public string Command { get; set; }
        public int TriggerEntityId { get; set; }
        public int OrganizationId { get; set; }
        public bool IsForAllOrganization { get; set; }
        public int ServerRoleId { get; set; }
        public string Administrator { get; set; }
        public string Password { get; set; }
        public bool IsDisabled { get; set; }
        public int CreatedBy { get; set; }
        public TriggerEntities TriggerEntity { get; set; }
    }
}
