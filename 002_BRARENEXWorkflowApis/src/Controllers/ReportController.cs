/*
 * Exposes the reporting HTTP API under the "reports" prefix, covering disk and bandwidth usage,
 * quotas, dynamic and Exchange custom reports, panel stats and billing. Nearly every action
 * follows the same path. It replaces a null query DTO with an empty one, copies route values into
 * the DTO, and swaps a zero or negative user or owner id for CurrentUserId. It then hands the DTO
 * to one injected transaction service. Results come back either as a plain 200 through
 * Request.CreateResponse or through RespondWithCode, which builds the response from the
 * transaction's result. The only state the controller keeps is the set of readonly transaction
 * references assigned in the constructor; the inactive-mailbox action also reads the database
 * directly through a unit of work.
 */
using BRARENEX.Workflow.Apis.Attributes.Filters;
using BRARENEX.Workflow.Apis.Models.AppRoutes;
using BRARENEX.Workflow.Apis.Models.BandWidthUsage;
using BRARENEX.Workflow.Apis.Models.ExchangeServer;
using BRARENEX.Workflow.Apis.Models.Report;
using BRARENEX.Workflow.Apis.Models.UserPermission;
using BRARENEX.Workflow.Apis.Services.ProvisioningOperations;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;
using BRARENEX.Workflow.BillingAmazon;
using BRARENEX.Common.Helpers;
using BRARENEX.Common.Logging;
using BRARENEX.DAL;
using System.Web;
using System.Web.Http;
using System.Linq;
using System.Net;
using System.Net.Http;
using BRARENEX.Common.Constants;
using BRARENEX.Workflow.Apis.Models.Billing;

namespace BRARENEX.Workflow.Apis.Controllers
{
    [RoutePrefix("reports")]
    [ValidateRights]
    public class ReportController : BaseController
    {
        #region Dependency Injection
        /// <summary>
        /// Transaction services injected through the constructor; actions forward their prepared
        /// DTOs or ids to these and never reassign them.
        /// </summary>
        private readonly IQuotaReportTransaction _quotaReportTransaction;
        private readonly IUserPermissionsTransaction _userPermissionsTransaction;
        private readonly IBillingReportTransaction _billingReportTransaction;
        private readonly IExchangeServerReportTransaction _exchangeServerReportTransaction;
        private readonly IBandWidthUsageTransaction _bandWidthUsageTransaction;
        private readonly IDiskUsageTransaction _diskUsageTransaction;
        private readonly IUserTransaction _userTransaction;
        private readonly IInvoiceTransaction _invoiceTransaction;
        private readonly IExgMailboxTransaction _exgMailboxTransaction;
        private readonly IOrganizationTransaction _organizationTransaction;
        /// <summary>
        /// Parameters arrive in a different order from the field declarations, so each is assigned
        /// by name below; adding a dependency means adding both a parameter and an assignment.
        /// </summary>
        public ReportController(IDiskUsageTransaction diskUsageTransaction,
            IBandWidthUsageTransaction bandWidthUsageTransaction,
            IQuotaReportTransaction quotaReportTransaction,
            IUserPermissionsTransaction userPermTransaction,
            IBillingReportTransaction billingReportTransaction,
            IUserTransaction userTransaction,
            IExchangeServerReportTransaction exchangeServerReportTransaction,
            IInvoiceTransaction invoiceTransaction,
            IExgMailboxTransaction exgMailboxTransaction,
            IOrganizationTransaction organizationTransaction)
        {

            _quotaReportTransaction = quotaReportTransaction;
            _userPermissionsTransaction = userPermTransaction;
            _billingReportTransaction = billingReportTransaction;
            _exchangeServerReportTransaction = exchangeServerReportTransaction;
            _bandWidthUsageTransaction = bandWidthUsageTransaction;
            _diskUsageTransaction = diskUsageTransaction;
            _userTransaction = userTransaction;
            _exgMailboxTransaction = exgMailboxTransaction;
            _organizationTransaction = organizationTransaction;
            _invoiceTransaction = invoiceTransaction;
        }
        #endregion

        #region BandWidth/Disk Usage

