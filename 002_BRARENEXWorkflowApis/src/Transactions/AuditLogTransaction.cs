/*
 * Writes audit entries and reads them back: one at a time by id, as a filtered page, or as
 * per-period counts of one action. AddAuditLog stamps each entry with the local time, and the
 * report compares against DateTime.Today, so both sides use the server's local clock. Each read
 * runs in its own UnitOfWorkScope and maps rows to AuditLogDto through ToDto, which renames
 * ActionObjectName to Name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using BRARENEX.DAL.Core;
using BRARENEX.DAL.Entities;
using BRARENEX.Workflow.Apis.Models.Report;
using BRARENEX.Workflow.Apis.Models.Shared;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;

namespace BRARENEX.Workflow.Apis.Transactions
{
    /// <summary>
    /// The audit log (AuditLog rows) that AuditAttribute writes after each audited action, and
    /// the counts of an action per day, week or month.
    /// </summary>
    public class AuditLogTransaction : TransactionBase, IAuditLogTransaction
    {
        public AuditLogTransaction(IErrorLogTransaction logger, string transectionName) : base(logger, transectionName)
        {
        }

        public StatusDto AddAuditLog(AuditLogDto audit)
        {
            using (var scope = new UnitOfWorkScope())
            {
                // AuditLogDto.Name is stored as ActionObjectName; ToDto maps it back.
                var log = new UnitOfWork().Repository<AuditLog>().Add(new AuditLog
                {
                    UserId = audit.UserId,
                    UserName = audit.UserName,
                    Module = audit.Module,
                    ActionName = audit.ActionName,
                    ActionObjectId = audit.ActionObjectId,
                    ActionObjectName = audit.Name,
                    RequestUri = audit.RequestUri,
                    HttpMethod = audit.HttpMethod,
                    HttpResponseCode = audit.HttpResponseCode,
                    IPAddress = audit.IPAddress,
                    DateAdded = DateTime.Now
                });
                scope.Complete();
                // The new id is written into the caller's dto after the commit; the returned
                // StatusDto carries only the code and message.
                audit.AuditLogId = log.Id;
                return Status(HttpStatusCode.OK, "audit log added");
            }
        }

        public AuditsDto GetAllAuditLogs(AuditLogSearchDto audit)
        {
            // A null search lists every entry.
            audit = audit ?? new AuditLogSearchDto();
            using (var scope = new UnitOfWorkScope())
            {
                var query = new UnitOfWork().Repository<AuditLog>().AsQueryable();
                // Each filter applies only when set; with none set the query covers the whole
                // table.
                if (audit.UserId != null)
                {
                    query = query.Where(x => x.UserId == audit.UserId);
                }
                if (!string.IsNullOrEmpty(audit.Module))
                {
                    query = query.Where(x => x.Module == audit.Module);
                }
                if (!string.IsNullOrEmpty(audit.ActionName))
                {
                    query = query.Where(x => x.ActionName == audit.ActionName);
                }
                if (audit.FromDate != null)
                {
                    query = query.Where(x => x.DateAdded >= audit.FromDate);
                }
                if (audit.ToDate != null)
                {
                    // Both date bounds are inclusive and compare full date-times, so a ToDate at
                    // midnight leaves out entries later that same day.
                    query = query.Where(x => x.DateAdded <= audit.ToDate);
                }
                // Counted before paging, so TotalRecords covers every page.
                var total = query.Count();
                // Newest first, by Id.
                var logs = Page(query.OrderByDescending(x => x.Id), audit).ToList();
                scope.Complete();
                return new AuditsDto
                {
                    AuditLogs = logs.Select(ToDto).ToList(),
                    TotalRecords = total,
                    Code = ((int)HttpStatusCode.OK).ToString(),
                    Success = true
                };
            }
        }

        /// <summary>The entry, or null when there is none with that id.</summary>
        public AuditLogDto GetAuditLogDetail(int auditLogId)
        {
            using (var scope = new UnitOfWorkScope())
            {
                var log = new UnitOfWork().Repository<AuditLog>().Get(auditLogId);
                scope.Complete();
                return log == null ? null : ToDto(log);
            }
        }

        /// <summary>
        /// How many times the action was audited in each of the last 30 days ("daily"), 12 weeks
        /// from Monday ("weekly") or 12 months ("monthly"); an unknown flag answers 400.
        /// </summary>
        public DailyResUsageReportDto GetExchnageAuditLogsReport(string flag, string actionName)
        {
            var today = DateTime.Today;
            Func<DateTime, DateTime> periodOf;
            DateTime from;
            switch ((flag ?? "").ToLowerInvariant())
            {
                case "daily":
                    periodOf = d => d.Date;
                    // Going 29 days back and counting today gives 30 daily periods, each starting
                    // at midnight.
                    from = today.AddDays(-29);
                    break;
                case "weekly":
                    // Moves each date back to its Monday: ((int)DayOfWeek + 6) % 7 counts the days
                    // since Monday, so Monday gives 0, Wednesday (3) gives 2 and Sunday (0) gives
                    // 6.
                    periodOf = d => d.Date.AddDays(-(((int)d.DayOfWeek + 6) % 7));
                    // This is this week's Monday minus 77 days: eleven earlier weeks plus the
                    // current one make 12.
                    from = periodOf(today).AddDays(-7 * 11);
                    break;
                case "monthly":
                    periodOf = d => new DateTime(d.Year, d.Month, 1);
                    // The first of this month minus 11 months, so 12 months in all.
                    from = periodOf(today).AddMonths(-11);
                    break;
                default:
                    // Success is left unset on this answer.
                    return new DailyResUsageReportDto { Code = ((int)HttpStatusCode.BadRequest).ToString(), Message = "unknown report period: " + flag };
            }
            List<DateTime> dates;
            using (var scope = new UnitOfWorkScope())
            {
                // Only the dates are loaded. Grouping happens in memory because periodOf is a
                // delegate, which the query cannot translate.
                dates = new UnitOfWork().Repository<AuditLog>()
                    .Where(x => x.ActionName == actionName && x.DateAdded >= from).Select(x => x.DateAdded).ToList();
                scope.Complete();
            }
            // Keys are period starts, the same values the loop below steps through, because from
            // is itself a period start.
            var counts = dates.GroupBy(periodOf).ToDictionary(g => g.Key, g => g.Count());
            var usage = new List<ResUsagePeriodDto>();
            // flag cannot be null here, because the switch has already returned for null. Each
            // step moves by a month, a week or a day to match the period, and the loop ends with
            // the period that holds today.
            for (var period = from; period <= today; period = flag.ToLowerInvariant() == "monthly" ? period.AddMonths(1) : period.AddDays(flag.ToLowerInvariant() == "weekly" ? 7 : 1))
            {
                int count;
                // Periods without entries get 0, so the list always has 30 or 12 items, each
                // labelled by its first day.
                usage.Add(new ResUsagePeriodDto { Period = period.ToString("yyyy-MM-dd"), Count = counts.TryGetValue(period, out count) ? count : 0 });
            }
            return new DailyResUsageReportDto { Usage = usage, Code = ((int)HttpStatusCode.OK).ToString(), Success = true };
        }

        private static AuditLogDto ToDto(AuditLog log)
        {
            return new AuditLogDto
            {
                AuditLogId = log.Id,
                UserId = log.UserId,
                UserName = log.UserName,
                Module = log.Module,
                ActionName = log.ActionName,
                ActionObjectId = log.ActionObjectId,
                Name = log.ActionObjectName,
                RequestUri = log.RequestUri,
                HttpMethod = log.HttpMethod,
                HttpResponseCode = log.HttpResponseCode,
                IPAddress = log.IPAddress,
                DateAdded = log.DateAdded
            };
        }
    }
}
