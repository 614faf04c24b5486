/*
 * Serves the report pages of the web portal: quota, billing and tax reports, billing dashboards,
 * filter and dynamic reports, custom message-trace reports, usage and financial reports, and
 * message tracking. Each comes back as a full view, an AJAX grid or widget partial, JSON, or a CSV
 * or XML download. Most actions follow one pattern: read the caller's id and role from the
 * read-only session, adjust or replace the incoming search model, call one of the service clients
 * built in the constructor, and hand the result to a view. Filter lists posted by the browser are
 * matched against server-side lists by id before use. Downloads build every row in a MemoryStream
 * before returning the bytes.
 */
using BRARENEX.Common.Logging;
using BRARENEX.Web.Attributes.ActionFilter;
using BRARENEX.Web.Common.Constants;
using BRARENEX.Web.Common.Enums;
using BRARENEX.Web.Common.ServiceClients;
using BRARENEX.Web.Models.BillingConfig;
using BRARENEX.Web.Models.Exchange;
using BRARENEX.Web.Models.ExchangeServer;
using BRARENEX.Web.Models.Invoice;
using BRARENEX.Web.Models.Organizations;
using BRARENEX.Web.Models.Reports;
using InactiveUserListModel = BRARENEX.Web.Models.Reports.InactiveUserListModel;
using BRARENEX.Web.Models.Servers;
using BRARENEX.Web.Models.Shared;
using BRARENEX.Web.Models.User;
using Newtonsoft.Json;
using OrganizationSearchModel = BRARENEX.Web.Models.Organizations.OrganizationSearchModel;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Web;
using System.Web.Mvc;

namespace BRARENEX.Web.Controllers
{
    /// <summary>
    /// Read-only session state lets several requests from one browser session run at once instead
    /// of queuing on the session lock. The actions below read session keys but write none.
    /// </summary>
    [SessionState(System.Web.SessionState.SessionStateBehavior.ReadOnly)]
    public class ReportController : BaseController
    {
        #region Initialization

        /// <summary>
        /// Initializes a new instance of the <see cref="ReportController" /> class.
        /// </summary>
        public ReportController()
        {
            // Each controller instance builds its own set of service clients. The default MVC
            // factory creates one controller per request, so these clients live for a single
            // request.
            reportServiceClient = new ReportServiceClient();
            resourceServiceClient = new ResourceServiceClient();
            planServiceClient = new PlanServiceClient();
            paymentServiceClient = new PaymentServiceClient();
            invoicesServiceClient = new InvoicesServiceClient();
            soldPlanServiceClient = new SoldPlanServiceClient();
            purchasedPlanServiceClient = new PurchasedPlanServiceClient();
            usersServiceClient = new UsersServiceClient();
            microsoftAzureServiceClient = new MicrosoftAzureServiceClient();
            organizationClient = new OrganizationServiceClient();
            auditLogsServiceClient = new AuditLogsServiceClient();
        }

        #endregion

        #region Fields

        private readonly ReportServiceClient reportServiceClient;

        private readonly ResourceServiceClient resourceServiceClient;

        private readonly PlanServiceClient planServiceClient;

        private readonly PaymentServiceClient paymentServiceClient;

        private readonly InvoicesServiceClient invoicesServiceClient;

        private readonly SoldPlanServiceClient soldPlanServiceClient;

        private readonly PurchasedPlanServiceClient purchasedPlanServiceClient;

        private readonly UsersServiceClient usersServiceClient;

        private readonly MicrosoftAzureServiceClient microsoftAzureServiceClient;

        private readonly OrganizationServiceClient organizationClient;

        private readonly AuditLogsServiceClient auditLogsServiceClient;

        /// <summary>
        /// Static, so this one list object is shared by every request in the process.
        /// MessageTrackingReportIndex reads the first entry of its MessageDetails to fill the key
        /// name and user name on the page.
        /// </summary>
        private static MessageTrackingListModel messageTrackingList = new MessageTrackingListModel();

        #endregion

        #region QuotaReport

        /// <summary>
        /// Method to load quota report of selected user.
        /// </summary>
        /// <param name="userId">Contains user id.</param>
        /// <param name="userName">Contains User name.</param>
        [LayoutInjecter(Layouts.Detail)]
        public ActionResult GetQuotaReport(int userId, string userName, bool detailFlag = false)
        {
            // With no session the access checks are skipped and the view renders as is.
            if (Session != null)
            {
                int sessionUserId = Convert.ToInt32(Session[SessionKey.UserID]);
                string sessionUserTypeKey = Convert.ToString(Session[SessionKey.UserTypeKey]);

                // A missing or non-positive id means the caller's own quota. For example, session
                // user 7 calling with userId 0 is checked as user 7 and passes.
                if (userId <= 0)
                    userId = sessionUserId;

                // Vendors may open any user the users service says they manage. Every other role
                // may only open its own id, so session user 7 asking for userId 9 is redirected to
                // the QuotaPlan Detail page for user 7.
                if (sessionUserTypeKey.Equals(UserTypeKey.Vendor))
                {
                    bool hasAccess = usersServiceClient.HasAccessToManageUser(sessionUserId, userId);
                    if (!hasAccess)
                    {
                        return RedirectToAction("Detail", "QuotaPlan", new { userId = sessionUserId, detailFlag = false });
                    }
                }
                else
                {
                    if (sessionUserId != userId)
                    {
                        return RedirectToAction("Detail", "QuotaPlan", new { userId = sessionUserId, detailFlag = false });
                    }
                }
            }

            return View();
        }

        /// <summary>
        /// Plain entry page for the quota report section; no service call is made here.
        /// </summary>
        [LayoutInjecter(Layouts.Detail)]
        [HttpGet]
        public ActionResult QuotaReports()
        {
            return View();
        }

        #endregion

        #region BillingReports

        /// <summary>
        /// Method to load Reports for Vendor.
        /// </summary>
        [LayoutInjecter(Layouts.List)]
        public ActionResult Index()
        {
            // Plain users are sent straight to their invoice detail page. A missing type key falls
            // through to the vendor report view.
            if (Session != null)
            {
                if (Session[SessionKey.UserTypeKey] != null && Convert.ToString(Session[SessionKey.UserTypeKey]) == UserTypeKey.User)
                    return RedirectToAction(PageAction.Detail, PageController.Invoice);
            }
            return View();
        }

        /// <summary>
        /// Method to get list of Quota Report.
        /// </summary>
        /// <param name="reportSearchModel">Contains list search model.</param>
        /// <returns>It returns list of Quota Report.</returns>
        public PartialViewResult QuotaReportList(ReportsSearchModel reportSearchModel)
        {
            // The grid is always scoped to the logged-in user. The session id and name overwrite
            // whatever the posted model carried, and become 0 and empty text when the session
            // lacks them.
            if (Request.IsAjaxRequest())
            {
                int userId = 0;
                string userName = string.Empty;
                userId = !string.IsNullOrEmpty(Convert.ToString(Session[SessionKey.UserID])) ? Convert.ToInt32(Session[SessionKey.UserID]) : 0;
                userName = !string.IsNullOrEmpty(Convert.ToString(Session[SessionKey.Name])) ? Convert.ToString(Session[SessionKey.Name]) : string.Empty;
                reportSearchModel.UserId = userId;
                reportSearchModel.Name = userName;

                return PartialView(ViewConstants.GridPartial, GetQuotaReport(reportSearchModel));
            }
            else
            {
                // Non-AJAX requests get null, which MVC turns into an empty response; the grid
                // actions below use the same rule.
                return null;
            }
        }

        /// <summary>
        /// Method to load all high-level report of past XX days.
        /// </summary>
        [LayoutInjecter(Layouts.List)]
        public ActionResult BillingReport(BillingReportSearchModel user)
        {
            // For plain users with no posted user id, the id defaults to the session user. Other
            // roles keep what was posted.
            if (Session != null)
            {
                if (Convert.ToString(Session[SessionKey.UserTypeKey]) == UserTypeKey.User)
                {
                    int sessionUserId = Convert.ToInt32(Session[SessionKey.UserID]);
                    if (user.UserId <= 0)
                        user.UserId = sessionUserId;
                }
            }
            return View();
        }

        /// <summary>
        /// Method to get list of all high-level report summary.
        /// </summary>
        /// <param name="billingReportSearch">Contains list of billing report.</param>
        /// <returns>It returns list of billing report.</returns>
        public PartialViewResult BillingReportList(BillingReportSearchModel billingReportSearch)
        {
            // Posted filters are used only for their ids. Posting ids 1 and 3 keeps the
            // server-side GetFilters entries 1 and 3, with the server's names and settings, and
            // drops any id the server list does not contain.
            if (Request.IsAjaxRequest())
            {
                var filters = billingReportSearch.Filters.Select(i => i.FilterId).ToArray();
                billingReportSearch.Filters = GetFilters().Where(i => filters.Contains(i.FilterId)).ToList();

                return PartialView(ViewConstants.GridPartial, GetAllDailyReportUsage(billingReportSearch));
            }
            else
            {
                return null;
            }
        }

        #endregion

        #region UserInvoicesTaxReports

        /// <summary>
        /// Method to load tax report.
        /// </summary>
        [LayoutInjecter(Layouts.List)]
        public ActionResult UserTaxReportIndex(UserTaxReportSearchModel userTaxReportSearch)
        {
            // Same defaulting as BillingReport: a plain user with no posted user id is given the
            // session user id.
            if (Session != null)
            {
                if (Convert.ToString(Session[SessionKey.UserTypeKey]) == UserTypeKey.User)
                {
                    int sessionUserId = Convert.ToInt32(Session[SessionKey.UserID]);
                    if (userTaxReportSearch.UserId <= 0)
                        userTaxReportSearch.UserId = sessionUserId;
                }

            }
            return View();
        }