        [HttpGet]
        [Route("disk-usage-report/{flag}")]
        public HttpResponseMessage DiskUsageReport(string flag, [FromUri]UsageSearchDto searchDto)
        {
            // FromUri binding can leave the DTO null, and the property assignments below would
            // then throw, so an empty DTO is used instead.
            searchDto = searchDto ?? new UsageSearchDto();
            // The route segment always overrides any Flag sent in the query string.
            searchDto.Flag = flag;
            // A positive UserId from the query is kept, e.g. UserId=42 reports on user 42; zero,
            // negative or absent (0) falls back to the calling user.
            searchDto.UserId = searchDto.UserId > 0 ? searchDto.UserId : CurrentUserId;
            return Request.CreateResponse(HttpStatusCode.OK, _diskUsageTransaction.DiskUsageReport(searchDto));
        }

        [HttpGet]
        [Route("disk-usage-users-report")]
        public HttpResponseMessage DiskUsageUsersList([FromUri]UsersUsageSearchDto searchDto)
        {
            // Same null guard as the usage reports, so OwnerId can be read and written safely.
            searchDto = searchDto ?? new UsersUsageSearchDto();
            // OwnerId selects whose child users are listed; 0 or below means the caller's own
            // users.
            searchDto.OwnerId = searchDto.OwnerId > 0 ? searchDto.OwnerId : CurrentUserId;
            return Request.CreateResponse(HttpStatusCode.OK, _diskUsageTransaction.DiskUsageUsersList(searchDto));
        }

        [HttpGet]
        [Route("bandwidth-usage-report/{flag}")]
        public HttpResponseMessage BandwidthUsageReport(string flag, [FromUri]UsageSearchDto searchDto)
        {
            // Mirrors DiskUsageReport: null DTO replaced, route flag copied, user id defaulted,
            // then the bandwidth transaction is called instead of the disk one.
            searchDto = searchDto ?? new UsageSearchDto();
            searchDto.Flag = flag;
            searchDto.UserId = searchDto.UserId > 0 ? searchDto.UserId : CurrentUserId;
            return Request.CreateResponse(HttpStatusCode.OK, _bandWidthUsageTransaction.BandwidthUsageReport(searchDto));
        }

        private string ConvertBytesToMb(string value)
        {
            return double.TryParse(value, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out var bytes)
                ? (bytes / (1024 * 1024)).ToString("0.##", System.Globalization.CultureInfo.InvariantCulture) : value;
        }
        private bool CheckUserRoleRight(int apiUserId, string roleName = "")
        {
            return true;
        }

        [HttpGet]
        [Route("bandwidth-usage-users-report")]
        public HttpResponseMessage BandwidthUsageUsersList([FromUri]UsersUsageSearchDto searchDto)
        {
            // Mirrors DiskUsageUsersList but routes the owner-scoped search to the bandwidth
            // transaction.
            searchDto = searchDto ?? new UsersUsageSearchDto();
            searchDto.OwnerId = searchDto.OwnerId > 0 ? searchDto.OwnerId : CurrentUserId;
            return Request.CreateResponse(HttpStatusCode.OK, _bandWidthUsageTransaction.BandwidthUsageUsersList(searchDto));
        }
        #endregion

        #region Quota Reports
        [Route("quota")]
        [HttpGet]
        public HttpResponseMessage GetUserQuotaReport([FromUri] QuotaReportSearchDto searchParams)
        {
            // Null query DTO is replaced before UserId is read, so a bare "reports/quota" request
            // reports on the caller.
            searchParams = searchParams ?? new QuotaReportSearchDto();
            searchParams.UserId = searchParams.UserId > 0 ? searchParams.UserId : CurrentUserId;
            return Request.CreateResponse(HttpStatusCode.OK, _quotaReportTransaction.GetQuotaReport(searchParams));
        }

        /// <summary>
        /// Two routes share this action: without the userId segment the parameter keeps its default
        /// 0 and the caller is used; with it, the min(1) constraint guarantees an explicit id of at
        /// least 1.
        /// </summary>
        [Route("quota/allocated-resource-report")]
        [Route("quota/{userId:int:min(1)}/allocated-resource-report")]
        [HttpGet]
        public HttpResponseMessage GetUserAllocatedResourcesReport([FromUri] string resourceNames, int userId = 0)
        {
            // resourceNames is passed through unchanged from the query string, so it may be null
            // when the client omits it.
            var report = _quotaReportTransaction.GetUserAllocatedResourcesReport(new QuotaReportSearchDto { UserId = userId > 0 ? userId : CurrentUserId, ResourceNames = resourceNames });
            return Request.CreateResponse(HttpStatusCode.OK, report);
        }

        #endregion

