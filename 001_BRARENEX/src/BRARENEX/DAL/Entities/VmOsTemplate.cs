using BRARENEX.DAL.Core.Base;

namespace BRARENEX.DAL.Entities
{
    /// <summary>
    /// Named by IUnitOfWork; holds the members code in the build uses.
    /// </summary>
    public class VmOsTemplate : BusinessBaseObject
    {
        public int Id { get; set; }
        public string DisplayName { get; set; }
        public string OsTemplateName { get; set; }
        public string OsTemplateHardDiskPath { get; set; }
        public string OsType { get; set; }
        public int ServerRoleId { get; set; }
        public bool IsDeleted { get; set; }
        public int DeletedBy { get; set; }
    }
}
