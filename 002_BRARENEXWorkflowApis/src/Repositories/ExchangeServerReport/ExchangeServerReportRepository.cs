/*
 * Answers the Exchange report routes from three sources. Mailbox counts and pages come from the
 * panel's ExgMailbox rows, and saved custom reports are read and written as ExchangeCustomReport
 * rows. Message tracking is asked of the Exchange endpoint that the injected factory gives for an
 * organization. Each read opens its own UnitOfWork, and Reports builds a fresh one on every
 * access, so calls share no state. Mailboxes is the one filter both mailbox reports use, and ToDto
 * is the one mapping of a custom report. Answers carry Code "200" and Success true unless a lookup
 * fails.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Net;
using BRARENEX.Common.Provisioning.Dtos.Exchange;
using BRARENEX.DAL.Core;
using BRARENEX.DAL.Entities;
using BRARENEX.Provisioning.Endpoints.Interfaces;
using BRARENEX.Workflow.Apis.Models.ExchangeServer;
using BRARENEX.Workflow.Apis.Repositories.ExchangeServerReport.Interfaces;

namespace BRARENEX.Workflow.Apis.Repositories.ExchangeServerReport.Interfaces
{
    /// <summary>What ExchangeServerReportTransaction reads and writes of the Exchange reports.</summary>
    public interface IExchangeServerReportRepository
    {
        MailboxStatsReportDto GetExchangeMailboxesStats(MailboxReportSearchDto search);
        ExchangeMailboxReportListDto GetMailboxesReports(MailboxReportSearchDto search);
        void Add(ExchangeCustomReport report);
        ExchangeCustomReport Single(Expression<Func<ExchangeCustomReport, bool>> predicate);
        void Update(ExchangeCustomReport report);
        ExchangeCustomReportsDto GetAllExReports(ExchangeCustomReportSearchDto search);
        ExchangeGenericReportListDto GetGenericReportColumnList(int reportId);
        ExchangeCustomReportDto GetCustomReportDetailsByReportId(int reportId);
        ExchangeCustomReport GetExchangeCustomReport(string reportName, long customerId, int exId);
        MessageTrackingListDto GetMessageTrackingReports(ExchangeMessageTraceReportsSearchDto input);
        TrackingEventListDto GetMessageTracking(ExchangeMessageTraceSearchDto input);
    }
}

namespace BRARENEX.Workflow.Apis.Repositories.ExchangeServerReport
{
    /// <summary>
    /// The Exchange reports over the panel's rows (ExgMailbox, ExchangeCustomReport) in the scope
    /// the transaction opens, and message tracking asked of the organization's Exchange server.
    /// </summary>
    public class ExchangeServerReportRepository : IExchangeServerReportRepository
    {
        /// <summary>
        /// Gives the Exchange endpoint of an organization id. It may return null, which the two
        /// message tracking calls turn into Success false.
        /// </summary>
        private readonly Func<int, IExchangeServerEndpoint> _exchange;

        public ExchangeServerReportRepository(Func<int, IExchangeServerEndpoint> exchangeOfOrganization)
        {
            _exchange = exchangeOfOrganization;
        }

        /// <summary>
        /// The "200" code every successful answer carries, built from HttpStatusCode.OK.
        /// </summary>
        private static string Ok => ((int)HttpStatusCode.OK).ToString();

        /// <summary>
        /// A repository over a new UnitOfWork on every read of the property, so two uses in one
        /// method do not share a unit.
        /// </summary>
        private static Repository<ExchangeCustomReport> Reports => new UnitOfWork().Repository<ExchangeCustomReport>();

        /// <summary>
        /// Filters by server role only when ServerRoleId is above zero, and by organization only
        /// when OrganizationName is set. The name is matched against SystemName or DisplayName, so
        /// several organizations can match and all their mailboxes are kept. A name matching no
        /// organization gives no mailboxes.
        /// </summary>
        private static IQueryable<ExgMailbox> Mailboxes(UnitOfWork uow, MailboxReportSearchDto search)
        {
            var query = uow.Repository<ExgMailbox>().AsQueryable();
            if (search.ServerRoleId > 0)
                query = query.Where(x => x.ServerRoleId == search.ServerRoleId);
            if (!string.IsNullOrEmpty(search.OrganizationName))
            {
                // The organization ids are loaded into memory first, so the mailbox query filters
                // on a fixed list instead of joining organizations.
                var ids = uow.Repository<Organization>().Where(o => o.SystemName == search.OrganizationName || o.DisplayName == search.OrganizationName).Select(o => o.Id).ToList();
                query = query.Where(x => ids.Contains(x.OrganizationId));
            }
            return query;
        }

        public MailboxStatsReportDto GetExchangeMailboxesStats(MailboxReportSearchDto search)
        {
            // Loads the filtered mailboxes once and derives both counts from that list. For
            // example, three mailboxes in organizations 4, 4 and 9 give Mailboxes 3 and
            // Organizations 2.
            var mailboxes = Mailboxes(new UnitOfWork(), search).ToList();
            return new MailboxStatsReportDto
            {
                ServerRoleId = search.ServerRoleId,
                Mailboxes = mailboxes.Count,
                Organizations = mailboxes.Select(x => x.OrganizationId).Distinct().Count(),
                Code = Ok,
                Success = true
            };
        }

        public ExchangeMailboxReportListDto GetMailboxesReports(MailboxReportSearchDto search)
        {
            // Ordering by DisplayName before paging keeps each page's contents the same between
            // requests.
            var query = Mailboxes(new UnitOfWork(), search).OrderBy(x => x.DisplayName);
            // TotalRecords is counted before paging, so it is the size of the whole filtered set.
            var total = query.Count();
            // Page is 1-based, and a Page of zero or less is read as the first page. With PageSize
            // 20 and Page 3 it skips 40 and takes 20. A PageSize of zero or less returns every
            // mailbox unpaged.
            var page = search.PageSize > 0 ? query.Skip(Math.Max(search.Page - 1, 0) * search.PageSize).Take(search.PageSize).ToList() : query.ToList();
            return new ExchangeMailboxReportListDto
            {
                Mailboxes = page.Select(x => new ExchangeMailboxReportDto { MailboxId = x.Id, DisplayName = x.DisplayName, EmailAddress = x.PrimarySmtpAddress, OrganizationId = x.OrganizationId }).ToList(),
                TotalRecords = total,
                Code = Ok,
                Success = true
            };
        }

        public void Add(ExchangeCustomReport report) => Reports.Add(report);

        /// <summary>The one report the predicate names; throws when there is none, as Single does.</summary>
        public ExchangeCustomReport Single(Expression<Func<ExchangeCustomReport, bool>> predicate) => Reports.Where(predicate).Single();

        public void Update(ExchangeCustomReport report) => Reports.Update(report);

        public ExchangeCustomReportsDto GetAllExReports(ExchangeCustomReportSearchDto search)
        {
            // Soft-deleted reports are never listed.
            var query = Reports.Where(x => !x.IsDeleted);
            // UserId is matched against CustomerId; a value of zero or less lists every customer's
            // reports.
            if (search.UserId > 0)
                query = query.Where(x => x.CustomerId == search.UserId);
            // A substring match on the report name; an empty name adds no filter.
            if (!string.IsNullOrEmpty(search.ReportName))
                query = query.Where(x => x.ReportName.Contains(search.ReportName));
            var reports = query.OrderBy(x => x.ReportName).ToList();
            // The list is not paged, so TotalRecords is simply the count of reports returned.
            return new ExchangeCustomReportsDto { ExchangeCustomReports = reports.Select(ToDto).ToList(), TotalRecords = reports.Count, Code = Ok, Success = true };
        }

        /// <summary>The saved report's mailboxes, one record each.</summary>
        public ExchangeGenericReportListDto GetGenericReportColumnList(int reportId)
        {
            // One unit serves the report lookup and both queries below.
            var uow = new UnitOfWork();
            var report = uow.Repository<ExchangeCustomReport>().Get(reportId);
            // A missing or soft-deleted report answers code 404 with Success left unset, instead
            // of throwing.
            if (report == null || report.IsDeleted)
            {
                return new ExchangeGenericReportListDto { Code = ((int)HttpStatusCode.NotFound).ToString(), Message = "report not found" };
            }
            // The report's mailboxes are those of every organization its customer either added or
            // owns.
            var organizationIds = uow.Repository<Organization>().Where(o => o.AddedBy == report.CustomerId || o.OwnerId == report.CustomerId).Select(o => o.Id).ToList();
            // The rows are loaded before the dictionaries are built, so the mapping runs in
            // memory. Each record has the keys DisplayName, PrimarySmtpAddress and MailboxType.
            var records = uow.Repository<ExgMailbox>().Where(x => organizationIds.Contains(x.OrganizationId)).OrderBy(x => x.DisplayName).ToList()
                .Select(x => new Dictionary<string, string> { { "DisplayName", x.DisplayName }, { "PrimarySmtpAddress", x.PrimarySmtpAddress }, { "MailboxType", x.MailboxType } }).ToList();
            return new ExchangeGenericReportListDto { ReportName = report.ReportName, Records = records, RecordCount = records.Count, Code = Ok, Success = true };
        }

        public ExchangeCustomReportDto GetCustomReportDetailsByReportId(int reportId)
        {
            var report = Reports.Get(reportId);
            // As in GetGenericReportColumnList, a missing or soft-deleted report answers 404
            // instead of throwing.
            return report == null || report.IsDeleted
                ? new ExchangeCustomReportDto { Code = ((int)HttpStatusCode.NotFound).ToString(), ErrorMessage = "report not found" }
                : ToDto(report);
        }

        public ExchangeCustomReport GetExchangeCustomReport(string reportName, long customerId, int exId)
        {
            // The name is trimmed and each space becomes a hyphen before comparing, so " My report
            // " is looked up as "My-report". exId excludes that one report, so an edit can check
            // for clashes with other reports while keeping its own name.
            var name = (reportName ?? "").Trim().Replace(" ", "-");
            // Only a live report of the same customer counts as a clash. The first match is
            // returned, or null when there is none.
            return Reports.Where(x => x.ReportName == name && x.CustomerId == customerId && x.Id != exId && !x.IsDeleted).FirstOrDefault();
        }

        public MessageTrackingListDto GetMessageTrackingReports(ExchangeMessageTraceReportsSearchDto input)
        {
            // Success is true only when the factory gives an endpoint for the organization and
            // that endpoint returns a result.
            var result = _exchange(input.OrganizationId)?.GetMessageTraceReport(new ExchangeMessageTraceReportsSearchPDto());
            return new MessageTrackingListDto { MessageTrackingList = new List<MessageTrackingDto>(), Code = Ok, Success = result != null };
        }

        public TrackingEventListDto GetMessageTracking(ExchangeMessageTraceSearchDto input)
        {
            // Success follows the same rule as in GetMessageTrackingReports: an endpoint must
            // exist and must answer.
            var result = _exchange(input.OrganizationId)?.GetMessageTracking(new ExchangeMessageTraceSearchPDto());
            return new TrackingEventListDto { TrackingEvents = new List<TrackingEventDto>(), Code = Ok, Success = result != null };
        }

        /// <summary>
        /// CreatedBy is carried over as ApiUserId; every mapped report answers 200 with Success
        /// true.
        /// </summary>
        private static ExchangeCustomReportDto ToDto(ExchangeCustomReport report)
        {
            return new ExchangeCustomReportDto
            {
                Id = report.Id,
                ReportId = report.ReportId,
                ReportName = report.ReportName,
                CustomerId = report.CustomerId,
                Active = report.Active,
                ApiUserId = report.CreatedBy,
                AddedDate = report.AddedDate,
                Code = Ok,
                Success = true
            };
        }
    }
}