        #region Core/Custom Reports
        [Route("dynamic-reports")]
        [HttpGet]
        [ValidateModel]
        public HttpResponseMessage GetAllReports([FromUri] DynamicReportsSearchDto searchDto)
        {
            // The search DTO is passed along after only a null check; ValidateModel runs on the
            // bound model before this line.
            return Request.CreateResponse(HttpStatusCode.OK, _quotaReportTransaction.GetAllDynamicReports(searchDto ?? new DynamicReportsSearchDto()));
        }

        [Route("dynamic-reports/{reportId:int:min(1)}")]
        [HttpGet]
        [ValidateModel]
        public HttpResponseMessage GetDynamicReportDetail(int reportId)
        {
            // RespondWithCode lets the transaction's result decide the status instead of a fixed
            // 200.
            return RespondWithCode(_quotaReportTransaction.GetDynamicReportDetail(reportId));
        }

        [Route("dynamic-reports/{reportId:int:min(1)}/filters")]
        [HttpPost]
        [ValidateModel]
        [Audit("Report", "AddDynamicReportFilter", "ReportId", "input.DisplayName")]
        public HttpResponseMessage AddDynamicReportFilter(int reportId, DynamicReportFilterDto input)
        {
            // Route id and caller identity overwrite whatever ReportId and UserId the body
            // carried, so a filter is always created on the addressed report for the current user.
            input.ReportId = reportId;
            input.UserId = CurrentUserId;
            return RespondWithCode(_quotaReportTransaction.AddDynamicReportFilter(input));
        }

        [Route("dynamic-reports/{reportId:int:min(1)}/filters/{filterId:int:min(1)}")]
        [HttpPut]
        [ValidateModel]
        [Audit("Report", "UpdateDynamicReportFilter", "filterId", "input.DisplayName")]
        public HttpResponseMessage UpdateDynamicReportFilter(int reportId, int filterId, DynamicReportFilterDto input)
        {
            // Both ids come from the route, so body values for ReportId and FilterId are ignored.
            input.ReportId = reportId;
            input.FilterId = filterId;
            return RespondWithCode(_quotaReportTransaction.UpdateDynamicReportFilter(input));
        }

        [Route("dynamic-reports/{reportId:int:min(1)}/filters/{filterId:int:min(1)}")]
        [HttpDelete]
        [Audit("Report", "DeleteDynamicReportFilter", "filterId", "")]
        public HttpResponseMessage DeleteDynamicReportFilter(int reportId, int filterId)
        {
            // The filter is located by filterId together with the current user id; the reportId
            // route value only shapes the URL here.
            return RespondWithCode(_quotaReportTransaction.DeleteDynamicReportFilter(filterId, CurrentUserId));
        }

        [Route("dynamic-reports/{reportId:int:min(1)}/filters")]
        [HttpGet]
        [ValidateModel]
        public HttpResponseMessage GetDynamicReportFilters(int reportId)
        {
            // Filters are listed per report and per caller, so two users see different filter sets
            // for the same reportId.
            return Request.CreateResponse(HttpStatusCode.OK, _quotaReportTransaction.GetDynamicReportFilters(reportId, CurrentUserId));
        }

        [Route("dynamic-reports/{reportId:int:min(1)}/filters/{filterId:int:min(1)}")]
        [HttpGet]
        [ValidateModel]
        public HttpResponseMessage GetDynamicReportFilterOperations(int reportId, int filterId)
        {
            // Only filterId reaches the transaction; the reportId segment is not forwarded.
            return RespondWithCode(_quotaReportTransaction.GetDynamicReportFilterOperations(filterId));
        }

        [Route("dynamic-reports/{reportId:int:min(1)}/columns")]
        [HttpGet]
        [ValidateModel]
        public HttpResponseMessage GetReprtColumns(int reportId)
        {
            // Columns are fetched with the caller's id, matching how filters are scoped.
            return Request.CreateResponse(HttpStatusCode.OK, _quotaReportTransaction.GetDynamicReportColumns(reportId, CurrentUserId));
        }


