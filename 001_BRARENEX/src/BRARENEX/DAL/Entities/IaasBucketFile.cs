using BRARENEX.DAL.Core.Base;

namespace BRARENEX.DAL.Entities
{
    /// <summary>
    /// Named by IUnitOfWork; holds the members code in the build uses.
    /// </summary>
    public class IaasBucketFile : BusinessBaseObject
    {
        public int Id { get; set; }
        /// <summary>A report file taken from a bucket, and whether its lines are in the billing.</summary>
        public int BacketId { get; set; }
        public string FileName { get; set; }
        public bool IsMerged { get; set; }
    }
}
