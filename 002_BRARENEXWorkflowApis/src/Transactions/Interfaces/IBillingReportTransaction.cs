/*
 * Declares billing reporting queries: a searchable billing report, invoice, income and funds
 * statistics for owners and users, income and cash-flow statistics, saved report filters, tax
 * reports, a sold plan's resources, and whether cancelling an invoice needs approval. Owner
 * statistics are keyed by ownerId and user statistics by userId. The search-based calls each take
 * their own search DTO.
 */
using BRARENEX.Workflow.Apis.Models.Iaas;
using BRARENEX.Workflow.Apis.Models.Report;

namespace BRARENEX.Workflow.Apis.Transactions.Interfaces
{
    public interface IBillingReportTransaction
    {
        BillingReportsDto GetBillingReport(BillingReportSearchDto billingReportSearch);

        InvoiceStatsDto GetOwnerInvoiceStats(int ownerId);

        IncomeStatsDto GetOwnerIncomeStats(int ownerId);

        InvoiceStatsDto GetUserInvoiceStats(int userId);

        FundsStatsDto GetUserFundsStats(int userId);

        UsersMultiplierDto GetUsersMultiplier(int userId);

        OwnerbillingStatsTowardChildsDto GetOwnerbillingStats(int ownerId);

        UserbillingStatsTowardOwnerDto GetUserbillingStats(int userId);

        /// <summary>
        /// Income and cash-flow statistics share one search DTO and one result type.
        /// </summary>
        BiilingStatsReportDto GetIncomeStats(BillingStatsSearchDto billingStatsSearchDto);

        BiilingStatsReportDto GetCashFlowStats(BillingStatsSearchDto billingStatsSearchDto);

        BillingFilterReportsDto GetUserBillingFilterReports(BillingFilterReportSearchDto searchDto);

        BillingFilterReportDto AddBillingReportFilter(BillingFilterReportDto userBillingReportDto);

        BillingFilterReportDto GetBillingReportFilterDetail(int reportId);

        UserTaxReportsDto GetUserTaxReports(UserTaxReportSearchDto searchDto);

        /// <summary>The resources and add-ons of a sold plan's plan.</summary>
        System.Collections.Generic.List<BRARENEX.Workflow.Apis.Models.Plan.PlanResourceDto> GetUserPlanResources(int soldPlanId);

        CancelRequestApprovalDto CheckIfCancelRequestNeedsApproval(int invoiceId, int apiUserId);
    }
}
