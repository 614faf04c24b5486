using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using BRARENEX.Common.Logging;
using BRARENEX.Web.Common.Constants;
using BRARENEX.Web.Common.ServiceClients;
using BRARENEX.Web.Models.Organizations;
using BRARENEX.Web.Models.Payment;
using BRARENEX.Web.Models.Plan;
using BRARENEX.Web.Models.Reports;

namespace BRARENEX.Web.Controllers
{
    /// <summary>
    /// The members the report pages call as inherited: who is signed in, the report filters, and the
    /// lists the billing dashboards show, read through the report, sold-plan and payment clients.
    /// </summary>
    public abstract partial class BaseController
    {
        /// <summary>The content type of the report files.</summary>
        protected const string GeneralCSV = "text/csv";

        /// <summary>The billing lists' periods (FilterId: its days back; 4: all).</summary>
        private static readonly int[] FilterDays = { 0, 30, 90, 365, 0 };

        /// <summary>The product the panel is installed as (the appSetting Product); the session keeps it for the pages that read it there.</summary>
        protected string ProductName => ConfigurationManager.AppSettings["Product"];

        protected override void Initialize(System.Web.Routing.RequestContext requestContext)
        {
            base.Initialize(requestContext);
            if (Session != null && Session[SessionKey.Product] == null)
            {
                Session[SessionKey.Product] = ProductName;
            }
        }

        /// <summary>The signed-in user's id under the names the report pages use.</summary>
        protected int UserId => CurrentUserId;

        protected int DefaultUserId => CurrentUserId;

        protected int PanelUserId => CurrentUserId;

        protected int UserGroupId => Convert.ToInt32(Session?[SessionKey.GroupId]);

        protected int UserRepresentativeType => Convert.ToInt32(Session?["RepresentativeType"]);

        protected int? timeDifference => Session?[SessionKey.TimeDifference] as int?;

        protected string LogoPath => ConfigurationManager.AppSettings["LogoPath"] ?? string.Empty;

        protected string WhiteLabelLogo => ConfigurationManager.AppSettings["WhiteLabelLogo"] ?? string.Empty;

        protected string ConnectAuthPortalDomain => ConfigurationManager.AppSettings["ConnectAuthPortalDomain"] ?? string.Empty;

        /// <summary>What a delete of the report pages sends.</summary>
        protected readonly Models.Shared.ServiceRequestModel serviceRequest = new Models.Shared.ServiceRequestModel();

        /// <summary>The entries of the signed-in user's menu the dashboards pick their links from; the panel keeps none by group.</summary>
        protected List<ReportMenuItemModel> MenuItems => new List<ReportMenuItemModel>();

        /// <summary>The time the report files are named after.</summary>
        protected string UtcToHubSpotTime()
        {
            return DateTime.UtcNow.ToString("yyyyMMddHHmmss");
        }

        /// <summary>The periods a billing list is filtered by.</summary>
        protected List<ReportsSearchFilterModel> GetFilters()
        {
            return new List<ReportsSearchFilterModel>
            {
                new ReportsSearchFilterModel { FilterId = 1, Name = "Last30Days" },
                new ReportsSearchFilterModel { FilterId = 2, Name = "Last90Days" },
                new ReportsSearchFilterModel { FilterId = 3, Name = "Last365Days" },
                new ReportsSearchFilterModel { FilterId = 4, Name = "All" }
            };
        }

        /// <summary>The periods the tax report is filtered by, the same for every kind of user.</summary>
        protected IEnumerable<ReportsSearchFilterModel> GetUserTaxReportFilters(UserType userType, int userId)
        {
            return GetFilters();
        }

        /// <summary>The filters of a dynamic report run: the parameter it is run with and the user.</summary>
        protected List<ReportsSearchFilterModel> AddReportFilters(ReportParameters parameter)
        {
            return new List<ReportsSearchFilterModel>
            {
                new ReportsSearchFilterModel { Key = "ParameterValue", Value = parameter.ParameterValue },
                new ReportsSearchFilterModel { Key = "UserId", Value = Convert.ToString(parameter.UserId) }
            };
        }

