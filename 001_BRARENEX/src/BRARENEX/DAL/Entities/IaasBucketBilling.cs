using BRARENEX.DAL.Core.Base;

namespace BRARENEX.DAL.Entities
{
    /// <summary>
    /// Named by IUnitOfWork; holds the members code in the build uses.
    /// </summary>
    public class IaasBucketBilling : BusinessBaseObject
    {
        public int Id { get; set; }
        /// <summary>One line of a bucket's usage report: the instance, its user (0 while unidentified) and the hours it ran.</summary>
        public int BacketId { get; set; }
        public string ResourceId { get; set; }
        public int UserId { get; set; }
        public string Region { get; set; }
        public string InstanceSize { get; set; }
        public double UsageHours { get; set; }
        public System.DateTime BillingDate { get; set; }
    }
}