        public PartialViewResult UserTaxReportList(UserTaxReportSearchModel userTaxReportSearch)
        {
            // Keeps only the tax filters that are available for this user type and user and whose
            // ids were also posted. With available ids {1, 2, 3} and posted ids {2, 5}, only
            // filter 2 is left.
            if (Request.IsAjaxRequest())
            {
                userTaxReportSearch.Filters = GetUserTaxReportFilters(userTaxReportSearch.UserType, userTaxReportSearch.UserId).Where(i => userTaxReportSearch.Filters.Any(j => i.FilterId == j.FilterId)).ToList();
                return PartialView(ViewConstants.GridPartial, GetAllTaxReport(userTaxReportSearch));
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Method to load tax details of invoices.
        /// </summary>
        /// <param name="invoiceListSearch">It holds the reference of InvoiceSearchModel.</param>
        /// <returns>It returns the view of the InvoiceSearchModel.</returns>
        [LayoutInjecter(Layouts.List)]
        public ActionResult GetUserTaxDetails(InvoiceSearchModel invoiceListSearch)
        {
            // Administrators get UserId 0 and everyone else is pinned to their session user id.
            // Whenever a session exists, a posted UserId never reaches the view unchanged.
            if (Session != null)
            {
                invoiceListSearch.UserId = (Convert.ToString(Session[SessionKey.UserTypeKey]) == UserTypeKey.Administrator) ? 0 : Convert.ToInt32(Session[SessionKey.UserID]);
            }

            return View(invoiceListSearch);
        }

        /// <summary>
        /// Binds the item search model from the request and renders it with no service call.
        /// </summary>
        [LayoutInjecter(Layouts.Detail)]
        public ActionResult GetInvoiceItemTaxDetails(InvoiceItemTaxDetailModel searchModel)
        {
            return View(searchModel);
        }

        #endregion

        #region BillingStats

        [LayoutInjecter(Layouts.Detail)]
        public ActionResult BillingStats()
        {
            // Without a session user id, the view renders with no menu selected.
            if (Session != null && !string.IsNullOrEmpty(Convert.ToString(Session[SessionKey.UserID])))
            {
                int userId = Convert.ToInt32(Session[SessionKey.UserID]);
                var user = usersServiceClient.GetUserById(userId);
                if (user != null)
                {
                    // A group level of 0 leaves ViewBag.ActualMenu unset.
                    int levelId = usersServiceClient.GetUserGroupLevelById(user.GroupId);
                    if (levelId != 0)
                    {
                        // The quota usage menu entries for the user's level depend on the product.
                        // ExchangeSubscriptionHosting also requires the caption key
                        // QuotaUsageReport, Exchange uses its own menu enum, and any other product
                        // uses Menus.QuotaReport.
                        ViewBag.ActualMenu = (ProductName == ProductType.ExchangeSubscriptionHosting) ? this.MenuItems.Where(i => i.GroupId == levelId && i.ParentMenuId == (int)ExchangeServerMenus.QuotaUsageReport && i.CaptionKey.CaptionKey == "QuotaUsageReport") : (ProductName == ProductType.Exchange) ? this.MenuItems.Where(i => i.GroupId == levelId && i.ParentMenuId == (int)ExchangeMenus.QuotaUsageReport) : this.MenuItems.Where(i => i.GroupId == levelId && i.ParentMenuId == (int)Menus.QuotaReport);
                        // Any account that is not a plain User replaces that choice with the
                        // Reports menu of its level, picked by the same three-way product test.
                        if (user.TypeKey != UserTypeKey.User)
                        {
                            ViewBag.ActualMenu = (ProductName == ProductType.ExchangeSubscriptionHosting) ? this.MenuItems.Where(i => i.GroupId == levelId && i.ParentMenuId == (int)ExchangeServerMenus.Reports && i.CaptionKey.CaptionKey == "Reports") : (ProductName == ProductType.Exchange) ? this.MenuItems.Where(i => i.GroupId == levelId && i.ParentMenuId == (int)ExchangeMenus.Reports) : this.MenuItems.Where(i => i.GroupId == levelId && i.ParentMenuId == (int)Menus.Reports);
                        }
                    }
                }
            }

            return View();
        }

        [LayoutInjecter(Layouts.Detail)]
        public ActionResult UserBillingDashboard(BillingReportSearchModel billingReportSearch)
        {
            // userId ends up as the account whose figures the dashboard widgets show. Each widget
            // gets its own search model in ViewBag.
            int userId = 0;

            if (Session != null)
            {
                // ExchangeSubscriptionHosting gets the user stats dashboard type; every other
                // product uses the billing dashboard.
                ViewBag.DashboardType = ((ProductName == ProductType.ExchangeSubscriptionHosting) ? ConstantReportType.ExchangeServerUserStats : ConstantReportType.Billing);
                ViewBag.UserType = UserType.Customer;

                // Representatives with full access see install-wide figures. userId is 0 unless
                // the product is PanelBasedHostedSolution or WhiteLabel; in that case it is
                // PanelUserId for ExchangeSubscriptionHosting and DefaultUserId otherwise, so a
                // WhiteLabel install gets DefaultUserId.
                if (Session[SessionKey.UserTypeKey] != null && Representative.HasFullAccess(this.UserRepresentativeType))
                {
                    userId = billingReportSearch.UserId = ((ProductName != ProductType.PanelBasedHostedSolution) && (ProductName != ProductType.WhiteLabel)) ? 0 : ((ProductName == ProductType.ExchangeSubscriptionHosting) ? PanelUserId : DefaultUserId);
                    ViewBag.IsVendorInstall = false;
                    ViewBag.IsAdminInstall = true;

                    // Tax received uses FilterId 1 and the full list of tax filters available to
                    // the User type for this account.
                    ViewBag.TaxReceivedReport = new UserTaxReportSearchModel()
                    {
                        UserType = UserType.User,
                        FilterId = 1,
                        UserId = userId,
                        Filters = GetUserTaxReportFilters(UserType.User, userId).ToList()
                    };
                    // The payment widgets use different user types. Pending requests use User,
                    // received payments use Client with only server filter 1, and incoming
                    // subscriptions use Vendor with expiring days on and FilterId 2.
                    ViewBag.PendingPaymentsReport = new BillingReportSearchModel() { UserId = userId, UserType = UserType.User, IsPaymentRequests = false };
                    ViewBag.PaymentsReceivedReport = new BillingReportSearchModel() { UserId = userId, UserType = UserType.Client, Filters = GetFilters().Where(i => i.FilterId == 1).ToList() };
                    ViewBag.RecentPaymentsByMeReport = new BillingStatsSearchModel() { FilterId = 1, UserId = userId, UserType = UserType.User };
                    ViewBag.OutStandingSubscriptionReport = new BillingStatsSearchModel() { UserId = userId };
                    ViewBag.IncomingSubscriptionReport = new BillingReportSearchModel() { UserId = userId, UserType = UserType.Vendor, IsExpiringDays = true, FilterId = 2, Filters = GetFilters().Where(i => i.FilterId == 1).ToList() };
                }
                else
                {
                    // Other callers see the account posted in the search model, and a posted 0
                    // stays 0 for most widgets.
                    userId = Convert.ToInt32(billingReportSearch.UserId);
                    ViewBag.TaxReceivedReport = new UserTaxReportSearchModel() { UserType = UserType.Client, UserId = userId, FilterId = 1, Filters = GetUserTaxReportFilters(UserType.User, userId).ToList() };
                    ViewBag.PendingPaymentsReport = new BillingReportSearchModel() { UserId = userId, UserType = UserType.User, IsPaymentRequests = false };
                    ViewBag.PaymentsReceivedReport = new BillingReportSearchModel() { UserId = userId, UserType = UserType.Client, Filters = GetFilters().Where(i => i.FilterId == 1).ToList() };
                    // For RecentPaymentsByMe, a posted 0 becomes DefaultUserId for vendor sessions
                    // and stays 0 otherwise. OutStandingSubscriptionReport always swaps a posted 0
                    // for DefaultUserId in this branch.
                    ViewBag.RecentPaymentsByMeReport = new BillingStatsSearchModel() { FilterId = 1, UserType = UserType.User, UserId = (billingReportSearch.UserId == 0) ? (Convert.ToString(Session[SessionKey.UserTypeKey]) == UserTypeKey.Vendor) ? DefaultUserId : userId : userId };
                    ViewBag.OutStandingSubscriptionReport = new BillingStatsSearchModel() { UserId = (billingReportSearch.UserId == 0) ? DefaultUserId : userId };
                    ViewBag.IncomingSubscriptionReport = new BillingReportSearchModel() { UserId = userId, UserType = UserType.Vendor, IsExpiringDays = true, FilterId = 2, Filters = GetFilters().Where(i => i.FilterId == 1).ToList() };
                }

                // The current billing package is loaded for every dashboard that has a session.
                ViewBag.BillingPackage = MyCurrentBillingPackage();


                // White-label filter reports are listed only for a real plain-user account. They
                // are looked up by the session's user group, not by userId.
                if (userId > 0 && Session[SessionKey.UserTypeKey] != null && Convert.ToString(Session[SessionKey.UserTypeKey]) == UserTypeKey.User)
                {
                    ViewBag.WhiteLabelFilterReports = reportServiceClient.SelectReportQueriesByUserGroupId(Convert.ToInt32(Session[SessionKey.GroupId]), ReportKeyType.WhiteLabel).ToList();
                }
            }

            return View();
        }

        [LayoutInjecter(Layouts.Detail)]
        public ActionResult VendorBillingDashboard(int userId = 0)
        {
            if (Session != null)
            {
                // Dashboard type and user type follow the product. Exchange gets the Exchange
                // dashboard with Customer users, ExchangeSubscriptionHosting gets vendor stats
                // with User, and anything else gets billing with User.
                ViewBag.DashboardType = ((ProductName == ProductType.Exchange) ? ConstantReportType.Exchange : (ProductName == ProductType.ExchangeSubscriptionHosting) ? ConstantReportType.ExchangeServerVendorStats : ConstantReportType.Billing);
                ViewBag.UserType = ((ProductName == ProductType.Exchange) ? UserType.Customer : UserType.User);
                // Any non-positive id becomes 0 (no single account), except on
                // PanelBasedHostedSolution, where the session user's own id is used.
                if (userId <= 0 || (userId == 0 && Session[SessionKey.UserTypeKey] != null && Convert.ToString(Session[SessionKey.UserTypeKey]) == UserTypeKey.Vendor))
                {
                    userId = (ProductName != ProductType.PanelBasedHostedSolution) ? 0 : Convert.ToInt32(Session[SessionKey.UserID]);
                }
                ViewBag.IsVendorInstall = true;
                ViewBag.IsAdminInstall = false;
                // Tax, pending and received widgets use the Client user type, and incoming
                // subscriptions use Vendor. Only RecentPaymentsByMe and
                // OutStandingSubscriptionReport swap a 0 id for DefaultUserId; with userId 0 they
                // get DefaultUserId while the other widgets keep 0.
                ViewBag.TaxReceivedReport = new UserTaxReportSearchModel() { UserType = UserType.Client, UserId = userId, FilterId = 1, Filters = GetUserTaxReportFilters(UserType.Client, userId).ToList() };
                ViewBag.PendingPaymentsReport = new BillingReportSearchModel() { UserId = userId, UserType = UserType.Client, IsPaymentRequests = false };
                ViewBag.PaymentsReceivedReport = new BillingReportSearchModel() { UserId = userId, UserType = UserType.Client, Filters = GetFilters().Where(i => i.FilterId == 1).ToList() };
                ViewBag.RecentPaymentsByMeReport = new BillingStatsSearchModel() { FilterId = 1, UserId = (userId == 0) ? DefaultUserId : userId, UserType = UserType.Client };
                ViewBag.OutStandingSubscriptionReport = new BillingStatsSearchModel() { UserId = (userId == 0) ? DefaultUserId : userId };
                ViewBag.IncomingSubscriptionReport = new BillingReportSearchModel() { UserId = userId, UserType = UserType.Vendor, IsExpiringDays = true, FilterId = 2, Filters = GetFilters().Where(i => i.FilterId == 1).ToList() };
                // With a specific account, vendor sessions get white-label reports by their own
                // group id and other sessions get them by that account's user id. userId 0 gets no
                // list.
                if (userId != 0 && Session[SessionKey.UserTypeKey] != null && Convert.ToString(Session[SessionKey.UserTypeKey]) == UserTypeKey.Vendor)
                {
                    ViewBag.WhiteLabelFilterReports = reportServiceClient.SelectReportQueriesByUserGroupId(Convert.ToInt32(Session[SessionKey.GroupId]), ReportKeyType.WhiteLabel).ToList();
                }
                else if (userId != 0)
                {
                    ViewBag.WhiteLabelFilterReports = reportServiceClient.SelectReportQueriesByUserId(Convert.ToInt32(userId), ReportKeyType.WhiteLabel).ToList();
                }
                ViewBag.BillingPackage = MyCurrentBillingPackage();
            }

            return View();
        }

        /// <summary>
        /// Method to Get User Billing Summary.
        /// </summary>
        /// <returns>Return user summary billing data in partial view.</returns>
        public ActionResult UserBillingSummary(BillingStatsSearchModel billingStatsSearch)
        {
            // LongAccess is passed to the view only when the session holds a value for it, and
            // that value must convert to a boolean.
            if (Session != null)
            {
                if ((!string.IsNullOrEmpty(Convert.ToString(Session[SessionKey.LongAccess]))))
                {
                    ViewBag.IsLongAccess = Convert.ToBoolean(Session[SessionKey.LongAccess]);
                }
                // An unnamed PartialView renders the partial named after this action, with the
                // summary built from the posted search.
                return PartialView(GetUserBillingSummary(billingStatsSearch));
            }
            else
            {
                // Without a session, an empty summary model is rendered so the widget still draws.
                return PartialView("_UserBillingSummary", new BillingStatsSummaryModel());
            }
        }

        /// <summary>
        /// Method to Get Vendor Billing Summary.
        /// </summary>
        /// <returns>Return vendor summary billing data in partial view.</returns>
        public ActionResult VendorBillingSummary(BillingStatsSearchModel billingStatsSearch)
        {
            // Same flow as UserBillingSummary, using the vendor summary and its own empty
            // fallback.
            if (Session != null)
            {
                if (!string.IsNullOrEmpty(Convert.ToString(Session[SessionKey.LongAccess])))
                {
                    ViewBag.IsLongAccess = Convert.ToBoolean(Session[SessionKey.LongAccess]);
                }
                return PartialView(GetVendorBillingSummary(billingStatsSearch));
            }
            else
            {
                return PartialView("_VendorBillingSummary", new BillingStatsSummaryModel());
            }
        }

        /// <summary>
        /// Method to get list of Received Payments.
        /// </summary>
        /// <param name="billingStatsSearch">Contains billing stats search model.</param>
        /// <returns>It returns list of recieved payments.</returns>
        public ActionResult MyInvoiceStats(BillingStatsSearchModel billingStatsSearch)
        {
            // When a session exists, received payments are filtered to the session user through
            // FilterUserId, whatever the client posted.
            if (Request.IsAjaxRequest())
            {
                if (Session != null)
                {
                    billingStatsSearch.FilterUserId = Convert.ToInt32(Session[SessionKey.UserID]);
                }
                return PartialView("Dashboards/Widgets/_AmountReceived", GetMyInvoices(billingStatsSearch));
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Method to get list of Pending Payments.
        /// </summary>
        /// <returns>It returns list of Pending Payments.</returns>
        public ActionResult PendingPayments()
        {
            if (Request.IsAjaxRequest())
            {
                // The search model arrives as JSON text in the searchModel request field rather
                // than through model binding.
                var billingReportSearch = Newtonsoft.Json.JsonConvert.DeserializeObject<BillingReportSearchModel>(Request["searchModel"]);
                // Vendors see pending requests for whatever FilterUserId was posted. Every other
                // role with a session is narrowed to its own session user id.
                if (Session != null && Convert.ToString(Session[SessionKey.UserTypeKey]) != UserTypeKey.Vendor)
                {
                    billingReportSearch.FilterUserId = Convert.ToInt32(Session[SessionKey.UserID]);
                }
                return PartialView("Dashboards/Widgets/_AmountReceived", GetPendingPaymentRequests(billingReportSearch));
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Method to get list of Tax Received.
        /// </summary>
        /// <returns>It returns list of Tax Received.</returns>
        public ActionResult TaxReceived()
        {
            // This action does no AJAX check and passes the JSON search model to the tax report
            // exactly as posted.
            var searchModel = Newtonsoft.Json.JsonConvert.DeserializeObject<UserTaxReportSearchModel>(Request["searchModel"]);
            return PartialView("Dashboards/Widgets/_AmountReceived", GetAllTaxReport(searchModel));
        }

        /// <summary>
        /// Method to get list of Received Payments.
        /// </summary>
        /// <returns>It returns list of recieved payments.</returns>
        public ActionResult PaymentsReceived()
        {
            var searchModel = Newtonsoft.Json.JsonConvert.DeserializeObject<BillingReportSearchModel>(Request["searchModel"]);
            return PartialView("Dashboards/Widgets/_AmountReceived", this.GetAllDailyReportUsage(searchModel));
        }

        /// <summary>
        /// Method to get list of Total Outgoing Subscriptions.
        /// </summary>
        /// <returns>It returns list of Recent Orders.</returns>
        public ActionResult TotalOutgoingSubscriptions()
        {
            // PaymentsReceived, TaxReceived and this action all read their search model from the
            // searchModel JSON field.
            var searchModel = Newtonsoft.Json.JsonConvert.DeserializeObject<BillingReportSearchModel>(Request["searchModel"]);

            if (HttpContext.Session != null)
            {
                var userType = HttpContext.Session[SessionKey.UserTypeKey];
                // Administrators always see outgoing subscriptions for DefaultUserId, regardless
                // of the posted UserId.
                if (userType != null && userType.Equals(UserTypeKey.Administrator))
                {
                    searchModel.UserId = DefaultUserId;
                }
            }

            return PartialView("Dashboards/Widgets/_AmountReceived", GetIncomingSubscriptions(searchModel));
        }

        /// <summary>
        /// Method to get list of Recent Payments By Users.
        /// </summary>
        /// <returns>It returns list of Recent Payments By Users.</returns>
        public ActionResult RecentPaymentsByUsers(BillingReportSearchModel billingReportSearch)
        {
            // As in BillingReportList, posted filters are cut down to their ids and replaced by
            // the matching server-side filters. The three recent-activity widgets below share this
            // flow and differ only in the model the page posts.
            var filters = billingReportSearch.Filters.Select(i => i.FilterId).ToArray();
            billingReportSearch.Filters = GetFilters().Where(i => filters.Contains(i.FilterId)).ToList();

            return PartialView("Dashboards/Widgets/_AmountReceived", GetAllDailyReportUsage(billingReportSearch));
        }

        /// <summary>
        /// Method to get list of Recent User Invoices.
        /// </summary>
        /// <returns>It returns list of Recent User Invoices.</returns>
        public ActionResult RecentUserInvoices(BillingReportSearchModel billingReportSearch)
        {
            var filters = billingReportSearch.Filters.Select(i => i.FilterId).ToArray();
            billingReportSearch.Filters = GetFilters().Where(i => filters.Contains(i.FilterId)).ToList();

            return PartialView("Dashboards/Widgets/_AmountReceived", GetAllDailyReportUsage(billingReportSearch));
        }

        /// <summary>
        /// Method to get list of Recent Invoices Received By Me.
        /// </summary>
        /// <returns>It returns list of Recent Invoices Received By Me.</returns>
        public ActionResult RecentInvoicesReceivedByMe(BillingReportSearchModel billingReportSearch)
        {
            var filters = billingReportSearch.Filters.Select(i => i.FilterId).ToArray();
            billingReportSearch.Filters = GetFilters().Where(i => filters.Contains(i.FilterId)).ToList();

            return PartialView("Dashboards/Widgets/_AmountReceived", GetAllDailyReportUsage(billingReportSearch));
        }


        /// <summary>
        /// Method to get list of Recent Payments By Me.
        /// </summary>
        /// <returns>It returns list of Recent Payments By Me.</returns>
        public ActionResult RecentPaymentsByMe(BillingStatsSearchModel billingStatsSearch)
        {
            // The stats search model goes to the recent payments query unchanged.
            return PartialView("Dashboards/Widgets/_AmountReceived", GetRecentPaymentsByMe(billingStatsSearch));
        }

        /// <summary>
        /// Method to get list of Recent Sold Plans By User.
        /// </summary>
        /// <returns>It returns list of Recent Sold Plans By User.</returns>
        public ActionResult RecentSoldPlansByUser(BillingStatsSearchModel billingStatsSearch)
        {
            // Sold plans are queried with the posted stats model as is.
            return PartialView("Dashboards/Widgets/_AmountReceived", GetSoldPlansByUser(billingStatsSearch));
        }

        /// <summary>
        /// Method to get list of recent purchased plans by user.
        /// </summary>
        /// <returns>user summary billing data in partial view.</returns>
        public ActionResult RecentPurchasePlansByMe()
        {
            // Always queries with FilterId 1; nothing from the request is used.
            BillingStatsSearchModel searchModel = new BillingStatsSearchModel();
            searchModel.FilterId = 1;

            return PartialView("Dashboards/Widgets/_AmountReceived", GetPurchasedPlansByMe(searchModel));
        }

        #endregion

        #region BillingFilterReports

        [LayoutInjecter(Layouts.Detail)]
        [HttpGet]
        public ActionResult BillingFilterReportsIndex(int groupId = 0, string menuCaption = "")
        {
            // ReportGroup holds the white-label logo URL, built as ApiUrl + "/Image" + LogoPath +
            // "/" + logo name.
            ViewBag.ReportGroup = AppUrlConstant.ApiUrl + "/Image" + LogoPath + "/" + this.WhiteLabelLogo;
            ViewBag.MenuName = "1";
            // The caption is URL-decoded once more for display, while the icon lookup receives the
            // caption as bound. An empty caption gives empty text for both.
            ViewBag.MenuCaption = (!string.IsNullOrEmpty(menuCaption)) ? HttpUtility.UrlDecode(menuCaption) : string.Empty;
            ViewBag.MenuIcon = (!string.IsNullOrEmpty(menuCaption)) ? new CommonController().GetMenuIcon(menuCaption) : string.Empty;

            return View();
        }

        /// <summary>
        /// Method to get list of billing filter reports.
        /// </summary>
        /// <param name="groupId">Contains user group id.</param>
        /// <param name="groupName">Contains user group name.</param>
        /// <returns>It returns list of billing filter reports.</returns>
        public ActionResult BillingFilterReports(int groupId, string groupName = "")
        {
            if (Request.IsAjaxRequest())
            {
                // ExchangeSubscriptionHosting installs list the group's ExchangeBilling filter
                // reports; every other product lists Billing ones.
                var customerFilterReports = reportServiceClient.SelectReportQueriesByUserGroupId(groupId, (ProductName == ProductType.ExchangeSubscriptionHosting) ? ReportKeyType.ExchangeBilling : ReportKeyType.Billing).ToList();

                // Partners with no configured reports get one active placeholder row named after
                // groupName, so their grid shows an entry instead of none.
                if (Representative.IsPartner(this.UserRepresentativeType))
                {
                    if (customerFilterReports.Count <= 0)
                    {
                        customerFilterReports.Add(new BillingFilterReportModel() { ReportActionName = groupName, ReportControllerName = string.Empty, IsActive = true });
                    }
                }
                return PartialView(ViewConstants.GridPartial, customerFilterReports);
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Method to load the form to add a customer filter report.
        /// </summary>
        /// <param name="grouptId">Contains customer group id.</param>
        /// <param name="userId">Contains customer user id.</param>
        [LayoutInjecter(Layouts.Detail)]
        public ActionResult AddCustomerFilterReport(int grouptId, int userId)
        {
            // Only the group and user ids are handed to the form; the report fields start empty.
            ViewBag.CustomerGroupId = grouptId;
            ViewBag.CustomerUserId = userId;
            return View();
        }

        /// <summary>
        /// Method to save a customer filter report.
        /// </summary>
        /// <param name="user">Contains the filter report model.</param>
        [LayoutInjecter(Layouts.Detail)]
        [HttpPost]
        public ActionResult SetCustomerFilterReport(AddBillingFilterReportModel user)
        {
            ViewBag.CustomerGroupId = user.GroupId;
            ViewBag.CustomerUserId = user.UserId;
            // Checkbox-style fields are read straight from the request. A missing value counts as
            // false, and a present value must be "true" or "false", or Convert.ToBoolean throws.
            user.Status = HttpContext.Request["ddlPluginStatus"] != null && Convert.ToBoolean(HttpContext.Request["ddlPluginStatus"]);
            if (Session != null)
                user.CreatedBy = Convert.ToInt32(Session[SessionKey.UserID]);

            // Each role flag is stored as 1 or 0; FilterReport_Vendor=true gives HasVendorAccess
            // 1, and an absent field gives 0.
            user.HasAdministratorAccess = Convert.ToInt32(HttpContext.Request["FilterReport_Administrator"] != null && Convert.ToBoolean(HttpContext.Request["FilterReport_Administrator"]));
            user.HasVendorAccess = Convert.ToInt32(HttpContext.Request["FilterReport_Vendor"] != null && Convert.ToBoolean(HttpContext.Request["FilterReport_Vendor"]));
            user.HasUserAccess = Convert.ToInt32(HttpContext.Request["FilterReport_User"] != null && Convert.ToBoolean(HttpContext.Request["FilterReport_User"]));
            user.HasClientAccess = Convert.ToInt32(HttpContext.Request["FilterReport_Client"] != null && Convert.ToBoolean(HttpContext.Request["FilterReport_Client"]));

            int ord;
            if (int.TryParse(HttpContext.Request["FilterReport_User"], out ord))
            {
                user.Ord = ord;
            }
            // Filter reports are saved with Ord as their ascending sort key.
            user.SortExpression = "Ord";
            user.SortDirection = "asc";

            // A result of 0 is treated as a duplicate: the form is shown again with the
            // DuplicateReport error and the posted values.
            int result = reportServiceClient.InsertBillingReportFilterConfiterSets(user);
            if (result == 0)
            {
                ModelState.AddModelError("DuplicateReport", MessageConstant.DuplicateReportFilter);
                return View("AddCustomerFilterReport", user);
            }
            else
            {
                // A new report (ReportId 0) returns to the vendor role editor on the filter report
                // tab. An existing report returns to its own filter report edit page with its
                // group and user.
                if (user.ReportId == 0)
                {
                    return RedirectToAction("EditRole", "Vendor", new { id = user.UserId, tabType = TabType.FilterReport });
                }
                return RedirectToAction("EditFilterReport", "Vendor", new { id = user.ReportId, tabType = TabType.FilterReport, groupId = user.GroupId, userId = user.UserId });
            }
        }

        [LayoutInjecter(Layouts.Detail)]
        public ActionResult ExchangeServerUsageReport()
        {
            if (Session != null)
            {
                // Customer users are shown, and the full organization list for FilterId 3 is
                // fetched once and then narrowed by role.
                ViewBag.UserType = UserType.Customer;
                int sessionUserId = Convert.ToInt32(Session[SessionKey.UserID]);
                string sessionUserTypeKey = Convert.ToString(Session[SessionKey.UserTypeKey]);
                bool isAdmin = sessionUserTypeKey.Equals(UserTypeKey.Administrator);
                var organizations = organizationClient.SelectAllOrganizations(new OrganizationSearchModel() { FilterId = 3 });
                // Non-admins keep only the organizations they own. If none are left, a placeholder
                // with key -1 is added and isClientVendor is set. If exactly two remain and one is
                // real, every -1 entry is removed.
                if (!isAdmin)
                {
                    organizations = organizations.Where(o => o.UserKey == sessionUserId).ToList();
                    if (organizations != null)
                    {
                        if ((organizations.Count == 0))
                        {
                            organizations.Add(new OrganizationModel() { OrganizationKey = -1, Name = "View Exchange report", UserKey = sessionUserId });
                            ViewBag.isClientVendor = true;
                        }
                        else if ((organizations.Count == 2) && organizations.Any(i => i.OrganizationKey != -1))
                        {
                            organizations = organizations.Where(i => i.OrganizationKey != -1).ToList();
                        }
                    }
                }
                else
                {
                    // Administrators see only organizations without ServerKeys.
                    organizations = organizations.Where(o => string.IsNullOrEmpty(o.ServerKeys)).ToList();
                }

                // An empty list sends the caller to the server settings page instead of this
                // report.
                if ((organizations != null) && (organizations.Count > 0))
                {
                    ViewBag.OrganizationsCount = organizations.Count;
                    if (isAdmin)
                    {
                        // The vendor condition is passed to the users service as a query fragment
                        // appended to its own filter. Page 1 with page size int.MaxValue - 1
                        // fetches every vendor in one page.
                        string UserTypeKeyQuery = string.Format("&& u.TypeKey == \"{0}\"", UserTypeKey.Vendor);
                        var users = usersServiceClient.SelectUsers(new UserListSearchModal() { FilterId = 3, SortExpression = "Name", SortDirection = "ASC", PageSize = int.MaxValue - 1, PageNo = 1, FilterKey = UserTypeKeyQuery, OrderBy = string.Empty });
                        // Vendor view data is set only when at least one user came back.
                        if ((users != null) && (users.Select(i => i.UserId).Count() > 0))
                        {
                            ViewBag.VendorUsers = users;
                            ViewBag.VendorEmail = users.Select(i => i.Email);
                            ViewBag.VendorUsersCount = users.Count;
                        }
                        // Administrators also get the auto-complete organization list used to pick
                        // customers.
                        ViewBag.Customers = organizationClient.SelectAllAutoCompleteOrganizations(new OrganizationSearchModel() { FilterId = 3 });
                    }
                    ViewBag.Organizations = organizations;

                }
                else
                {
                    return RedirectToAction(PageAction.GetServerSettings, PageController.Common);
                }
            }
            return View();
        }

        public ActionResult ExchangeServerMailboxStatsReport(MailboxReportSearchModel search)
        {
            if (Request.IsAjaxRequest())
            {
                // Mailbox stats for the posted search are rendered in the stats widget.
                return PartialView("Common/Widgets/_ExchangeServerMailboxStats", GetMailboxStatsReport(search));
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Method to load mailbox list report of all users.
        /// </summary>
        [LayoutInjecter(Layouts.List)]
        public ActionResult ExchangeServerMailboxListReportIndex(int serverRoleId, string serverName)
        {
            ViewBag.ServerName = serverName;
            // The role id is cast to ExchangeServerRole and lowercased for the view. An id with no
            // enum member becomes its digits as text.
            ViewBag.ServerRole = ((ExchangeServerRole)serverRoleId).ToString().ToLower();
            ViewBag.UserType = UserType.Customer;
            return View();
        }

        public ActionResult ExchangeServerMailboxListReport(MailboxReportSearchModel search)
        {
            // Unlike the other grids, this one renders for AJAX and non-AJAX requests alike.
            MailboxListingModel model = GetMailboxReport(search);
            return PartialView(ViewConstants.GridPartial, model);
        }

        [LayoutInjecter(Layouts.Detail)]
        public ActionResult AddExchangeCustomReport(int reportId = 0)
        {
            // A new report starts active. With a positive reportId, the stored report replaces
            // this default entirely.
            ExchangeCustomReportModel _model = new ExchangeCustomReportModel();
            _model.IsActive = true;

            if (reportId > 0)
            {
                _model = reportServiceClient.SelectExchangeCustomReports(reportId);
                // For ApiType 1 the stored Parameters text is a JSON object, and each key that is
                // present fills its form field. MessageTraceId goes to CampaignIdentifier,
                // Recipient goes to SenderEmail, and the other keys go to fields of the same name.
                if (_model != null && _model.MailboxStats != null && _model.MailboxStats.ApiType == 1)
                {
                    var inputParameters = JObject.Parse(_model.MailboxStats.Parameters);
                    if (inputParameters["CampaignName"] != null)
                    {
                        _model.CampaignName = inputParameters["CampaignName"].ToString();
                    }
                    if (inputParameters["MessageTraceId"] != null)
                    {
                        _model.CampaignIdentifier = inputParameters["MessageTraceId"].ToString();
                    }
                    if (inputParameters["Recipient"] != null)
                    {
                        _model.SenderEmail = inputParameters["Recipient"].ToString();
                    }
                    if (inputParameters["StartDate"] != null)
                    {
                        _model.StartDate = inputParameters["StartDate"].ToString();
                    }
                    if (inputParameters["EndDate"] != null)
                    {
                        _model.EndDate = inputParameters["EndDate"].ToString();
                    }
                }
            }

            // ActionState selects the dynamic reports menu from either the Exchange or the
            // ExchangeServer menu set.
            ViewBag.ActionState = ProductName == ProductType.Exchange ? ((int)ExchangeMenus.DynamicReports) : ((int)ExchangeServerMenus.DynamicReports);

            return View(_model);
        }

        [LayoutInjecter(Layouts.Detail)]
        [HttpPost]
        public ActionResult SaveExchangeCustomReport(ExchangeCustomReportModel exgReportModel, FormCollection inputData)
        {
            // On Exchange, with no owner posted, the owner is looked up by plugin user. A UserName
            // of "user" or "vendor" maps to the matching ApiCallUserNames value and any other name
            // is used as typed. An unparsable PluginScriptUserKey counts as 0. The report gets the
            // found user's id only when that id is positive.
            if (ProductName == ProductType.Exchange)
            {
                if (exgReportModel.UserKey <= 0)
                {
                    string userName = inputData["UserName"];
                    int pluginScriptUserKey = 0;
                    if (!string.IsNullOrEmpty(userName))
                    {
                        if (userName == "user")
                        {
                            userName = ApiCallUserNames.User;
                        }
                        else if (userName == "vendor")
                        {
                            userName = ApiCallUserNames.Vendor;
                        }
                        int.TryParse(inputData["PluginScriptUserKey"], out pluginScriptUserKey);
                        var pluginUserData = usersServiceClient.GetUserByPluginUserName(userName, pluginScriptUserKey);
                        if (pluginUserData != null && pluginUserData.UserId > 0)
                        {
                            exgReportModel.UserKey = pluginUserData.UserId;
                        }
                    }
                }

            }
            else
            {
                // On other products the report belongs to the session user, overriding any posted
                // UserKey.
                if ((Session != null) && (Session[SessionKey.UserID] != null))
                {
                    exgReportModel.UserKey = Convert.ToInt32(Session[SessionKey.UserID]);
                }
            }

            // Every saved custom report is stored as a MessageTraceApis report shown as a table.
            exgReportModel.ReportGroupName = ReportGroups.MessageTraceApis;
            exgReportModel.ReportViewType = ReportViewType.TABLE;
            // Each non-empty text field goes through HtmlSanitization before saving. Null or empty
            // fields are stored unchanged.
            if (exgReportModel.SQLQuery != null && exgReportModel.SQLQuery.Length != 0)
            {
                exgReportModel.SQLQuery = HtmlSanitization.GetHtmlSanitization(exgReportModel.SQLQuery);
            }
            if (exgReportModel.CampaignName != null && exgReportModel.CampaignName.Length != 0)
            {
                exgReportModel.CampaignName = HtmlSanitization.GetHtmlSanitization(exgReportModel.CampaignName);
            }
            if (exgReportModel.CustomerEmail != null && exgReportModel.CustomerEmail.Length != 0)
            {
                exgReportModel.CustomerEmail = HtmlSanitization.GetHtmlSanitization(exgReportModel.CustomerEmail);
            }
            if (exgReportModel.CustomerName != null && exgReportModel.CustomerName.Length != 0)
            {
                exgReportModel.CustomerName = HtmlSanitization.GetHtmlSanitization(exgReportModel.CustomerName);
            }
            if (exgReportModel.NoOfDays != null && exgReportModel.NoOfDays.Length != 0)
            {
                exgReportModel.NoOfDays = HtmlSanitization.GetHtmlSanitization(exgReportModel.NoOfDays);
            }
            if (exgReportModel.ReportName != null && exgReportModel.ReportName.Length != 0)
            {
                exgReportModel.ReportName = HtmlSanitization.GetHtmlSanitization(exgReportModel.ReportName);
            }
            if (exgReportModel.SenderEmail != null && exgReportModel.SenderEmail.Length != 0)
            {
                exgReportModel.SenderEmail = HtmlSanitization.GetHtmlSanitization(exgReportModel.SenderEmail);
            }
            if (exgReportModel.DaysToCheckStatus != null && exgReportModel.DaysToCheckStatus.Length != 0)
            {
                exgReportModel.DaysToCheckStatus = HtmlSanitization.GetHtmlSanitization(exgReportModel.DaysToCheckStatus);
            }
            if (exgReportModel.InactiveDays != null && exgReportModel.InactiveDays.Length != 0)
            {
                exgReportModel.InactiveDays = HtmlSanitization.GetHtmlSanitization(exgReportModel.InactiveDays);
            }
            if (exgReportModel.NoOfCalls != null && exgReportModel.NoOfCalls.Length != 0)
            {
                exgReportModel.NoOfCalls = HtmlSanitization.GetHtmlSanitization(exgReportModel.NoOfCalls);
            }
            // A positive id means the insert succeeded and leads to the list. Otherwise the add
            // view is shown again without the posted model.
            var reportId = reportServiceClient.InsertExchangeCustomReports(exgReportModel);
            if (reportId > 0)
            {
                return RedirectToAction("ExchangeCustomReportIndex");
            }
            else
            {
                return View("AddExchangeCustomReport");
            }
        }


        [LayoutInjecter(Layouts.List)]
        public ActionResult ExchangeCustomReportIndex()
        {
            // ActionState tells the list view whether it runs in administrator mode (Exchange) or
            // user mode (other products).
            if (ProductName == ProductType.Exchange)
            {
                ViewBag.ActionState = (int)ExchangeCustomReportState.Administrator;
            }
            else
            {
                ViewBag.ActionState = (int)ExchangeCustomReportState.User;
            }
            return View();
        }

        public PartialViewResult ListExchangeCustomReports(ExchangeCustomReportSearchModel customeReportSearch)
        {
            // On Exchange, the search is tagged with the session user and an administrator flag.
            // The page size always comes from the ReportGridPageSize setting, which must be an
            // integer.
            if (Session != null && ProductName == ProductType.Exchange)
            {
                customeReportSearch.CurrentUserId = Convert.ToInt32(Session[SessionKey.UserID]);
                customeReportSearch.IsAdmin = Session[SessionKey.UserTypeKey].Equals(UserTypeKey.Administrator);
            }
            customeReportSearch.PageSize = Convert.ToInt32(ConfigurationKeys.Get("ReportGridPageSize"));

            var customReportList = reportServiceClient.SelectAllExchangeCustomReports(customeReportSearch);
            // Metrics is reset before the two parallel tasks. One task rewrites the models and the
            // other fills Metrics, and both have finished when Parallel.Invoke returns.
            customReportList.Metrics = new List<ExchangeCustomReportModel>();
            Parallel.Invoke(() =>
            {
                if (customReportList.Models != null && customReportList.Models.Count > 0)
                {
                    customReportList.Models.ForEach(r =>
                    {
                        // The nullable dates are cleared first, so only StartEnd reports carry
                        // them afterwards.
                        r.NullableStartDate = null;
                        r.NullableEndDate = null;

                        if ((r.MailboxStats != null) && (r.MailboxStats.ApiType == (short)EchangeReportApiType.StartEnd))
                        {
                            // StartDate and EndDate are shifted by timeDifference minutes (0 when
                            // unset) and the shifted text is parsed back into the nullable date. A
                            // start of 10:00 with timeDifference 90 shows as 11:30.
                            var inputParameters = JObject.Parse(r.MailboxStats.Parameters);
                            if (inputParameters["CampaignName"] != null)
                            {
                                r.CampaignName = inputParameters["CampaignName"].ToString();
                            }
                            if (inputParameters["MessageTraceId"] != null)
                            {
                                r.CampaignIdentifier = inputParameters["MessageTraceId"].ToString();
                            }
                            if (inputParameters["Recipient"] != null)
                            {
                                r.SenderEmail = inputParameters["Recipient"].ToString();
                            }
                            if (inputParameters["StartDate"] != null)
                            {
                                var date = DateTime.Parse(Convert.ToString(inputParameters["StartDate"])).AddMinutes(timeDifference.GetValueOrDefault(0)).ToString();
                                r.StartDate = date;
                                r.NullableStartDate = DateTime.Parse(date);
                            }

                            if (inputParameters["EndDate"] != null)
                            {
                                var date = DateTime.Parse(Convert.ToString(inputParameters["EndDate"])).AddMinutes(timeDifference.GetValueOrDefault(0)).ToString();
                                r.EndDate = date;
                                r.NullableEndDate = DateTime.Parse(date);
                            }

                            // MessageId is read after MessageTraceId, so when both are present
                            // CampaignIdentifier ends up holding MessageId.
                            if (inputParameters["MessageId"] != null)
                            {
                                r.CampaignIdentifier = inputParameters["MessageId"].ToString();
                            }
                        }
                    });
                }
            },
            () =>
            {
                // The first metric always reports DaysToCheckStatus in days. A second entry
                // carries the admin setting's Integer value when the session user has admin
                // settings.
                customReportList.Metrics.Add(new ExchangeCustomReportModel
                {
                    MetricKey = "DaysToCheckStatus",
                    MetricsUnit = "Days"
                });

                if (Session != null)
                {
                    var adminSettings = usersServiceClient.GetAdminSettings(Convert.ToInt32(Session[SessionKey.UserID]));
                    if (adminSettings != null)
                    {
                        customReportList.Metrics.Add(new ExchangeCustomReportModel
                        {
                            MetricKey = "DaysToCheckStatus",
                            MetricsUnit = Convert.ToString(adminSettings.Integer)
                        });
                    }
                }
            });

            // The list is fully built even for non-AJAX requests, which still receive null.
            if (Request.IsAjaxRequest())
            {
                return PartialView(ViewConstants.GridPartial, customReportList);
            }
            else
            {
                return null;
            }
        }

        [LayoutInjecter(Layouts.List)]
        public ActionResult GenerateCustomReport(int reportId)
        {
            // The same helper feeds this full page, where its result is discarded, and the grid
            // partial in CustomReportList.
            SetCustomReportData(reportId);
            ViewBag.ActionState = ProductName == ProductType.Exchange ? ((int)ExchangeMenus.DynamicReports) : ((int)ExchangeServerMenus.DynamicReports);
            return View("CustomReport");
        }

        public ActionResult CustomReportList(int reportId)
        {
            if (Request.IsAjaxRequest())
            {
                return PartialView(ViewConstants.GridPartial, SetCustomReportData(reportId));
            }
            else
            {
                return null;
            }
        }

        public ActionResult DeleteCustomReport(int reportId)
        {
            if (Request.IsAjaxRequest())
            {
                // serviceRequest carries the report id to the delete call, and the returned text
                // is not inspected. The caller is then sent to the list page that matches the
                // product.
                serviceRequest.RequestObj = reportId;
                string response = reportServiceClient.DeleteExchangeCustomReport(serviceRequest);
                if (ProductName == ProductType.Exchange)
                {
                    return RedirectToAction("ExchangeCustomReportIndex");
                }
                else
                {
                    return RedirectToAction("DyanmicReportIndex", new { groupId = this.UserGroupId, menuCaption = string.Empty });
                }
            }
            else
            {
                return null;
            }
        }

        public FileContentResult DownloadCSV(int reportId)
        {
            // The report is loaded by id, its data is fetched through GetAsyncCustomReportModel,
            // and its name becomes the file name stem.
            var _model = reportServiceClient.SelectExchangeCustomReports(reportId);
            string fileName = _model.ReportName;

            IEnumerable<ExchangeCustomReportModel> customReportList = null;
            customReportList = reportServiceClient.GetAsyncCustomReportModel(_model);

            var record = new MemoryStream();

            // Rows, and even the header, are written only for Exchange reports of the
            // TRACKINGEVENTS data type. Any other report downloads a zero-byte CSV.
            if (ProductName == ProductType.Exchange && (_model.ReportDataType == ReportDataType.TRACKINGEVENTS))
            {
                using (var csvfile = new CsvFileWriter(record))
                {
                    List<string> columnNames = new List<string>()
                        {
                            ConstantResources.Date,
                            ConstantResources.Recipient,
                            ConstantResources.MessageSubject,
                            ConstantResources.Status
                        };
                    csvfile.WriteRow(columnNames);

                    foreach (var result in customReportList)
                    {
                        // Cells come from fixed metric positions: 7 for the date, 1 for the
                        // recipient and 5 for the subject, so each result needs at least eight
                        // metrics. When retries exist the status gets " #n" appended, so a status
                        // with 3 retries is written as the status text followed by " #3".
                        List<string> _metrics = new List<string>()
                            {
                                (result.Metrics[7].MetricsValue),
                                (result.Metrics[1].MetricsValue),
                                (result.Metrics[5].MetricsValue),
                                (result.MailboxStats.RetryAttempts==null) || (result.MailboxStats.RetryAttempts==0) ? result.Status : string.Format("{0} #{1}",result.Status,result.MailboxStats.RetryAttempts.ToString())
                            };
                        if (_metrics != null)
                        {
                            csvfile.WriteRow(_metrics);
                        }
                    }
                }
            }

            // The file name is FileNameFormat.TraceReport filled with the report name and a
            // formatted current time.
            return File(record.ToArray(), GeneralCSV, string.Format(FileNameFormat.TraceReport, fileName, UtcToHubSpotTime()));
        }

        public ActionResult DownloadXML(int reportId)
        {
            var _model = reportServiceClient.SelectExchangeCustomReports(reportId);
            string fileName = _model.ReportName;
            IEnumerable<ExchangeCustomReportModel> customReportList = null;

            customReportList = reportServiceClient.GetAsyncCustomReportModel(_model);


            string xmlresult;
            using (var xmlWriter = new StringWriter())
            {
                // The whole result list is XML-serialized to a string first and then encoded as
                // UTF-8 bytes.
                new System.Xml.Serialization.XmlSerializer(typeof(List<ExchangeCustomReportModel>)).Serialize(xmlWriter, customReportList.ToList());
                xmlresult = xmlWriter.ToString();
            }

            MemoryStream xmlStream = new MemoryStream();
            byte[] bytes = new UTF8Encoding().GetBytes(xmlresult);
            xmlStream.Write(bytes, 0, bytes.Length);
            // The stream is rewound so FileStreamResult sends it from the first byte rather than
            // from where writing stopped.
            xmlStream.Position = 0;

            return new FileStreamResult(xmlStream, "text/xml")
            {
                FileDownloadName = string.Format(FileNameFormat.TraceReport, fileName, UtcToHubSpotTime())
            };
        }

        private string GetUserTypeName(int userType)
        {
            // User and Vendor get fixed display names. Other values use the enum member name, and
            // a number with no member gives its digits.
            UserType type = (UserType)userType;
            if (type == UserType.User) return "User";
            if (type == UserType.Vendor) return "Vendor";
            return type.ToString();
        }

        private string GetCalculationTypeName(int calculationType)
        {
            // Amount and TotalUsers get fixed labels, the second with a space ("Total Users").
            // Other values use the enum name or the bare number.
            ReportCulculationBy culculationType = (ReportCulculationBy)calculationType;
            if (culculationType == ReportCulculationBy.Amount) return "Amount";
            if (culculationType == ReportCulculationBy.TotalUsers) return "Total Users";
            return culculationType.ToString();
        }
        #endregion

        #region DynamicReports

        [LayoutInjecter(Layouts.Detail)]
        [HttpGet]
        public ActionResult DyanmicReportIndex(int groupId, string menuCaption = "")
        {
            // Same header setup as BillingFilterReportsIndex: logo URL, menu caption and menu
            // icon.
            ViewBag.ReportGroup = AppUrlConstant.ApiUrl + "/Image" + LogoPath + "/" + this.WhiteLabelLogo;
            ViewBag.MenuName = "1";
            ViewBag.MenuCaption = (!string.IsNullOrEmpty(menuCaption)) ? HttpUtility.UrlDecode(menuCaption) : string.Empty;
            ViewBag.MenuIcon = (!string.IsNullOrEmpty(menuCaption)) ? new CommonController().GetMenuIcon(menuCaption) : string.Empty;

            // The inactive-users caption is sent to the inactive mailbox report page instead of
            // the generic dynamic reports view.
            if (menuCaption.Equals(ExRouteConstants.INACTIVEUSERREPORTS))
            {
                return RedirectToAction("InActiveMailboxReportIndex");
            }

            return View();
        }

        /// <summary>
        /// Method to get list of dynamic reports.
        /// </summary>
        /// <param name="groupId">Contains user group id.</param>
        /// <param name="reportGroup">Contains report group name.</param>
        /// <returns>It returns list of dynamic reports.</returns>
        public ActionResult DynamicReports(int groupId, string reportGroup = "")
        {
            if (Request.IsAjaxRequest())
            {
                IList<DynamicReportsModel> customReports = null;
                // On Exchange sessions, an empty reportGroup or an administrator gets only active
                // reports, while other callers get every report in that group, active or not.
                // Other products get all reports unfiltered.
                if (HttpContext.Session != null && HttpContext.Session[SessionKey.Product].Equals(ProductType.Exchange))
                {
                    if (string.IsNullOrEmpty(reportGroup) || HttpContext.Session[SessionKey.UserTypeKey].Equals(UserTypeKey.Administrator))
                    {
                        customReports = GetDynamicReportList(groupId, 0, UserType.None).Where(x => x.IsActive).ToList();
                    }
                    else
                    {
                        customReports = GetDynamicReportList(groupId, 0, UserType.None).Where(x => x.ReportGroup.Equals(reportGroup)).ToList();
                    }
                }
                else
                {
                    customReports = GetDynamicReportList(groupId, 0, UserType.None).ToList();
                }
                return PartialView(ViewConstants.GridPartial, customReports);
            }
            else
            {
                return null;
            }
        }

        [LayoutInjecter(Layouts.List)]
        public ActionResult ReportIndex(string dynamicReportName, int reportId, int groupId = 0, string reportGroup = "")
        {
            ViewBag.ReportName = dynamicReportName;
            ViewBag.ReportId = reportId;
            // BranchReportId from app settings doubles as the filter id; a missing setting
            // converts to 0.
            int branchReportId = Convert.ToInt32(ConfigurationManager.AppSettings["BranchReportId"]);

            // The parameters describe the session user. Without a session, the user type defaults
            // to "clnt" and the session user id to 0.
            var parameter = new ReportParameters()
            {
                Email = string.Empty,
                FilterId = branchReportId,
                Filters = new List<ReportsSearchFilterModel>(),
                GridStyle = false,
                IsActive = false,
                IsClient = false,
                IsExpiringDays = false,
                IsPaymentRequests = false,
                IsVAT = false,
                Name = string.Empty,
                NoOfDays = 0,
                Ord = 0,
                OrganizationKey = Convert.ToString(Session[SessionKey.OrganizationKey]),
                ParameterValue = "1",
                IsGenericGrid = false,
                SessionUserId = (Session != null) ? Convert.ToInt32(Session[SessionKey.UserID]) : 0,
                Status = false,
                UserId = this.UserId,
                UserName = string.Empty,
                UserType = (Session != null) ? Convert.ToString(Session[SessionKey.UserTypeKey]) : "clnt"
            };

            // AddReportFilters turns these parameters into the filter list sent with the report
            // query.
            parameter.Filters = AddReportFilters(parameter);

            ViewBag.Form = "individual";

            // These defaults apply when no matching report is found: only client access is shown
            // as granted.
            ViewBag.HasAdministratorAccess = "False";
            ViewBag.HasVendorAccess = "False";
            ViewBag.HasUserAccess = "False";
            ViewBag.HasClientAccess = "True";

            if (Session != null)
            {
                int usergrpId = Convert.ToInt32(Session[SessionKey.GroupId]);
                // The report is searched for among those allowed for the route group and the
                // session user's group. SingleOrDefault throws if two entries share the reportId.
                List<DynamicReportsModel> customReports = reportServiceClient.SelectAllReportQueriesReportIds(groupId, usergrpId, parameter, true);

                if (customReports != null)
                {
                    DynamicReportsModel report = customReports.SingleOrDefault(r => r.ReportId == reportId);

                    if (report != null)
                    {
                        ViewBag.ReportName = report.Name;
                        dynamicReportName = report.Name;
                        var vendorTypeId = Convert.ToInt32(UserType.Vendor);
                        var userTypeId = Convert.ToInt32(UserType.User);
                        var clientTypeId = Convert.ToInt32(UserType.Client);
                        // The user and client flags follow the report's UserTypeIds. Administrator
                        // and vendor stay off unless the vendor rule below applies.
                        bool hasUserAccess = report.UserTypeIds.Contains(userTypeId);
                        bool hasClientAccess = report.UserTypeIds.Contains(clientTypeId);
                        ViewBag.HasAdministratorAccess = "False";
                        ViewBag.HasVendorAccess = "False";
                        ViewBag.HasUserAccess = hasUserAccess.ToString();
                        ViewBag.HasClientAccess = hasClientAccess.ToString();

                        var hadVendorAccess = Convert.ToInt32(report.UserTypeIds.Contains(vendorTypeId));
                        // A vendor session on a report that includes the Vendor type gets all four
                        // flags straight from UserTypeIds. For example, ids {Vendor, Client} give
                        // False, True, False, True.
                        var hasClientProduct = Session[SessionKey.UserTypeKey] != null && Convert.ToString(Session[SessionKey.UserTypeKey]) == UserTypeKey.Vendor;
                        if (hasClientProduct && (hadVendorAccess == 1))
                        {
                            ViewBag.HasAdministratorAccess = report.UserTypeIds.Contains(Convert.ToInt32(UserType.Administrator)) ? "True" : "False";
                            ViewBag.HasVendorAccess = report.UserTypeIds.Contains(Convert.ToInt32(UserType.Vendor)) ? "True" : "False";
                            ViewBag.HasUserAccess = report.UserTypeIds.Contains(Convert.ToInt32(UserType.User)) ? "True" : "False";
                            ViewBag.HasClientAccess = report.UserTypeIds.Contains(Convert.ToInt32(UserType.Client)) ? "True" : "False";
                        }
                    }
                }
            }
            ViewBag.IsDefaultHide = 1;
            return View();
        }

        /// <summary>
        /// Method to get list of dynamic report data.
        /// </summary>
        /// <param name="report">Contains list search model.</param>
        /// <returns>It returns list of dynamic report data.</returns>
        public PartialViewResult ListReport(DynamicReportsSearchModel report)
        {
            if (Request.IsAjaxRequest())
            {
                if (!string.IsNullOrEmpty(HttpContext.Request["ReportFSdPal7AlvdKMzIfKJ8"]) && Convert.ToBoolean(HttpContext.Request["ReportFSdPal7AlvdKMzIfKJ8"]))
                {
                    //generic grid : force to remove columns order
                    report.GridStyle = false;
                }
                // A GridPageSize request value, which must be an integer, overrides the model's
                // page size.
                if (Request.Params["GridPageSize"] != null)
                {
                    report.PageSize = Convert.ToInt32(Request.Params["GridPageSize"]);
                }

                return PartialView(ViewConstants.ListPartial, GetDynamicReports(report));
            }
            else
            {
                return null;
            }
        }

        [LayoutInjecter(Layouts.List)]
        public ActionResult InActiveMailboxReportIndex(int days, string organizationName)
        {
            // The day count and organization name go to the view so the grid request can send them
            // back.
            ViewBag.Days = days;
            ViewBag.OrganizationName = organizationName;

            return View();
        }

        /// <summary>
        /// Method to get list of inactive mailbox report.
        /// </summary>
        /// <param name="reportModel">Contains inactive user search model.</param>
        /// <returns>It returns list of inactive mailbox report.</returns>
        public PartialViewResult ListInActiveMailboxReport(DynamicReportsSearchModel report, InactiveUserListModel reportModel)
        {
            if (Request.IsAjaxRequest())
            {
                // The filter values are echoed to the partial, and reportModel drives the inactive
                // mailbox query.
                ViewBag.Days = reportModel.Days;
                ViewBag.OrganizationName = reportModel.OrganizationName;

                return PartialView(ViewConstants.ListPartial, GetInActiveMailboxReport(reportModel));
            }
            else
            {
                return null;
            }
        }

        public FileContentResult DownloadReport(string dynamicReportName, int filterId = 0)
        {
            // Parameters are rebuilt from raw request fields. FilterId and NoOfDays must be
            // integers, and missing ones become 0. ParameterValue is passed as sent, while the
            // filterId argument separately selects the stored report query.
            var parameter = new ReportParameters()
            {
                Email = string.Empty,
                FilterId = Convert.ToInt32(HttpContext.Request["FilterId"]),
                Filters = new List<ReportsSearchFilterModel>(),
                GridStyle = false,
                IsActive = false,
                IsClient = false,
                IsExpiringDays = false,
                IsPaymentRequests = false,
                IsVAT = false,
                Name = string.Empty,
                NoOfDays = Convert.ToInt32(HttpContext.Request["NoOfDays"]),
                Ord = 0,
                OrganizationKey = Convert.ToString(Session[SessionKey.OrganizationKey]),
                ParameterValue = HttpContext.Request["ParameterValue"],
                IsGenericGrid = false,
                SessionUserId = (Session != null) ? Convert.ToInt32(Session[SessionKey.UserID]) : 0,
                Status = false,
                UserId = this.UserId,
                UserName = string.Empty,
                UserType = (Session != null) ? Convert.ToString(Session[SessionKey.UserTypeKey]) : "clnt"
            };

            parameter.Filters = AddReportFilters(parameter);
            IEnumerable<DynamicReportsModel> customReportList = null;

            customReportList = reportServiceClient.SelectAllReportResultQuery(filterId, parameter);

            // The first model is the header: its Columns define the CSV columns, and every later
            // model is a data row. Except, as a set operation, also drops repeated models.
            var reportsModel = customReportList.Take(1);
            var continuationColumns = customReportList.Except(reportsModel);

            // The result must hold at least one model, since First() is called on it.
            var allColumns = reportsModel.First().Columns;
            var hiddenIndexes = new List<int>();

            // Hidden columns apply only when all of these hold: the report has a group, the
            // request's group value differs from it, the report is visible to vendors or users,
            // and hidden columns are configured.
            if (!string.IsNullOrEmpty(customReportList.First().ReportGroup))
            {
                if (HttpContext.Request["ReportSDFK5RX7O"] != reportsModel.First().ReportGroup && (customReportList.First().UserTypeIds.Contains(Convert.ToInt32(UserType.Vendor)) || customReportList.First().UserTypeIds.Contains(Convert.ToInt32(UserType.User))) && customReportList.First().HiddenColumns != null)
                {
                    // Indexes are taken from a copy of the column list, so removing from
                    // allColumns does not shift them. Columns A, B, C with B hidden give header A,
                    // C and hidden index 1, which the row loop then skips.
                    var hiddenNames = customReportList.First().HiddenColumns.Select(h => h.Name).ToList();
                    var columnList = allColumns.ToList();
                    for (int i = 0; i < columnList.Count; i++)
                    {
                        DynamicReportColumnModel column = columnList[i];
                        if (hiddenNames.Contains(column.Name))
                        {
                            hiddenIndexes.Add(i);
                            allColumns.Remove(column);
                        }
                    }

                    // For vendor or client reports with a posted frequency and a hidden "Number of
                    // Users" column, rows are chosen by frequency. Month keeps rows whose name
                    // contains the month tag, Year skips the first 12 rows, and any other value
                    // keeps rows without the month tag.
                    if ((customReportList.First().ReportParameter == ReportParameter.Vendor || customReportList.First().ReportParameter == ReportParameter.Client) && HttpContext.Request["ReportsFrequency"] != null)
                    {
                        int count = customReportList.First().HiddenColumns.Where(i => i.Name == "Number of Users").Count();
                        if (count > 0)
                        {
                            string reportFrequency = HttpContext.Request["ReportsFrequency"];
                            if (reportFrequency.Equals(ConstantTag.Month))
                            {
                                continuationColumns = continuationColumns.Where(o => o.Name.ToLower().Contains(ConstantTag.Month.ToLower()));
                            }
                            else if (reportFrequency.Equals(ConstantTag.Year))
                            {
                                continuationColumns = continuationColumns.Skip(12);
                            }
                            else
                            {
                                continuationColumns = continuationColumns.Where(o => !o.Name.ToLower().Contains(ConstantTag.Month.ToLower()));
                            }
                        }
                    }
                }
            }

            var record = new MemoryStream();

            using (var csvfile = new CsvFileWriter(record))
            {
                List<string> columnNames = new List<string>();
                foreach (var reportColumn in allColumns)
                {
                    columnNames.Add(reportColumn.Name);
                }
                csvfile.WriteRow(columnNames);

                foreach (var result in continuationColumns)
                {
                    List<string> _metrics = new List<string>();

                    int metricIndex = 0;
                    // Cells are matched to header columns by position, skipping the indexes
                    // removed from the header, so each row has as many cells as the header.
                    foreach (var metric in result.Columns)
                    {
                        if (!hiddenIndexes.Contains(metricIndex++))
                        {
                            _metrics.Add(metric.Value);
                        }
                    }

                    if (_metrics != null)
                    {
                        csvfile.WriteRow(_metrics);
                    }
                }
            }

            return File(record.ToArray(), GeneralCSV, string.Format(FileNameFormat.TraceReport, dynamicReportName, UtcToHubSpotTime()));
        }

        public FileContentResult DownloadInActiveMailboxReport(int days, string organizationName)
        {
            IEnumerable<Company> customReportList = null;

            // Without an organization name, usage for all organizations is requested with 0. With
            // a name, only the first result for that name is kept.
            if (string.IsNullOrEmpty(organizationName))
            {
                customReportList = reportServiceClient.GetMailboxUsageReport(0);
            }
            else
            {
                customReportList = reportServiceClient.GetMailboxUsageReport(null, organizationName).Take(1);
            }

            var record = new MemoryStream();

            using (var csvfile = new CsvFileWriter(record))
            {
                // The header has twenty columns, each name formatted through ColumnHeaderFormat.
                // Each row's first cell is the organization name, or "-" when it is null.
                List<string> columnNames = new List<string> {
                    string.Format(DynamicReportConstatns.ColumnHeaderFormat,ConstantResources.Organization),
                    string.Format(DynamicReportConstatns.ColumnHeaderFormat,ConstantResources.Users),
                    string.Format(DynamicReportConstatns.ColumnHeaderFormat,ConstantResources.ActiveUsers),
                    string.Format(DynamicReportConstatns.ColumnHeaderFormat,ConstantResources.InActiveUsers),
                    string.Format(DynamicReportConstatns.ColumnHeaderFormat,ConstantResources.NotLicensedUsers),
                    string.Format(DynamicReportConstatns.ColumnHeaderFormat,ConstantResources.SoftDeletedUsers),
                    string.Format(DynamicReportConstatns.ColumnHeaderFormat,ConstantResources.InActiveUsersSince0DaysAgo),
                    string.Format(DynamicReportConstatns.ColumnHeaderFormat,ConstantResources.InActiveUsersSince30DaysAgo),
                    string.Format(DynamicReportConstatns.ColumnHeaderFormat, ConstantResources.InActiveUsersSince60DaysAgo),
                    string.Format(DynamicReportConstatns.ColumnHeaderFormat, ConstantResources.InActiveUsersSince90DaysAgo),
                    string.Format(DynamicReportConstatns.ColumnHeaderFormat, ConstantResources.InActiveUsersSince120DaysAgo),
                    string.Format(DynamicReportConstatns.ColumnHeaderFormat, ConstantResources.InActiveUsersSince150DaysAgo),
                    string.Format(DynamicReportConstatns.ColumnHeaderFormat, ConstantResources.InActiveUsersSince180DaysAgo),
                    string.Format(DynamicReportConstatns.ColumnHeaderFormat, ConstantResources.InActiveUsersSince210DaysAgo),
                    string.Format(DynamicReportConstatns.ColumnHeaderFormat, ConstantResources.InActiveUsersSince240DaysAgo),
                    string.Format(DynamicReportConstatns.ColumnHeaderFormat, ConstantResources.InActiveUsersSince270DaysAgo),
                    string.Format(DynamicReportConstatns.ColumnHeaderFormat, ConstantResources.InActiveUsersSince300DaysAgo),
                    string.Format(DynamicReportConstatns.ColumnHeaderFormat, ConstantResources.InActiveUsersSince330DaysAgo),
                    string.Format(DynamicReportConstatns.ColumnHeaderFormat, ConstantResources.InActiveUsersSince360DaysAgo),
                    string.Format(DynamicReportConstatns.ColumnHeaderFormat, ConstantResources.InActiveUsersSince375DaysAgo)
                };

                csvfile.WriteRow(columnNames);

                if (customReportList != null)
                {
                    foreach (var selectedQuery in customReportList)
                    {
                    List<string> _metrics = new List<string>
                {
                    selectedQuery.Name!=null ? selectedQuery.Name.ToString() :"-",
                    "-",
                    "-",
                    "-",
                    "-",
                    "-",
                    "-",
                    "-",
                    "-",
                    "-",
                    "-",
                    "-",
                    "-",
                    "-",
                    "-",
                    "-",
                    "-",
                    "-",
                    "-",
                    "-"
                };
                    csvfile.WriteRow(_metrics);
                    }
                }
            }

            return File(record.ToArray(), GeneralCSV, string.Format(FileNameFormat.TraceReport, "InactiveUserReport", UtcToHubSpotTime()));
        }

        public FileContentResult DownloadTaxReport(UserTaxReportSearchModel reportSearch)
        {
            // Filters are intersected by id with those available for the user type and user, as in
            // UserTaxReportList. The first remaining filter's name heads the first column, so at
            // least one filter must match.
            reportSearch.Filters = GetUserTaxReportFilters(reportSearch.UserType, reportSearch.UserId).Where(i => reportSearch.Filters.Any(j => i.FilterId == j.FilterId)).ToList();
            var customReportList = GetAllTaxReport(reportSearch);

            var record = new MemoryStream();

            using (var csvfile = new CsvFileWriter(record))
            {
                List<string> columnNames = new List<string>()
                {
                    reportSearch.Filters.FirstOrDefault().Name,
                    ConstantResources.TaxCollected,
                    ConstantResources.TaxDate
                };
                csvfile.WriteRow(columnNames);

                foreach (var result in customReportList.Records)
                {
                    // Amounts use the "c2" currency format of the current culture; 12.5 appears as
                    // $12.50 under en-US. A missing paid date prints N/A.
                    List<string> _metrics = new List<string>() {
                        (result.BillingNameString),
                        (result.Value.ToString("c2")),
                        ((result.TaxPaidDate != null) ? result.TaxPaidDate.Value.ToString() : "N/A")
                    };

                    if (_metrics != null)
                    {
                        csvfile.WriteRow(_metrics);
                    }
                }
            }

            return File(record.ToArray(), GeneralCSV, string.Format(FileNameFormat.TraceReport, ConstantResources.BillingFilter, UtcToHubSpotTime()));
        }

        [LayoutInjecter(Layouts.Detail)]
        public ActionResult AddFilter(int reportId)
        {
            // Only the report id is stored in ViewData, so the form opens with no filter selected.
            ViewData[ViewConstants.FormReportIdKey] = reportId;
            return View();
        }

        [LayoutInjecter(Layouts.Detail)]
        public ActionResult EditFilter(int reportId, int filterId)
        {
            ViewData[ViewConstants.FormReportIdKey] = reportId;
            ViewData[ViewConstants.FormFilterKey] = filterId;

            // The filter is loaded by report and filter id. For the branch report its filters are
            // reshaped before the shared AddFilter view is used.
            var filterModel = reportServiceClient.GetReportsFitleById(reportId, filterId);

            if (reportId == Convert.ToInt32(ConfigurationManager.AppSettings["BranchReportId"]))
            {
                // The first filter for each of the keys customer, customer1, customer2 and
                // customer3 is kept, in that fixed order, and each key must exist or [0] throws.
                // The generic filters from AddReportFilters, built with an empty ParameterValue,
                // are then placed in front.
                var customers = filterModel.Filters.Where(i => i.Key == "customer").ToList()[0];

                var customer1 = filterModel.Filters.Where(i => i.Key == "customer1").ToList()[0];

                var customer2 = filterModel.Filters.Where(i => i.Key == "customer2").ToList()[0];

                var customer3 = filterModel.Filters.Where(i => i.Key == "customer3").ToList()[0];

                filterModel.Filters.Clear();
                filterModel.Filters.Add(customers);
                filterModel.Filters.Add(customer1);
                filterModel.Filters.Add(customer2);
                filterModel.Filters.Add(customer3);

                ReportParameters obj = new ReportParameters();
                obj.ParameterValue = "";
                filterModel.Filters = AddReportFilters(obj).Concat(filterModel.Filters).ToList();

                ViewData[ViewConstants.SelectedFiltersKey] = filterModel;

                return View("AddFilter");
            }

            ViewData[ViewConstants.SelectedFiltersKey] = filterModel;
            return View("AddFilter");
        }

        [HttpPost]
        public ActionResult AddUpdateFilter(DynamicReportFilterModel filterModel)
        {
            //Check if report has branch_id
            if (filterModel.ReportId == Convert.ToInt32(ConfigurationManager.AppSettings["BranchReportId"]))
            {
                // Posted branch-report filters are cut down to one filter per customer key, in a
                // fixed order. customer may be absent, which adds a null entry, but customer1 to
                // customer3 must be present.
                var customer = filterModel.Filters.Where(i => i.Key == "customer").FirstOrDefault();
                var customer1 = filterModel.Filters.Where(i => i.Key == "customer1").ToList()[0];
                var customer2 = filterModel.Filters.Where(i => i.Key == "customer2").ToList()[0];
                var customer3 = filterModel.Filters.Where(i => i.Key == "customer3").ToList()[0];

                filterModel.Filters.Clear();
                filterModel.Filters.Add(customer);
                filterModel.Filters.Add(customer1);
                filterModel.Filters.Add(customer2);
                filterModel.Filters.Add(customer3);

                var obj = new ReportParameters();

                // The session type code picks the ParameterValue for the generic filters placed in
                // front: admn gives 1, vndr 2, user 3 and clnt 4. Any other code returns true
                // without saving anything.
                string UserType = HttpContext.Request.RequestContext.HttpContext.Session[SessionKey.UserTypeKey].ToString();

                if (UserType.Equals("admn"))
                {
                    obj.ParameterValue = "1";
                    filterModel.Filters = AddReportFilters(obj).Concat(filterModel.Filters).ToList();
                }
                else if (UserType.Equals("vndr"))
                {
                    obj.ParameterValue = "2";
                    filterModel.Filters = AddReportFilters(obj).Concat(filterModel.Filters).ToList();
                }
                else if (UserType.Equals("user"))
                {
                    obj.ParameterValue = "3";
                    filterModel.Filters = AddReportFilters(obj).Concat(filterModel.Filters).ToList();
                }
                else if (UserType.Equals("clnt"))
                {
                    obj.ParameterValue = "4";
                    filterModel.Filters = AddReportFilters(obj).Concat(filterModel.Filters).ToList();
                }
                else
                {
                    return Json(true, JsonRequestBehavior.AllowGet);
                }

            }
            // Filters of other reports are saved exactly as posted, and the service result is
            // returned as JSON.
            var apiResult = reportServiceClient.AddUpdateReportFilter(filterModel);

            return Json(apiResult, JsonRequestBehavior.AllowGet);
        }

        public JsonResult GetAllReportFilters(int reportId)
        {
            JsonResult jsonResult;
            if (reportId == Convert.ToInt32(ConfigurationManager.AppSettings["BranchReportId"]))
            {
                // For the branch report only two filter sets are kept: the first one holding a
                // customer filter and the first one holding a customer1 filter.
                var reportFlters = reportServiceClient.GetAllReportFilters(reportId);
                var admincustomer = reportFlters.Where(i => i.Filters.Any(j => j.Key == "customer")).FirstOrDefault();
                var vendorCustomer = reportFlters.Where(i => i.Filters.Any(j => j.Key == "customer1")).FirstOrDefault();

                reportFlters = new List<DynamicReportFilterModel>();

                reportFlters.Add(admincustomer);
                reportFlters.Add(vendorCustomer);

                //Filter report based on user type
                string UserType = HttpContext.Request.RequestContext.HttpContext.Session != null ? HttpContext.Request.RequestContext.HttpContext.Session[SessionKey.UserTypeKey].ToString() : string.Empty;

                // Administrators get the sets named UserTypeValues.Admin and vendors get those
                // named UserTypeValues.Vendor. Other roles, or no session, get true instead of a
                // list.
                if (UserType.Equals(UserTypeKey.Administrator))
                {
                    reportFlters = reportFlters.Where(i => i.Name == UserTypeValues.Admin).ToList();
                }
                else if (UserType.Equals(UserTypeKey.Vendor))
                {
                    reportFlters = reportFlters.Where(i => i.Name == UserTypeValues.Vendor).ToList();

                }
                else
                {
                    return Json(true, JsonRequestBehavior.AllowGet);
                }


                jsonResult = Json(reportFlters, JsonRequestBehavior.AllowGet);
                // MaxJsonLength is raised to int.MaxValue so that large filter lists are not
                // rejected by the serializer's default size limit.
                jsonResult.MaxJsonLength = int.MaxValue;
            }
            else
            {
                var apiResult = reportServiceClient.GetAllReportFilters(reportId);

                jsonResult = Json(apiResult, JsonRequestBehavior.AllowGet);
                jsonResult.MaxJsonLength = int.MaxValue;
            }
            return jsonResult;
        }

        public JsonResult DeleteDynamicReportFilter(int reportId, int filterId)
        {
            // Removes one filter of a report and returns the service result as JSON, with the same
            // raised length limit.
            var apiResult = reportServiceClient.DeleteReportFilter(reportId, filterId);

            var jsonResult = Json(apiResult, JsonRequestBehavior.AllowGet);
            jsonResult.MaxJsonLength = int.MaxValue;

            return jsonResult;
        }

        #endregion

        #region GatewayLogs

        [LayoutInjecter(Layouts.List)]
        public ActionResult GetAllGatewayTransactions()
        {
            return View();
        }

        public PartialViewResult ListGatewayTransactions()
        {
            if (Request.IsAjaxRequest())
            {
                // Payment gateway logs are rendered in the list partial, for AJAX requests only.
                return PartialView(ViewConstants.ListPartial, GetAllPGLogs());
            }
            else
            {
                return null;
            }
        }

        #endregion

        #region MicrosoftReport

        public ActionResult ListAllAzureSpendings(int serverRoleId = 0)
        {
            if (Request.IsAjaxRequest())
            {
                // The main user id from the session scopes the whole query; a missing value gives
                // 0.
                int userId = !string.IsNullOrEmpty(Convert.ToString(Session[SessionKey.MainUserId])) ? Convert.ToInt32(Session[SessionKey.MainUserId]) : 0;
                // Search options, start and end dates and the server choice come from hidden form
                // fields, and each is URL-decoded first. The dates must parse as DateTime and the
                // server value as an integer.
                AzureUsageSearchModel searchModel = Newtonsoft.Json.JsonConvert.DeserializeObject<AzureUsageSearchModel>(HttpUtility.UrlDecode(Request["hdnSearchFilterOptions"]));
                searchModel.UserId = userId;
                searchModel.ServerRoleCode = string.Empty;
                searchModel.BillingStartDate = Convert.ToDateTime(HttpUtility.UrlDecode(Request["hdnStartDateValue"]));
                searchModel.BillingEndDate = Convert.ToDateTime(HttpUtility.UrlDecode(Request["hdnEndDateValue"]));
                // A positive server value is turned into a server role code; otherwise the code
                // stays empty.
                if (Convert.ToInt32(HttpUtility.UrlDecode(Request["hdnServerValue"])) > 0)
                    searchModel.ServerRoleCode = GetSelectedServerCode(Convert.ToInt32(HttpUtility.UrlDecode(Request["hdnServerValue"])));

                // The billing accounts are converted to BillingAccountOffersModel through a JSON
                // round trip, and their ids are joined with commas, so accounts A1 and B2 give
                // "A1,B2".
                var billingAccount = Newtonsoft.Json.JsonConvert.DeserializeObject<IList<BillingAccountOffersModel>>(Newtonsoft.Json.JsonConvert.SerializeObject(organizationClient.ListBillingAccountByOrganization(userId)));
                searchModel.BillingAccountId = string.Join(",", billingAccount.Select(i => i.BillingAccountId));

                IList<AzureUsageModel> azureHistories = reportServiceClient.ListAllAzureSpendings(searchModel).Records;

                if (Session != null)
                {
                    // IsCurrentUser is true for vendors and for sessions whose domain is in
                    // ConnectAuthPortalDomain. It is set after the query, so it affects only the
                    // enrichment below and the returned JSON.
                    searchModel.IsCurrentUser = Convert.ToString(Session[SessionKey.UserTypeKey]).Equals(UserTypeKey.Vendor) || ConnectAuthPortalDomain.Contains(Convert.ToString(Session[SessionKey.UserDomain]));
                }

                if (azureHistories != null && azureHistories.Count > 0)
                {
                    // Credit allocations are applied to the fetched rows before anything else uses
                    // them.
                    azureHistories = ApplyCreditAllocationToInvoiceItems(azureHistories.ToList(), userId, false).ToList();
                    // For the three server roles 2010, 2013 and 2016, and only when IsCurrentUser
                    // is false, rows are sorted by Quantity. Each row then gets option lists
                    // holding its own server, matched by EServerId, and its own user, matched by
                    // MainUserId.
                    if ((serverRoleId == (int)ExchangeServerRole.MSExchange2010 || serverRoleId == (int)ExchangeServerRole.MSExchange2013 || serverRoleId == (int)ExchangeServerRole.MSExchange2016) && (!(searchModel.IsCurrentUser)))
                    {
                        var usersList = usersServiceClient.SelectAllUserIdAndUserName();
                        var serverList = organizationClient.SelectAllExchangeServers(userId);
                        // The Select entry has ID 0, so rows with EServerId 0 get Select as their
                        // server option.
                        serverList.Add(new ServerModel() { ID = 0, Name = CommonResources.Select });

                        azureHistories = azureHistories.OrderBy(t => t.Quantity).Select(i => { i.SeverAdminModels = new List<AyncComboboxDataOptionModel>(); i.SeverAdminModels.AddRange(serverList.Where(j => j.ID == i.EServerId).Select(o => new AyncComboboxDataOptionModel { value = Convert.ToString(o.ID), name = o.Name })); return i; }).Select(i => { i.UserModels = new List<AyncComboboxDataOptionModel>(); i.UserModels.AddRange(usersList.Where(j => j.UserId == i.MainUserId).Select(o => new AyncComboboxDataOptionModel { value = Convert.ToString(o.UserId), name = o.Name })); return i; }).ToList();
                    }
                }

                // Paging values come from the first row, while cost and quantity are sums over the
                // rows returned here; rows costing 2.5 and 4 give TotalCostAmount 6.5. An empty
                // result gives zeros throughout.
                var model = new
                {
                    Models = azureHistories,
                    TotalRecordCount = ((azureHistories != null) && (azureHistories.Count > 0)) ? azureHistories.Select(i => i.TotalRecordCount).First() : 0,
                    TotalCostAmount = ((azureHistories != null) && (azureHistories.Count > 0)) ? azureHistories.Select(i => i.PriceAmount).Sum() : 0,
                    TotalCostConsumptionUnits = ((azureHistories != null) && (azureHistories.Count > 0)) ? azureHistories.Select(i => i.Quantity).Sum() : 0,
                    Totalpages = ((azureHistories != null) && (azureHistories.Count > 0)) ? azureHistories.Select(i => i.TotalPages).First() : 0,
                    PageNo = ((azureHistories != null) && (azureHistories.Count > 0)) ? azureHistories.Select(i => i.PageNo).First() : 0,
                    PageSize = ((azureHistories != null) && (azureHistories.Count > 0)) ? azureHistories.Select(i => i.PageSize).First() : 0,
                    IsCurrentUser = searchModel.IsCurrentUser
                };

                var jsonResult = Json(model, JsonRequestBehavior.AllowGet);
                jsonResult.MaxJsonLength = int.MaxValue;
                return jsonResult;
            }
            else
            {
                return null;
            }
        }

        #endregion

        #region Admin Dashboard

        private static List<AyncComboboxDataOptionModel> GetOrganizationOptions()
        {
            // Both selectable organizations use the same text for value and name.
            return new List<AyncComboboxDataOptionModel>()
            {
                new AyncComboboxDataOptionModel
                {
                    value = "Contoso",
                    name = "Contoso"
                },
                new AyncComboboxDataOptionModel
                {
                    value = "Default",
                    name = "Default"
                }
            };
        }

        [LayoutInjecter(Layouts.Detail)]
        public ActionResult ViewFinancialReport()
        {
            ViewBag.org = GetOrganizationOptions();
            return View();
        }

        [HttpPost]
        public ActionResult ViewFinancialReport(string OrganizationName)
        {
            // Only the two fixed names are accepted. Any other name shows an error with the same
            // options again.
            if (OrganizationName != "Contoso" && OrganizationName != "Default")
            {
                ViewBag.Error = "Organization not found.";
                ViewBag.org = GetOrganizationOptions();
                return View();
            }
            else
            {
                // The organization key is found by exact name among the FilterId 3 organizations;
                // no match gives key 0.
                return RedirectToAction( "FinancialReportFilter", new { organizationId = organizationClient.SelectAllOrganizations(new OrganizationSearchModel() { FilterId = 3 }).Where(o => o.Name == OrganizationName).Select(o => o.OrganizationKey).FirstOrDefault() } );
            }
        }

        [LayoutInjecter(Layouts.Detail)]
        public ActionResult FinancialReportFilter(int organizationId)
        {
            return View();
        }

        [LayoutInjecter(Layouts.List)]
        public ActionResult FinancialReportIndex(string form, int organizationId, string currency = "USD")
        {
            // The organization and currency (USD when omitted) go to the view so the grid request
            // can send them back.
            ViewData["organizationId"] = organizationId;
            ViewData["Currency"] = currency;
            return View();
        }

        public PartialViewResult ListFinancialReport(DynamicReportsSearchModel report, ExchangeOrganizationOffersReportsModel reportModel)
        {
            if (Request.IsAjaxRequest())
            {
                // Only the organization id and currency from reportModel are used to build the
                // report.
                return PartialView(ViewConstants.ListPartial, GetFinancialReport(null, reportModel.OrganizationId, reportModel.Currency));

            }
            else
            {
                return null;
            }
        }

        public FileContentResult DownloadFinancialReport(string form, int organizationId, string currency = "USD")
        {
            var stream = GetFinancialReport(null, organizationId, currency);

            var record = new MemoryStream();

            var columnNames = new List<string>();

            using (var csvfile = new CsvFileWriter(record))
            {
                // Header cells come from the usage header categories. Each detail row writes ten
                // cells, formatting amounts with "c2" and writing empty text for missing values.
                foreach (var reportColumn in stream.UsageHeaders)
                {
                    columnNames.Add(reportColumn.Category);
                }
                csvfile.WriteRow(columnNames);

                foreach (var usageDetails in stream.UsageDetails)
                {
                    csvfile.WriteRow(new string[] {
                        (usageDetails.OrganizationName),
                        (usageDetails.ServiceName),
                        (usageDetails.MeterName),
                        (Convert.ToString(usageDetails.BasicAmount == null ? "" : Convert.ToDecimal(usageDetails.BasicAmount).ToString("c2"))),
                        (Convert.ToString(usageDetails.BasicQuantity != null ? usageDetails.BasicQuantity : "")),
                        (Convert.ToString(usageDetails.EssentialAmount == null ? "" : Convert.ToDecimal(usageDetails.EssentialAmount).ToString("c2"))),
                        (Convert.ToString(usageDetails.EssentialQuantity != null ? usageDetails.EssentialQuantity : "")),
                        (Convert.ToString(usageDetails.EnterpriseAmount == null ? "" : Convert.ToDecimal(usageDetails.EnterpriseAmount).ToString("c2"))),
                        (Convert.ToString(usageDetails.TotalAmount== null ? "" : Convert.ToDecimal(usageDetails.TotalAmount).ToString("c2"))),
                        (Convert.ToString(usageDetails.Currency != null ? usageDetails.Currency : ""))
                    });
                }
            }

            return File(record.ToArray(), GeneralCSV, string.Format(FileNameFormat.TraceReport, "organization" + organizationId + "_financialReport", UtcToHubSpotTime()));
        }

        private ExchangeOrganizationOffersReportsModel GetFinancialReport(string form, int organizationId, string currency)
        {
            ExchangeOrganizationOffersReportsModel reportUsageAzureResult = new ExchangeOrganizationOffersReportsModel();
            // The rows for the organization and currency are fetched once and processed in two
            // passes: the first assigns header categories and the second assigns grid values.
            var reports = reportServiceClient.SelectAllFinancialReports(null, organizationId, currency, null).Records;
            reportUsageAzureResult.Reports = reports;
            reportUsageAzureResult.UsageHeaders = null;
            reportUsageAzureResult.UsageDetails = null;
            // code for header
            reportUsageAzureResult.Reports.ForEach(delegate (ExchangeOrganizationOffersReportModel exchangeOrganization)
            {
                // First pass: one fixed service name, compared case-insensitively, gets the Basic
                // category and all others get None. Mailbox meters get a plan from the service
                // name: essential for kiosk, enterprise for plan 3, basic otherwise.
                var service = exchangeOrganization.Service.Name.ToLower();
                if (service.Equals("microsoft exchange online", StringComparison.OrdinalIgnoreCase))
                {
                    exchangeOrganization.Category = UsageCategory.Basic;
                }
                else
                {
                    exchangeOrganization.Category = UsageCategory.None;
                }

                var meter = exchangeOrganization.Meter.Name;
                exchangeOrganization.MeterValue = UsageCategory.None;
                exchangeOrganization.Plan = UsageCategory.None;

                if (meter.Contains(UsageCategory.Mailbox.ToLower()))
                {
                    exchangeOrganization.MeterValue = UsageCategory.Mailbox;
                    if (service.Contains("kiosk") == true)
                        exchangeOrganization.Plan = "essential";
                    else if (service.Contains("plan 3") == true)
                        exchangeOrganization.Plan = "enterprise";
                    else
                        exchangeOrganization.Plan = "basic";
                }
                // These meter checks run in order and each match overwrites MeterValue, so when
                // several markers match, the last one wins.
                if (meter.Contains(UsageCategory.BasicArchiveUsageInGBMonths))
                    exchangeOrganization.MeterValue = UsageCategory.BasicArchive;
                if (meter.Contains(UsageCategory.ArchiveMailboxUsageInGBMonths))
                    exchangeOrganization.MeterValue = UsageCategory.EssentialArchive;
                if (meter.Contains(UsageCategory.EnterpriseArchiveUsageInGBMonths))
                    exchangeOrganization.MeterValue = UsageCategory.EnterpriseArchive;
                if (meter.Contains(UsageCategory.EnterpriseUsageInGBMonths))
                    exchangeOrganization.MeterValue = UsageCategory.Enterprise;
                if (meter.Contains(UsageCategory.Storage))
                    exchangeOrganization.MeterValue = UsageCategory.Storage;
            });

            // Headers group rows by category, each with the Distinct set of its meter and plan
            // models. The first group is renamed ResourceUsage, so at least one report row is
            // needed.
            reportUsageAzureResult.UsageHeaders = reportUsageAzureResult.Reports.GroupBy(a => a.Category).Select(exchangeOrg => new ReportUsageAzureOrgModelLevel1() { Category = exchangeOrg.Key, Meters = exchangeOrg.Select(a => new ReportUsageDetailsModelLevel2 { MeterValue = a.MeterValue, Plan = a.Plan }).Distinct() }).ToList();
            reportUsageAzureResult.UsageHeaders.First().Category = UsageCategory.ResourceUsage;

            // code for grid
            reportUsageAzureResult.Reports.ForEach(delegate (ExchangeOrganizationOffersReportModel exchangeOrganization)
            {
                // Second pass: quantities of recognised meters are divided by 1000 and stored as
                // text, so 2500 becomes "2.5". Each meter name is compared as stored against the
                // lowercased constant. Unrecognised meters get "0" and plan Others.
                var serviceName = exchangeOrganization.Service.Name.ToLower();

                if (serviceName.Equals(UsageCategory.MicrosoftExchangeOnline.ToLower()))
                {
                    exchangeOrganization.Category = UsageCategory.BasicMailbox;
                }
                else
                {
                    exchangeOrganization.Category = UsageCategory.None;
                }

                var meter = exchangeOrganization.Meter.Name;

                if (meter.Equals(UsageCategory.ExchangeOnlineKioskServicePlanCoreServicesUsageGBMonths.ToLower()))
                {
                    exchangeOrganization.MeterValue = Convert.ToString(Convert.ToDouble(exchangeOrganization.Meter.Quantity) / 1000);
                    exchangeOrganization.Plan = "Essential";
                }
                else if (meter.Equals(UsageCategory.ExchangeOnlineServicePlanCoreServicesUsageGBMonths.ToLower()))
                {
                    exchangeOrganization.MeterValue = Convert.ToString(Convert.ToDouble(exchangeOrganization.Meter.Quantity) / 1000);
                    exchangeOrganization.Plan = "Basic";
                }
                else if (meter.Equals(UsageCategory.BasicArchiveUsageInGBMonths.ToLower()))
                {
                    exchangeOrganization.MeterValue = Convert.ToString(Convert.ToDouble(exchangeOrganization.Meter.Quantity) / 1000);
                    exchangeOrganization.Plan = "Basic";
                }
                else if (meter.Equals(UsageCategory.ArchiveMailboxUsageInGBMonths.ToLower()))
                {
                    exchangeOrganization.MeterValue = Convert.ToString(Convert.ToDouble(exchangeOrganization.Meter.Quantity) / 1000);
                    exchangeOrganization.Plan = "Basic";
                }
                else if (meter.Equals(UsageCategory.Enterprise.ToLower()))
                {
                    exchangeOrganization.MeterValue = Convert.ToString(Convert.ToDouble(exchangeOrganization.Meter.Quantity) / 1000);
                    exchangeOrganization.Plan = "Enterprise";
                }
                else if (meter.Equals(UsageCategory.EnterpriseArchiveUsageInGBMonths.ToLower()))
                {
                    exchangeOrganization.MeterValue = Convert.ToString(Convert.ToDouble(exchangeOrganization.Meter.Quantity) / 1000);
                    exchangeOrganization.Plan = "Enterprise";
                }
                else if (meter.Equals(UsageCategory.Storage.ToLower() + UsageCategory.UsageInGBMonths))
                {
                    exchangeOrganization.MeterValue = Convert.ToString(Convert.ToDouble(exchangeOrganization.Meter.Quantity) / 1000);
                    exchangeOrganization.Plan = "SharePoint_Storage";
                }
                else
                {
                    exchangeOrganization.MeterValue = "0";
                    exchangeOrganization.Plan = "Others";
                }
            });
            // Details group rows by category and drop rows whose quantity text is "0". Groups
            // keyed Basic or Enterprise also copy the unit price and credit due into their own
            // columns, and a missing credit counts as 0.
            reportUsageAzureResult.UsageDetails = reportUsageAzureResult.Reports.GroupBy(a => a.Category).Select(exchangeOrg => new ReportUsageDetailsModel() { Category = exchangeOrg.Key, Plans = exchangeOrg.Select(a => new ReportUsagePlanDetails { Quantity = a.MeterValue, Plan = a.Plan, UnitPrice = Convert.ToDecimal(a.Price.UnitPrice), CreditDue = a.Credit == null ? 0.0m : Convert.ToDecimal(a.Credit.CreditDue), Discount = 0.0m, BasicUnitPrice = (exchangeOrg.Key == "Basic" ? Convert.ToDecimal(a.Price.UnitPrice) : 0.0m), BasicCreditDue = ((exchangeOrg.Key == "Basic" && a.Credit != null) ? Convert.ToDecimal(a.Credit.CreditDue) : 0.0m), BasicDiscount = 0.0m, EnterpriseUnitPrice = (exchangeOrg.Key == "Enterprise" ? Convert.ToDecimal(a.Price.UnitPrice) : 0.0m), EnterpriseCreditDue = ((exchangeOrg.Key == "Enterprise" && a.Credit != null) ? Convert.ToDecimal(a.Credit.CreditDue) : 0.0m), EnterpriseDiscount = 0.0m }).Where(i => i.Quantity != "0") });
            // Groups with a null category are removed and the first remaining group is renamed
            // ResourceUsageDetails, so at least one group must remain.
            reportUsageAzureResult.UsageDetails = reportUsageAzureResult.UsageDetails.Where(i => i.Category != null).ToList();
            reportUsageAzureResult.UsageDetails.First().Category = UsageCategory.ResourceUsageDetails;

            return reportUsageAzureResult;
        }
        #endregion

        #region Message Trace Report

        [LayoutInjecter(Layouts.Detail)]
        public ActionResult MessageTraceReport()
        {
            return View();
        }

        [LayoutInjecter(Layouts.List)]
        public ActionResult MessageTrackingReportIndex(ExchangeMessageTrackingReportSearchModel messageTrackingReportSearchModel)
        {
            if (Session != null)
            {
                // The page defaults to Customer users and the daily frequency.
                ViewBag.UserType = UserType.Customer;
                ViewBag.DefaultFreqType = ConstantMessageTrace.Daily;
                int usergrpId = Convert.ToInt32(Session[SessionKey.GroupId]);
                string sessionUserTypeKey = Convert.ToString(Session[SessionKey.UserTypeKey]);
                int sessionUserId = Convert.ToInt32(Session[SessionKey.UserID]);
                bool isAdmin = sessionUserTypeKey.Equals(UserTypeKey.Administrator);
                IList<BillingFilterReportModel> reportFilters = new List<BillingFilterReportModel>();

                // Non-admins are limited to their own organizations, and every caller sees only
                // organizations with a domain. EmailCount counts the distinct domains.
                var organizations = organizationClient.SelectAllOrganizations(new OrganizationSearchModel() { FilterId = 3 });
                if (!isAdmin)
                {
                    organizations = organizations.Where(o => o.UserKey == sessionUserId).ToList();
                }

                organizations = organizations.Where(o => !string.IsNullOrEmpty(o.OrganizationDomain)).ToList();

                if ((organizations != null) && (organizations.Count > 0))
                {
                    ViewBag.Organizations = organizations;
                    ViewBag.EmailCount = organizations.Select(i => i.OrganizationDomain).Distinct().Count();
                }
                // The key name and user name come from the first entry of the shared static
                // tracking list, or are empty when it has no entries.
                if (messageTrackingList.MessageDetails.Count > 0)
                {
                    ViewBag.KeyName = messageTrackingList.MessageDetails.First().Key;
                    ViewBag.UserName = messageTrackingList.MessageDetails.First().Value;
                }
                else
                {
                    ViewBag.KeyName = string.Empty;
                    ViewBag.UserName = string.Empty;
                }

                ViewBag.actionState = 1;
                // Non-admins get their group's message report filters. Administrators get
                // actionState 2 and an empty report list only when a message trace filter report
                // exists for them; otherwise actionState stays 1.
                if (!isAdmin)
                {
                    reportFilters = reportServiceClient.SelectReportQueriesByUserGroupId(usergrpId, ReportKeyType.MessageReports).ToList();

                    ViewBag.Reports = reportFilters;
                }
                else
                {
                    var org = reportServiceClient.GetFilterReportsByUserId((int)ReportTypes.MessageTrace, sessionUserId);
                    if (org == true)
                    {
                        ViewBag.actionState = 2;
                        ViewBag.Reports = reportFilters;
                    }
                }
            }
            return View();
        }

        public PartialViewResult ListMessageTrackingReport(ExchangeMessageTrackingReportSearchModel messageTrackingReportSearchModel)
        {
            if (Request.IsAjaxRequest())
            {
                // A UserKey of -1 becomes 0. Any other value is looked up as an organization id
                // and replaced by the UserKey of the first returned row, so the lookup must return
                // at least one row.
                if (messageTrackingReportSearchModel.UserKey == -1)
                {
                    messageTrackingReportSearchModel.UserKey = 0;
                }
                else
                {
                    DataRow userRow = organizationClient.SelectAllOrganizationUserOrganizationId(messageTrackingReportSearchModel.UserKey).Rows[0];
                    messageTrackingReportSearchModel.UserKey = Convert.ToInt32(userRow["UserKey"]);
                }

                // An EmailTo of "-1" is cleared to empty text.
                if (messageTrackingReportSearchModel.EmailTo == "-1")
                {
                    messageTrackingReportSearchModel.EmailTo = String.Empty;
                }

                if (Session != null)
                {
                    int userId = Convert.ToInt32(Session[SessionKey.UserID]);
                    var adminSettings = usersServiceClient.GetAdminSettings(userId);
                    // A non-empty admin setting key of the session user is passed along as Custom.
                    if ((adminSettings != null) && (!string.IsNullOrEmpty(adminSettings.AdminSettingKey)))
                    {
                        messageTrackingReportSearchModel.Custom = Convert.ToString(adminSettings.AdminSettingKey);
                    }
                }
                var listMessageTrackingReport = GetMessageTrackingReport(messageTrackingReportSearchModel);
                return PartialView(ViewConstants.GridPartial, listMessageTrackingReport);
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Method to get list of time zones.
        /// </summary>
        public JsonResult GetTimeZones()
        {
            // Every system time zone is offered, with its display name as the label and its zone
            // id as the value.
            var filesObject = TimeZoneInfo.GetSystemTimeZones().Select(r => new AyncComboboxDataOptionModel()
            {
                name = r.DisplayName,
                value = r.Id
            }).Distinct().ToList();
            return Json(filesObject, JsonRequestBehavior.AllowGet);
        }

        [LayoutInjecter(Layouts.Detail)]
        public ActionResult GetMessageTracking(ExchangeMessageTrackingSearchModel messageTrackingSearchModel)
        {
            // When filter 3 is selected, records with one fixed MSGID and a FAIL event from
            // RESOLVE are dropped. Without filter 3 every record is kept.
            messageTrackingSearchModel.Records = messageTrackingSearchModel.Records.Where(i => !(messageTrackingSearchModel.Filters.Select(j => j.FilterId).Any(j => j == 3) && i.MSGID == "36:32493" && i.Event.EventId == "FAIL" && i.Event.Source == "RESOLVE")).ToList();

            ViewBag.IsPartner = Representative.IsPartner(this.UserRepresentativeType);

            // Maps event ids to the detail label shown for a record.
            var KeyName = new Dictionary<string, string>();
            KeyName.Add("NDR", "NDR Details");
            KeyName.Add("SENT", "DLP Details");
            KeyName.Add("FAIL", "DLP Details");

            var IsReportSendFirst = false;
            if (Session != null)
            {
                // The IsReportSend session flag decides whether FAIL events also get a detail
                // label.
                IsReportSendFirst = Convert.ToBoolean(HttpContext.Request.RequestContext.HttpContext.Session[SessionKey.IsReportSend]);
            }

            string RecipientEmail = string.Empty;
            DateTime CreatedDate;
            // Each record's recipients are joined with a trailing comma, so a@x and b@y give
            // "a@x,b@y,". A missing Created is taken as now in UTC, and every time is shifted by
            // the session TimeDifference in minutes.
            messageTrackingSearchModel.Records.ToList().ForEach(delegate (ExchangeMessageTrackingModel exchangeMessageTracking)
            {
                exchangeMessageTracking.RecipientList = string.Empty;
                if (exchangeMessageTracking.Recipients != null)
                {
                    exchangeMessageTracking.Recipients.ForEach(delegate (string recipient)
                    {
                        exchangeMessageTracking.RecipientList = exchangeMessageTracking.RecipientList + recipient + ",";
                    });
                    RecipientEmail = RecipientEmail + exchangeMessageTracking.RecipientList;
                }
                CreatedDate = exchangeMessageTracking.Created ?? DateTime.Now.ToUniversalTime();
                exchangeMessageTracking.Created = CreatedDate.ToUniversalTime().AddMinutes(Convert.ToInt32(Session[SessionKey.TimeDifference]));
            });

            if ((messageTrackingSearchModel.Records != null) && (messageTrackingSearchModel.Records.Count > 0))
            {
                messageTrackingSearchModel.Records.ToList().ForEach(delegate (ExchangeMessageTrackingModel messagetrackingModel)
                {
                    // NDR and SENT records, and FAIL records when IsReportSend is set, get a
                    // detail label; other events get none. SENT events from STOREDRIVER are given
                    // the TRANSPORTSAFETY source.
                    if (((messagetrackingModel.Event.EventId == "NDR") || (messagetrackingModel.Event.EventId == "SENT")) || ((messagetrackingModel.Event.EventId == "FAIL") && (IsReportSendFirst)))
                    {
                        if ((messagetrackingModel.Event.EventId == "SENT"))
                        {
                            if (messagetrackingModel.Event.Source == "STOREDRIVER")
                            {
                                messagetrackingModel.Event.Source = DynamicReportKeyId.TRANSPORTSAFETY;
                            }

                        }
                        messagetrackingModel.KeyName = KeyName[messagetrackingModel.Event.EventId];
                    }

                });
            }

            return PartialView("~/Views/Common/Widgets/_DLP.cshtml", messageTrackingSearchModel);
        }

        /// <summary>
        /// This method returns the JSON list of message tracking details.
        /// </summary>
        /// <param name="messageTrackingSearchModel">It holds the reference of ExchangeMessageTrackingSearchModel.</param>
        /// <returns>It returns JSON result of message tracking details.</returns>
        public JsonResult GetMessageTrackingDetails(ExchangeMessageTrackingSearchModel messageTrackingSearchModel)
        {
            // The session TimeDifference in minutes is added to the event times of non-append
            // records below.
            var minutes = Convert.ToInt32(HttpContext.Request.RequestContext.HttpContext.Session[SessionKey.TimeDifference]);

            // Same filter-3 exclusion as GetMessageTracking.
            messageTrackingSearchModel.Records = messageTrackingSearchModel.Records.Where(i => !(messageTrackingSearchModel.Filters.Select(j => j.FilterId).Any(j => j == 3) && i.MSGID == "36:32493" && i.Event.EventId == "FAIL" && i.Event.Source == "RESOLVE")).ToList();

            var recordMessageList = messageTrackingSearchModel.Records.ToList();
            // With filter 1 selected, only NDR events with a FAIL or SUCCESS action are kept, one
            // per distinct report detail, and then only records sharing their message keys remain.
            // Without filter 1 every record's key is kept, so nothing is removed.
            var age = messageTrackingSearchModel.Filters.Any(i => i.FilterId == 1);
            if (age)
            {
                recordMessageList = recordMessageList.Where(i => i.Event.EventId == "NDR").ToList();
                recordMessageList = recordMessageList.Where(i => i.Event.Action == "FAIL" || i.Event.Action == "SUCCESS")
                              .GroupBy(rCode => rCode.Report.Detail)
                              .Select(regroup => regroup.First()).ToList();
            }

            IList<string> recordMessageIdList = recordMessageList.Select(y => y.Event.MessageKey.ToString()).ToList();

            messageTrackingSearchModel.Records = messageTrackingSearchModel.Records.Where(y => recordMessageIdList.Contains(y.Event.MessageKey.ToString())).ToList();

            // Flattens each record for the client, reading the recipient, transport, report and
            // event objects dynamically by property name. For append actions the source is
            // derived: the text before '=' for FEEDBACK-ADD-ASH=, API for Send-MailItem, otherwise
            // OWA. When MessageLatencyType is 0 the latency fields carry fixed literal values;
            // otherwise they are null.
            var query = messageTrackingSearchModel.Records.Select(i => new
            {
                i.MSGID,
                i.Recipients,
                i.Tracking_From,
                TrackingSubject = i.Tracking.Subject,
                EventResult = i.Event.Result,
                EventQueue = i.Event.Queue,
                EventID = i.Event.MessageType,
                i.ServerID,
                i.ServerName,
                RecipientAddress = ((dynamic)i.Recipient).Address,
                RecipientQueue = ((dynamic)i.Recipient).Queue,
                RecipientStatus = ((dynamic)i.Recipient).Status,
                Transport_DsnCode = ((dynamic)i.Transport).DsnCode,
                Transport_Delay = ((dynamic)i.Transport).Delay,
                Transport_IpEndpoint = ((dynamic)i.Transport).IpEndpoint,
                Report_Summary = ((dynamic)i.Report).Summary,
                Report_Detail = ((dynamic)i.Report).Detail,
                EventKeyName = ((dynamic)i.Event).ActionToString,
                Event_Source = i.Event.Action != ConstantSmtpType.Action.Append ? ((dynamic)i.Event).Source : ((i.Event.Source.Contains("FEEDBACK-ADD-ASH=") == true) ? i.Event.Source.Split('=')[0] : ((i.Event.Source.Contains("Send-MailItem") == true) ? "API" : "OWA")),
                ServerCode = ServerUserStatisticsModel.ServerCode,
                MessageId = i.Event.Action.Equals(ConstantSmtpType.Action.Append, StringComparison.OrdinalIgnoreCase) ? (i.Event.Originalclienttimestamp) : (i.Event.Created.AddMinutes(Convert.ToInt32(minutes))),
                Messageobj = new
                {
                    MessageTraceId = i.MessageId,
                    MSGID = i.MSGID,
                    EventID = i.Event.MessageKey,
                    MessageID = i.Event.Action.Equals(ConstantSmtpType.Action.Append, StringComparison.OrdinalIgnoreCase) ? (i.Event.Originalclienttimestamp) : (i.Event.Created.AddMinutes(Convert.ToInt32(minutes))),
                    Messobj = new
                    {
                        SenderAddress = i.Tracking.From,
                        Subject = i.Tracking.Subject,
                        RecipientInfo = new { RecipientAddress = i.Recipients.FirstOrDefault() },
                    },
                    MessageLatencyType = i.MessageLatencyType != 0 ? "PlayOwn" : "InternetEmail",
                    i.MessageInfo,
                    MessageLatencySeconds = i.MessageLatencyType != 0 ? (int?)null : 9276,
                    PSTP1Submission = i.MessageLatencyType != 0 ? (int?)null : (int?)141118,
                    PSTP2Delivery = i.MessageLatencyType != 0 ? (int?)null : (int?)132397,
                    OrganizationName = i.Domain,
                    QueryId = i.Message.QueryId
                }
            });

            // Only entries whose event action text is FAIL, ANSWER, RESOLVE, SUCCESS or DEFER are
            // returned. The deferred query runs when the JSON result serializes it.
            query = query.Where(i => i.EventKeyName == "FAIL" || i.EventKeyName == "ANSWER" || i.EventKeyName == "RESOLVE" || i.EventKeyName == "SUCCESS" || i.EventKeyName == "DEFER");

            var jsonResult = Json(query, JsonRequestBehavior.AllowGet);
            jsonResult.MaxJsonLength = int.MaxValue;
            return jsonResult;
        }

        private ReportMessageListModel GetFirstMessage(TrackingEventListModel trackingEvents)
        {
            // Returns the first message, or null when there are no records.
            return trackingEvents.Records.FirstOrDefault();
        }

        private string GetOrganizationUserEmail(string organizationDomain, bool isSingleUser = false)
        {
            // All email rows for the domain are fetched; with none, the result is empty text.
            var dr = organizationClient.SelectAllEmails(new OrganizationModel() { OrganizationDomain = organizationDomain }).Rows;

            if (dr.Count > 0)
            {
                // With several rows and no single-user request, only plain users get an email: the
                // first user of their session organization. Other roles get empty text.
                if (dr.Count > 1 && (!(isSingleUser)))
                {
                    if (Convert.ToString(Session[SessionKey.UserTypeKey]).Equals(UserTypeKey.User))
                    {
                        var organizationKey = Convert.ToString(Session[SessionKey.OrganizationKey]);
                        var userrow = organizationClient.SelectAllOrganizationUsersByOrganizationId(Convert.ToInt32(organizationKey));

                        if (userrow.Rows.Count > 0)
                        {
                            return Convert.ToString(userrow.Rows[0]["UserEmail"]);
                        }
                        return string.Empty;
                    }
                    return string.Empty;
                }
                else
                {
                    // With one row or a single-user request, plain users get their own email by
                    // session user id, and every other role gets the first row's email.
                    var row = dr[0];

                    if (Convert.ToString(Session[SessionKey.UserTypeKey]).Equals(UserTypeKey.User))
                    {
                        var userrow = organizationClient.SelectAllOrganizationUsersByUserId(Convert.ToInt32(Session[SessionKey.UserID]));
                        if (userrow.Rows.Count > 0)
                        {
                            return Convert.ToString(userrow.Rows[0]["UserEmail"]);
                        }
                        return string.Empty;
                    }

                    if (Convert.ToString(Session[SessionKey.LongAccess]).Equals(UserTypeKey.Vendor))
                    {
                        return Convert.ToString(row["UserEmail"]);
                    }

                    return Convert.ToString(row["UserEmail"]);

                }
            }

            return string.Empty;
        }

        private void SetMessageTraceSearchOverrides(ExchangeMessageTrackingReportSearchModel searchModel)
        {
        }

        #endregion

        #region Daily Usage Report

        [LayoutInjecter(Layouts.Detail)]
        [HttpGet]
        public ActionResult ExgActivityObjectsReportIndex(int groupId = 0, string reportGroup = "")
        {
            var productType = string.Empty;
            if (HttpContext.Request.RequestContext.HttpContext.Session != null)
            {
                // The product in the session picks the offerings list and the ExchangeServer flag.
                // Without a session they fall back to ExchangeServerOfferings and "False".
                productType = HttpContext.Request.RequestContext.HttpContext.Session[SessionKey.Product].ToString();
            }
            // Only the group's active daily-report and member-user filters are listed.
            ViewBag.DailyUsageReportFilters = reportServiceClient.SelectReportQueriesByUserGroupId(groupId, ReportKeyType.DailyReports).Where(i => i.IsActive == true).ToList();
            ViewBag.MemberUsersReportFilters = reportServiceClient.SelectReportQueriesByUserGroupId(groupId, ReportKeyType.MemberUserReports).Where(i => i.IsActive == true).ToList();
            ViewBag.ReportGroup = AppUrlConstant.ApiUrl + "/Image" + LogoPath + "/" + this.WhiteLabelLogo;
            ViewBag.Offerings = productType.Equals(ProductType.Exchange) ? Offerings.ExchangeOfferings : Offerings.ExchangeServerOfferings;
            ViewBag.IsExchangeServer = productType.Equals(ProductType.ExchangeSubscriptionHosting) ? "True" : "False";
            ViewBag.MenuName = "1";
            ViewBag.MenuCaption = ExRouteConstants.DAILYREPORTS;
            ViewBag.MenuIcon = new CommonController().GetMenuIcon(ExRouteConstants.DAILYREPORTS);

            return View();
        }

        public ActionResult ExgActivityObjectsReport(string actionName = "", int graphType = 0)
        {
            if (Request.IsAjaxRequest() && HttpContext.Session != null)
            {
                ExchangeUsageReportSearchModel searchModel = new ExchangeUsageReportSearchModel();
                // The session must hold UserDomain, since it is converted with ToString before the
                // empty check; a non-empty domain is copied to the search.
                if ((!string.IsNullOrEmpty(HttpContext.Request.RequestContext.HttpContext.Session[SessionKey.UserDomain].ToString())))
                {
                    searchModel.UserDomain = (HttpContext.Request.RequestContext.HttpContext.Session != null) ? HttpContext.Request.RequestContext.HttpContext.Session[SessionKey.UserDomain].ToString() : string.Empty;
                }

                // ReportId and the optional period come from the request, and each session value
                // is copied only when present.
                searchModel.ReportId = Convert.ToInt32(HttpContext.Request["ReportId"]);


                if (!string.IsNullOrEmpty(HttpContext.Request["AllusersDate"]))
                {
                    searchModel.Period = Convert.ToString(HttpContext.Request["AllusersDate"]);
                }


                if (!string.IsNullOrEmpty(Convert.ToString(Session[SessionKey.MainOrganizationKey])))
                {
                    searchModel.MainOrganizationKey = Convert.ToString(Session[SessionKey.MainOrganizationKey]);
                }

                if (!string.IsNullOrEmpty(Convert.ToString(Session[SessionKey.UserTypeKey])))
                {
                    searchModel.UserTypeKey = Convert.ToString(Session[SessionKey.UserTypeKey]);
                }

                if (!string.IsNullOrEmpty(Convert.ToString(Session[SessionKey.MainUserId])))
                {
                    searchModel.UserId = Convert.ToInt32(Session[SessionKey.MainUserId]);
                }

                // ExchangeSubscriptionHosting sessions query as Customer users.
                if (Convert.ToString(Session[SessionKey.Product]).Equals(ProductType.ExchangeSubscriptionHosting))
                {
                    searchModel.UserType = UserType.Customer;
                }

                // Only the first daily usage result is used; no result gives null.
                var model = (from ex in this.reportServiceClient.SelectAllDailyUsages(searchModel) select ex).FirstOrDefault();

                var resultModel = new
                {
                    model
                };
                // The payload is serialized twice, so the body is a JSON string holding JSON text,
                // such as "{\"model\":...}", and the client must parse it twice. Reference loops
                // are skipped rather than followed.
                var toJson = JsonConvert.SerializeObject(Newtonsoft.Json.JsonConvert.SerializeObject(resultModel, Formatting.None, new JsonSerializerSettings
                {
                    ReferenceLoopHandling = ReferenceLoopHandling.Ignore
                }));
                // The AllreportUsage2 action, or an empty result, returns the same double-encoded
                // shape with an all-zero model and a data series count of 0.
                if (actionName.Equals("AllreportUsage2") || model == null)
                {
                    ExchangeUsageReportModel exchangeUsageReportModel = new ExchangeUsageReportModel { ReportId = 0, ReportName = null, ReportPeriod = null, ReportWeekDates = null, ReportResellerChange = 0, ReportResellerCount = 0, ReportArchiveCustomerCount = 0, ReportResourcesCustomerCount = 0, ReportSharedMailBoxChange = 0, ReportSharedMailBoxCustomerCount = 0, ReportMailBoxChange = 0, ReportMailBoxCustomerCount = 0, ReportClientVendorChange = 0, ReportClientVendorCount = 0, ReportUsers = 0, DataSeries = new DataseType { Count = 0 } };
                    var resultAllModel = new
                    {
                        model = exchangeUsageReportModel
                    };
                    var emptytoJson = JsonConvert.SerializeObject(Newtonsoft.Json.JsonConvert.SerializeObject(resultAllModel, Formatting.None, new JsonSerializerSettings
                    {
                        ReferenceLoopHandling = ReferenceLoopHandling.Ignore
                    }));
                    return Content(emptytoJson, "application/json");
                }
                else
                {
                    return Content(toJson, "application/json");
                }
            }
            else
            {
                return null;
            }
        }

        #endregion

    }
}
