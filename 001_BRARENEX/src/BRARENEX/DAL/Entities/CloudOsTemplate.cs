using BRARENEX.DAL.Core.Base;

namespace BRARENEX.DAL.Entities
{
    /// <summary>
    /// Named by IUnitOfWork; holds the members code in the build uses.
    /// </summary>
    public class CloudOsTemplate : BusinessBaseObject
    {
        public int Id { get; set; }
        /// <summary>The cloud the template belongs to: Amazon or Azure.</summary>
        public string CloudType { get; set; }
        public string DisplayName { get; set; }
        public string OsTemplateName { get; set; }
        public string OsType { get; set; }
        public string OsVersion { get; set; }
        public int? OrgId { get; set; }
        public bool IsDeleted { get; set; }
        public int DeletedBy { get; set; }
    }
}
