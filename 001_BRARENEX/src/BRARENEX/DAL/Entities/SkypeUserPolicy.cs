using BRARENEX.DAL.Core.Base;

namespace BRARENEX.DAL.Entities
{
    /// <summary>
    /// Named by IUnitOfWork; holds the members code in the build uses.
    /// </summary>
    public class SkypeUserPolicy : BusinessBaseObject
    {
        public int Id { get; set; }
        public int ServerRoleId { get; set; }
        public int UserId { get; set; }
        public string Type { get; set; }
        public int PolicyId { get; set; }
    }
}
