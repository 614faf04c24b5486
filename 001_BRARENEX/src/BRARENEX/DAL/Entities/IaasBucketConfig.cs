using BRARENEX.DAL.Core.Base;

namespace BRARENEX.DAL.Entities
{
    /// <summary>
    /// Named by IUnitOfWork; holds the members code in the build uses.
    /// </summary>
    public class IaasBucketConfig : BusinessBaseObject
    {
        public int Id { get; set; }
        /// <summary>The user who keeps the configuration; the bucket the cloud account delivers its usage report to.</summary>
        public int OwnerId { get; set; }
        public string BucketName { get; set; }
        public string AccessKeyId { get; set; }
        public string SecretAccessKey { get; set; }
        public string Region { get; set; }
    }
}