        /// <summary>Sets the search's dates from its first filter (a period back from today).</summary>
        private static void ApplyPeriod(ReportsSearchModel search)
        {
            var filterId = search.Filters?.Select(f => f.FilterId).FirstOrDefault() ?? 0;
            if (filterId <= 0 && search.FilterId > 0) filterId = search.FilterId;
            if (filterId > 0 && filterId < FilterDays.Length && FilterDays[filterId] > 0 && search.FromDate == null)
            {
                search.FromDate = DateTime.Today.AddDays(-FilterDays[filterId]);
            }
        }

        /// <summary>The customers' billing report of the search's period (invoiced, tax, paid, balance).</summary>
        protected BillingReportsModel GetAllDailyReportUsage(BillingReportSearchModel search)
        {
            ApplyPeriod(search);
            search.OwnerId = search.OwnerId > 0 ? search.OwnerId : search.FilterUserId;
            return new ReportServiceClient().GetBillingReport(search);
        }

        /// <summary>The users' tax of the search's period, one row a user.</summary>
        protected BillingStatsListModel GetAllTaxReport(UserTaxReportSearchModel search)
        {
            ApplyPeriod(search);
            var report = new ReportServiceClient().GetUserTaxReports(search);
            var rows = (report.UserTaxReports ?? new List<UserTaxReportModel>())
                .Select(x => new BillingStatsSummaryModel { UserId = x.UserId, BillingNameString = x.UserName, Value = x.TaxAmount, TaxPaidDate = x.ToDate }).ToList();
            return new BillingStatsListModel { Records = rows, TotalRecords = report.TotalRecords, Total = rows.Sum(x => x.Value), Search = search };
        }

        protected QuotaReportModel GetQuotaReport(ReportsSearchModel search)
        {
            return new ReportServiceClient().GetQuotaReport(new QuotaReportSearchModel { UserId = search.UserId, PageSize = search.PageSize, CurrentPage = search.CurrentPage });
        }

        /// <summary>What the user was invoiced by its owner, paid and owes.</summary>
        protected UserbillingStatsTowardOwnerModel GetUserBillingSummary(BillingStatsSearchModel search)
        {
            return new ReportServiceClient().GetUserbillingStatsTowardOwner(search.UserId);
        }

        /// <summary>What the owner invoiced its customers, was paid and is owed.</summary>
        protected OwnerbillingStatsTowardChildsModel GetVendorBillingSummary(BillingStatsSearchModel search)
        {
            return new ReportServiceClient().GetOwnerbillingStatsTowardsChild(search.UserId);
        }

        protected InvoiceStatsModel GetMyInvoices(BillingStatsSearchModel search)
        {
            return new ReportServiceClient().GetClientInvoiceStats(search.FilterUserId > 0 ? search.FilterUserId : search.UserId);
        }

        /// <summary>The customers that still owe, with what they owe.</summary>
        protected BillingStatsListModel GetPendingPaymentRequests(BillingReportSearchModel search)
        {
            var report = GetAllDailyReportUsage(search);
            return ToList(report.BillingReports.Where(x => x.Balance > 0).Select(x => new BillingStatsSummaryModel { UserId = x.UserId, BillingNameString = x.UserName, Value = x.Balance }), search);
        }

        /// <summary>The payments made to the signed-in user (of the search's customer when it names one).</summary>
        protected BillingStatsListModel GetRecentPaymentsByMe(BillingStatsSearchModel search)
        {
            var payments = new PaymentServiceClient().GetAllPayments(new PaymentSearchModel { UserId = search.UserId, PageSize = search.PageSize, CurrentPage = search.CurrentPage }, CurrentUserId);
            return ToList((payments.Payments ?? new List<PaymentModel>()).Select(x => new BillingStatsSummaryModel { UserId = x.UserId, BillingNameString = x.Status, Value = x.Amount, TaxPaidDate = x.Date }), search);
        }

        /// <summary>The plans sold to the user's customers, newest first.</summary>
        protected BillingStatsListModel GetIncomingSubscriptions(BillingReportSearchModel search)
        {
            return SoldPlans(new SoldPlanServiceClient().GetAllSoldPlans(new SoldPlanSearchModel { PageSize = search.PageSize }), search);
        }

