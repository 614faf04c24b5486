using BRARENEX.DAL.Core.Base;

namespace BRARENEX.DAL.Entities
{
    /// <summary>
    /// What a trigger can watch (a mailbox, a contact...), under the server role it belongs to.
    /// </summary>
    public class TriggerEntities : BusinessBaseObject
    {
        public int Id { get; set; }
        public int RoleId { get; set; }
        public string EntityName { get; set; }
    }
}