        /// <summary>
        /// Web API attribute routing ranks literal segments above parameters, so single-segment
        /// paths such as "quota", "panel-summary" and "users-websites" reach their own actions; any
        /// other single segment is taken as a report name here.
        /// </summary>
        [Route("{reportName}")]
        [HttpGet]
        public HttpResponseMessage GetDynamicReport(string reportName, [FromUri]DynamicReportResultSearchDto searchDto)
        {
            // Null guard before the report name and user are stamped on the search.
            searchDto = searchDto ?? new DynamicReportResultSearchDto();
            searchDto.ReportName = reportName;
            // UserId is always the caller here, unlike the usage and quota actions, which accept
            // an override from the query.
            searchDto.UserId = CurrentUserId;
            return RespondWithCode(_quotaReportTransaction.GetDynamicReportResult(searchDto));
        }
        #endregion

        #region Exchange Reports

        /// <summary>
        /// The min(0) constraint accepts 0 as a server role id, so 0 is passed on as a real filter
        /// value rather than replaced by the caller.
        /// </summary>
        [HttpGet]
        [Route("exchange/{serverRoleId:int:min(0)}/mailbox")]
        public HttpResponseMessage GetExchangeServerMailboxStatsReport(int serverRoleId)
        {
            // A fresh DTO carries only ServerRoleId; no query filters are bound for the stats
            // report.
            return Request.CreateResponse(HttpStatusCode.OK, _exchangeServerReportTransaction.GetExchangeServerMailboxStatsReport(new MailboxReportSearchDto { ServerRoleId = serverRoleId }));
        }

        [HttpGet]
        [Route("exchange/{serverRoleId:int:min(0)}/mailbox-list")]
        public HttpResponseMessage GetExchangeServerMailboxListReport(int serverRoleId, [FromUri]MailboxReportSearchDto search)
        {
            // The list report does accept query filters, and the route's serverRoleId overrides
            // any value in them.
            search = search ?? new MailboxReportSearchDto();
            search.ServerRoleId = serverRoleId;
            return Request.CreateResponse(HttpStatusCode.OK, _exchangeServerReportTransaction.GetExchangeServerMailboxListReport(search));
        }

        [HttpGet]
        [Route("exchange/inactive-mailboxes")]
        public HttpResponseMessage GetInActiveMailboxes(string organizationName, int noOfDays)
        {
            // The organization id is resolved from its system name before the transaction is
            // called, because GetOrganizationDetails takes an id.
            int organizationId;
            // The lookup runs inside its own unit-of-work scope, which is completed before leaving
            // the using block.
            using (var scope = new BRARENEX.DAL.Core.UnitOfWorkScope())
            {
                // FirstOrDefault on the projected int yields 0 when no organization has that
                // SystemName, which the check below treats as not found.
                organizationId = new BRARENEX.DAL.Core.UnitOfWork().Repository<BRARENEX.DAL.Entities.Organization>()
                    .Where(o => o.SystemName == organizationName).Select(o => o.Id).FirstOrDefault();
                scope.Complete();
            }
            // Example: organizationName=unknown gives organizationId 0, so the request ends here
            // with 404 and a Success=false body instead of reaching the mailbox query.
            if (organizationId == 0)
                return Request.CreateResponse(HttpStatusCode.NotFound, new { Success = false, Message = "organization not found" });
            var organization = _organizationTransaction.GetOrganizationDetails(organizationId);
            // noOfDays is handed to the mailbox transaction together with the loaded organization
            // details.
            return Request.CreateResponse(HttpStatusCode.OK, _exgMailboxTransaction.GetInActiveMailboxes(organization, noOfDays));
        }

        /// <summary>
        /// The Audit attribute records the report command from the body alongside the action name.
        /// </summary>
        [HttpPost]
        [Route("exchange/custom-report")]
        [ValidateModel]
        [Audit("Report", "SaveExchangeCustomReport", "", "input.ReportCommand")]
        public HttpResponseMessage SaveExchangeCustomReport(ExchangeCustomReportDto input)
        {
            // ApiUserId is always the caller, recording who saved the report.
            input.ApiUserId = CurrentUserId;
            // CustomerId is the report's owner; 0 or below makes the caller the owner too, while a
            // positive value saves it for that customer.
            input.CustomerId = input.CustomerId > 0 ? input.CustomerId : CurrentUserId;
            return RespondWithCode(_exchangeServerReportTransaction.SaveExchangeCustomReport(input));
        }

        [Route("exchange/custom-report")]
        [HttpGet]
        [ValidateModel]
        public HttpResponseMessage GetAllExchangeCustomReports([FromUri]ExchangeCustomReportSearchDto exchangeCustomReport)
        {
            // Null search DTO replaced so the transaction always receives an object.
            return Request.CreateResponse(HttpStatusCode.OK, _exchangeServerReportTransaction.GetAllExchangeCustomReports(exchangeCustomReport ?? new ExchangeCustomReportSearchDto()));
        }

