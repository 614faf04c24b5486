using System;

namespace BRARENEX.Web.Models.Reports
{
    /// <summary>A row of a billing report on users (the terminated users list).</summary>
    public class BillingFilterReportModel
    {
        public int UserId { get; set; }
        public string UserName { get; set; }
        public string FullName { get; set; }
        public string Email { get; set; }
        public DateTime? CreationDate { get; set; }
        public DateTime? DateOfTermination { get; set; }
    }

    public class BillingFilterReportMailServiceModel : BillingFilterReportModel
    {
    }
}
