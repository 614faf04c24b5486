using BRARENEX.DAL.Core.Base;

namespace BRARENEX.DAL.Entities
{
    /// <summary>
    /// A user's place in an organisation: the organisation, the sub-organisation and the sub-unit
    /// (SyncKey) the user belongs to, and whether the user may manage the users of every sub-unit.
    /// Only active records count.
    /// </summary>
    public class UserDetail : BusinessBaseObject
    {
        public int Id { get; set; }
        public int UserId { get; set; }
        public int OrganizationId { get; set; }
        public int SuborganizationId { get; set; }
        public string SyncKey { get; set; }
        public bool AllowManageAllOuUsers { get; set; }
        public bool IsActive { get; set; }
    }
}
