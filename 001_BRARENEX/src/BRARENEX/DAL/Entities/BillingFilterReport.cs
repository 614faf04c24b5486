using BRARENEX.DAL.Core.Base;

namespace BRARENEX.DAL.Entities
{
    /// <summary>
    /// Named by IUnitOfWork; holds the members code in the build uses.
    /// </summary>
    public class BillingFilterReport : BusinessBaseObject
    {
        public int Id { get; set; }
        public int UserId { get; set; }
        public int BillingReportGroupId { get; set; }
        public string ReportName { get; set; }
        public string DisplayName { get; set; }
        public string ReportDescription { get; set; }
        public string FilterUrl { get; set; }
        public string ReportUrl { get; set; }
        public int DisplayIndex { get; set; }
        public bool IsDefault { get; set; }
    }
}