        /// <summary>
        /// The route Name allows URLs for this action to be generated by name, e.g. through
        /// Url.Link.
        /// </summary>
        [Route("exchange/custom-report/{reportId:int:min(1)}",Name = "GetExchangeCustomReportDetails")]
        [HttpGet]
        public HttpResponseMessage GetExchangeCustomReportDetails(int reportId)
        {
            return RespondWithCode(_exchangeServerReportTransaction.GetCustomReportDetails(reportId));
        }


        [Route("exchange/custom-report/{reportId:int:min(1)}/view-result", Name = "GetExchangeCustomReportResult")]
        [HttpGet]
        public HttpResponseMessage GetExchangeCustomReportResult(int reportId)
        {
            // Viewing a result builds the report from its stored definition via
            // CreateGenericReport, keyed only by reportId.
            return RespondWithCode(_exchangeServerReportTransaction.CreateGenericReport(reportId));
        }


        [Route("exchange/custom-report/{reportId:int:min(1)}")]
        [HttpDelete]
        [Audit("Report", "DeleteCustomReport", "ReportId", "")]
        public HttpResponseMessage DeleteCustomReport(int reportId)
        {
            // Deletion passes the caller's id along with the report id.
            return RespondWithCode(_exchangeServerReportTransaction.DeleteCustomReport(reportId, CurrentUserId));
        }



        [Route("exchange/custom-report/{reportId:int:min(1)}")]
        [HttpPut]
        [Audit("Report", "UpdateExgCustomReport", "ReportId", "")]
        [ValidateModel]
        public HttpResponseMessage UpdateExgCustomReport(int reportId, ExchangeCustomReportDto input)
        {
            // The route id overrides any Id in the body, and ApiUserId records the caller;
            // CustomerId is left as the body supplied it.
            input.Id = reportId;
            input.ApiUserId = CurrentUserId;
            return RespondWithCode(_exchangeServerReportTransaction.UpdateExgCustomReport(input));
        }

      
        [Route("exchange/organization-offers/{organizationId:int:min(1)}")]
        [HttpGet]
        [ValidateModel]
        public HttpResponseMessage GetOrganizationOffersReport(int organizationId)
        {
            // Served from the organization transaction even though it sits under the exchange
            // path.
            return Request.CreateResponse(HttpStatusCode.OK, _organizationTransaction.GetOrganizationOffersReport(organizationId));
        }

        /// <summary>
        /// Named route, like the custom report routes, so it can be targeted by name when
        /// generating links.
        /// </summary>
        [Route("exchange/message-trace-report", Name = "GetExchangeMessageTrackingReport")]
        [HttpGet]
        public HttpResponseMessage GetExchangeMessageTrackingReport([FromUri] ExchangeMessageTraceReportsSearchDto input)
        {
            // The bound input is forwarded without a null guard or user defaulting.
            return Request.CreateResponse(HttpStatusCode.OK, _exchangeServerReportTransaction.GetExchangeMessageTrackingReport(input));
        }

        [Route("exchange/message-trace", Name = "GetExchangeMessageTracking")]
        [HttpGet]
        public HttpResponseMessage GetExchangeMessageTracking([FromUri] ExchangeMessageTraceSearchDto input)
        {
            // Message tracking search is forwarded as bound, in the same way as the trace report
            // above.
            return Request.CreateResponse(HttpStatusCode.OK, _exchangeServerReportTransaction.GetMessageTracking(input));
        }

        #endregion

        #region QuotaOverview

        [Route("quota/consumed")]
        [HttpGet]
        public HttpResponseMessage GetConsumedResources()
        {
            // Consumption is always reported for the caller; this route takes no user override.
            return Request.CreateResponse(HttpStatusCode.OK, _quotaReportTransaction.GetConsumedQuotaReport(new QuotaReportSearchDto { UserId = CurrentUserId }));
        }

        [Route("quota/daily-consumed")]
        [HttpGet]
        public HttpResponseMessage GetDailyResourcesUsage()
        {
            // The Period string selects the aggregation the quota transaction applies, here
            // "daily", for the caller only.
            return Request.CreateResponse(HttpStatusCode.OK, _quotaReportTransaction.GetResourcesUsage(new QuotaUsageSearchDto { UserId = CurrentUserId, Period = "daily" }));
        }

