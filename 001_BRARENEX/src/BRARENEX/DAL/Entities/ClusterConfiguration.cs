/*
 * A cluster configuration record: the platform and role it serves, its provider list and settings
 * as text, its cluster and data-center identifiers, and who added or deleted it.
 */
using BRARENEX.DAL.Core.Base;

namespace BRARENEX.DAL.Entities
{
    /// <summary>
    /// Named by IUnitOfWork; holds the members code in the build uses.
    /// </summary>
    public class ClusterConfiguration : BusinessBaseObject
    {
        public int Id { get; set; }
        public int AddedBy { get; set; }
        public bool OnPremises { get; set; }
        public string PlatformName { get; set; }
        public string RoleName { get; set; }
        public string ProviderList { get; set; }
        public string Settings { get; set; }
        public string ClusterId { get; set; }
        public string DataCenterId { get; set; }
        /// <summary>
        /// Deletion is recorded as a flag on the row, with DeletedBy holding who set it.
        /// </summary>
        public bool IsDeleted { get; set; }
        public int DeletedBy { get; set; }
    }
}
