using BRARENEX.DAL.Core.Base;

namespace BRARENEX.DAL.Entities
{
    /// <summary>
    /// Named by IUnitOfWork; holds the members code in the build uses.
    /// </summary>
    public class VLAN : BusinessBaseObject
    {
        public int Id { get; set; }
        public string VLANName { get; set; }
        public string VLANRange { get; set; }
        /// <summary>The user the VLAN is assigned to (0: none).</summary>
        public int UserId { get; set; }
        public int CreatedBy { get; set; }
    }
}