        [Route("quota/monthly-consumed")]
        [HttpGet]
        public HttpResponseMessage GetMonthlyResourcesUsage([FromUri] int userId = 0)
        {
            // Same call with Period "monthly", but an optional userId query value can pick another
            // user; 0 or absent means the caller.
            return Request.CreateResponse(HttpStatusCode.OK, _quotaReportTransaction.GetResourcesUsage(new QuotaUsageSearchDto { UserId = userId > 0 ? userId : CurrentUserId, Period = "monthly" }));
        }

        #endregion

        #region Panel user report
        [Route("panel-summary")]
        [HttpGet]
        public HttpResponseMessage GetPanelStats()
        {
            // Panel statistics are scoped by OwnerId, set to the caller.
            return Request.CreateResponse(HttpStatusCode.OK, _quotaReportTransaction.GetPanelStats(new BRARENEX.Workflow.Apis.Models.Shared.StatsSearchDto { OwnerId = CurrentUserId }));
        }
        #endregion

        [Route("users-websites")]
        [HttpGet]
        [AllowAnonymous]
        public HttpResponseMessage GetUserssWebsitesReport(int currentPage = 1,int pageSize = 100)
        {
            // Paging defaults are page 1 with 100 rows when the query omits them; the values are
            // passed on as given.
            return Request.CreateResponse(HttpStatusCode.OK, _quotaReportTransaction.GetUsersWebsitesStats(new BRARENEX.Workflow.Apis.Models.Shared.StatsUserSearchDto { Page = currentPage, PageSize = pageSize }));
        }

        #region Billing reports


        [HttpGet]
        [Route("billing/{userId:int:min(0)}/client-invoice-stats")]
        public HttpResponseMessage GetUserInvoiceStats(int userId)
        {
            // userId 0 stands for the caller, e.g. billing/0/client-invoice-stats uses
            // CurrentUserId while billing/7/client-invoice-stats uses user 7.
            return Request.CreateResponse(HttpStatusCode.OK, _billingReportTransaction.GetUserInvoiceStats(userId > 0 ? userId : CurrentUserId));
        }

        [HttpGet]
        [Route("billing/{userId:int:min(0)}/child-stats")]
        public HttpResponseMessage GetChildbillingStats(int userId)
        {
            // Same 0-means-caller rule, calling the owner-level billing stats for the chosen user.
            return Request.CreateResponse(HttpStatusCode.OK, _billingReportTransaction.GetOwnerbillingStats(userId > 0 ? userId : CurrentUserId));
        }

        [HttpGet]
        [Route("billing/{userId:int:min(0)}/user-stats")]
        public HttpResponseMessage GetUserbillingStats(int userId)
        {
            // Same 0-means-caller rule for the single user's billing stats.
            return Request.CreateResponse(HttpStatusCode.OK, _billingReportTransaction.GetUserbillingStats(userId > 0 ? userId : CurrentUserId));
        }

        [HttpGet]
        [Route("billing/customer-report")]
        public HttpResponseMessage GetBillingReport([FromUri] BillingReportSearchDto searchParams)
        {
            // Null guard so OwnerId can be defaulted; the report covers the owner's customers.
            searchParams = searchParams ?? new BillingReportSearchDto();
            searchParams.OwnerId = searchParams.OwnerId > 0 ? searchParams.OwnerId : CurrentUserId;
            return Request.CreateResponse(HttpStatusCode.OK, _billingReportTransaction.GetBillingReport(searchParams));
        }

        [Route("billing/user-tax-reports")]
        [HttpGet]
        public HttpResponseMessage GetUserTaxReports([FromUri] UserTaxReportSearchDto searchParams)
        {
            // Tax reports follow the same owner defaulting as the customer billing report.
            searchParams = searchParams ?? new UserTaxReportSearchDto();
            searchParams.OwnerId = searchParams.OwnerId > 0 ? searchParams.OwnerId : CurrentUserId;
            return Request.CreateResponse(HttpStatusCode.OK, _billingReportTransaction.GetUserTaxReports(searchParams));
        }

        [Route("billing/incomestats/daily")]
        [HttpGet]
        public HttpResponseMessage GetDailyIncomeStats()
        {
            // Income stats are always for the caller; only the Period string differs between the
            // daily, monthly and weekly actions.
            return Request.CreateResponse(HttpStatusCode.OK, _billingReportTransaction.GetIncomeStats(new BillingStatsSearchDto { OwnerId = CurrentUserId, Period = "daily" }));
        }

