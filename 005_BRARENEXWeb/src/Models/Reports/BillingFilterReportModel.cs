namespace BRARENEX.Web.Models.Reports
{
    /// <summary>A row of the users report as the users client answers it (the inactive users list).</summary>
    public class BillingFilterReportMailServiceModel : BillingFilterReportModel
    {
    }
}