        protected BillingStatsListModel GetSoldPlansByUser(BillingStatsSearchModel search)
        {
            return SoldPlans(new SoldPlanServiceClient().GetAllSoldPlans(new SoldPlanSearchModel { UserId = search.UserId, PageSize = search.PageSize }), search);
        }

        protected BillingStatsListModel GetPurchasedPlansByMe(BillingStatsSearchModel search)
        {
            return SoldPlans(new PurchasedPlanServiceClient().GetAllSoldPlans(new PurchasedPlanModel { UserId = CurrentUserId }), search);
        }

        /// <summary>The plans the signed-in user bought (its billing package).</summary>
        protected List<SoldPlanModel> MyCurrentBillingPackage()
        {
            return new PurchasedPlanServiceClient().GetAllSoldPlans(new PurchasedPlanModel { UserId = CurrentUserId })?.Data ?? new List<SoldPlanModel>();
        }

        private static BillingStatsListModel SoldPlans(SoldPlansModel plans, object search)
        {
            return ToList((plans?.Data ?? new List<SoldPlanModel>()).OrderByDescending(x => x.CreatedDate)
                .Select(x => new BillingStatsSummaryModel { UserId = x.UserId, BillingNameString = x.PlanName, Value = x.Price, TaxPaidDate = x.CreatedDate }), search);
        }

        private static BillingStatsListModel ToList(IEnumerable<BillingStatsSummaryModel> rows, object search)
        {
            var list = rows.ToList();
            return new BillingStatsListModel { Records = list, TotalRecords = list.Count, Total = list.Sum(x => x.Value), Search = search };
        }

        /// <summary>The payment gateways' transactions.</summary>
        protected Models.Gateway.GatewayTransactionsModel GetAllPGLogs()
        {
            return new PaymentServiceClient().GetAllGatewayTransactions(new Models.Gateway.GatewayTransactionsSearchModel { UserId = CurrentUserId });
        }

        /// <summary>The dynamic reports the panel holds.</summary>
        protected IEnumerable<DynamicReportsModel> GetDynamicReportList(int groupId, int userId, UserType userType)
        {
            return new ReportServiceClient().GetAllDynamicReports(new DynamicReportsSearchModel()).Reports;
        }

        protected DynamicReportResultModel GetDynamicReports(DynamicReportsSearchModel search)
        {
            return new ReportServiceClient().GetDynamicReport(search);
        }

        /// <summary>The result of an Exchange custom report.</summary>
        protected ExchangeGenericReportListModel SetCustomReportData(int reportId)
        {
            var report = new ReportServiceClient().CreateGenericReport(reportId);
            ViewBag.ReportName = report?.ReportName;
            return report;
        }

        protected MailboxStatsReportModel GetMailboxStatsReport(MailboxReportSearchModel search)
        {
            return new ReportServiceClient().GetExchangeServerMailboxStatsReport(search.ServerRoleId);
        }

        protected MailboxListingModel GetMailboxReport(MailboxReportSearchModel search)
        {
            var list = new ReportServiceClient().GetExchangeServerMailboxListReport(search);
            return new MailboxListingModel { Mailboxes = list.Mailboxes, TotalRecords = list.TotalRecords, Search = search };
        }

        protected InactiveUserListModel GetInActiveMailboxReport(InactiveUserListModel search)
        {
            var report = new ReportServiceClient().GetInActiveMailboxes(search.OrganizationName, search.Days);
            report.Days = search.Days;
            report.OrganizationName = search.OrganizationName;
            return report;
        }

        protected MessageTrackingListModel GetMessageTrackingReport(ExchangeMessageTrackingReportSearchModel search)
        {
            return new ReportServiceClient().GetMessageTrackingReport(search);
        }

        /// <summary>The code of the server the Azure spendings are read for: its id as the servers list keeps it.</summary>
        protected string GetSelectedServerCode(int serverId)
        {
            return Convert.ToString(serverId);
        }

        /// <summary>The Azure spendings less their credits; the panel records no Azure credit, so the items stay as they are.</summary>
        protected IEnumerable<AzureUsageModel> ApplyCreditAllocationToInvoiceItems(List<AzureUsageModel> items, int userId, bool isInvoice)
        {
            return items;
        }
    }
}
