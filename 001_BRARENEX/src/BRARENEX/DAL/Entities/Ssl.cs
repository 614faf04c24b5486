using BRARENEX.DAL.Core.Base;

namespace BRARENEX.DAL.Entities
{
    /// <summary>A certificate of a server role, with the addresses (comma separated) and names it serves.</summary>
    public class Ssl : BusinessBaseObject
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public int ServerRoleId { get; set; }
        public string Vips { get; set; }
        public string Fqdns { get; set; }
    }
}