        [HttpGet]
        [Route("billing/incomestats/monthy")]
        public HttpResponseMessage GetMonthlyIncomeStats()
        {
            // Monthly variant; the route segment reads "monthy" while the Period value is
            // "monthly".
            return Request.CreateResponse(HttpStatusCode.OK, _billingReportTransaction.GetIncomeStats(new BillingStatsSearchDto { OwnerId = CurrentUserId, Period = "monthly" }));
        }

        [Route("billing/incomestats/weekly")]
        [HttpGet]
        public HttpResponseMessage GetWeeklyIncomeStats()
        {
            // Weekly variant of the income stats call.
            return Request.CreateResponse(HttpStatusCode.OK, _billingReportTransaction.GetIncomeStats(new BillingStatsSearchDto { OwnerId = CurrentUserId, Period = "weekly" }));
        }

        [HttpGet]
        [Route("billing/cashflow/daily")]
        public HttpResponseMessage GetDailyCashFlowStats()
        {
            // Cash-flow stats use the same owner and period scheme as income stats but call
            // GetCashFlowStats.
            return Request.CreateResponse(HttpStatusCode.OK, _billingReportTransaction.GetCashFlowStats(new BillingStatsSearchDto { OwnerId = CurrentUserId, Period = "daily" }));
        }

        [Route("billing/cashflow/monthy")]
        [HttpGet]
        public HttpResponseMessage GetMonthlyCashFlowStats()
        {
            // Monthly cash flow; route segment "monthy", Period "monthly".
            return Request.CreateResponse(HttpStatusCode.OK, _billingReportTransaction.GetCashFlowStats(new BillingStatsSearchDto { OwnerId = CurrentUserId, Period = "monthly" }));
        }

        [HttpGet]
        [Route("billing/cashflow/weekly")]
        public HttpResponseMessage GetWeeklyCashFlowStats()
        {
            // Weekly variant of the cash-flow stats call.
            return Request.CreateResponse(HttpStatusCode.OK, _billingReportTransaction.GetCashFlowStats(new BillingStatsSearchDto { OwnerId = CurrentUserId, Period = "weekly" }));
        }

        #region Billing Reports Row Filter

        [Route("billing/filters")]
        [ValidateModel]
        [HttpGet]
        public HttpResponseMessage GetAllFilterBillingReports([FromUri] BillingFilterReportSearchDto searchDto)
        {
            // Filters are listed only for the caller, since UserId is overwritten after the null
            // guard.
            searchDto = searchDto ?? new BillingFilterReportSearchDto();
            searchDto.UserId = CurrentUserId;
            return Request.CreateResponse(HttpStatusCode.OK, _billingReportTransaction.GetUserBillingFilterReports(searchDto));
        }
        
        [Route("billing/filters")]
        [HttpPost]
        [Audit("Report", "AddBillingReportsFilter", "input.BillingReportGroupId", "")]
        [ValidateModel]
        public HttpResponseMessage AddBillingReportsFilter(BillingFilterReportDto input)
        {
            // Setting the id to 0 means this call always goes to AddBillingReportFilter as a new
            // filter, whatever id the body held.
            input.BillingFilterReportId = 0;
            input.UserId = CurrentUserId;
            return RespondWithCode(_billingReportTransaction.AddBillingReportFilter(input));
        }

        [Route("billing/filters/{filterId:int:min(1)}")]
        [HttpPut]
        [ValidateModel]
        [Audit("Report", "UpdateBillingReportFilter", "filterId", "")]
        public HttpResponseMessage UpdateBillingReportFilter(int filterId, BillingFilterReportDto input)
        {
            // Updating calls the same AddBillingReportFilter method, with the route's filterId in
            // place of 0 and the caller as UserId.
            input.BillingFilterReportId = filterId;
            input.UserId = CurrentUserId;
            return RespondWithCode(_billingReportTransaction.AddBillingReportFilter(input));
        }

        [Route("billing/filters/{reportId:int:min(1)}")]
        [HttpGet]
        [ValidateModel]
        public HttpResponseMessage GetBillingReportFilterDetail(int reportId)
        {
            // The route value, named reportId here, is the filter id passed to the detail lookup.
            return RespondWithCode(_billingReportTransaction.GetBillingReportFilterDetail(reportId));
        }


        #endregion

        #endregion
    }
}
