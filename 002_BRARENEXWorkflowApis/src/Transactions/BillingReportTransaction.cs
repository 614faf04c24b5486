/*
 * Builds billing figures by loading invoices, payments and invoice items into memory, each load in
 * its own unit-of-work scope, then grouping and summing them with LINQ. Billed narrows invoices to
 * the Unpaid and Paid statuses, so money totals skip every other status while the invoice counts
 * in Stats still see them. Owner scoping follows one rule, Owned: an owner id of 0 or less, or the
 * id of a host user, sees every owner's data. Series turns dated amounts into a fixed run of
 * daily, weekly or monthly buckets ending today. The filter-report methods store and read saved
 * report definitions per user.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using BRARENEX.DAL.Core;
using BRARENEX.DAL.Entities;
using BRARENEX.Workflow.Apis.Models.Iaas;
using BRARENEX.Workflow.Apis.Models.Plan;
using BRARENEX.Workflow.Apis.Models.Report;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;
using SoldPlan = BRARENEX.DAL.Entities.SoldPlan;

namespace BRARENEX.Workflow.Apis.Transactions
{
    /// <summary>
    /// Billing reports computed from the stored invoices (what was billed: cancelled and charged
    /// back invoices left out), their taxes and the paid payments (what was received).
    /// </summary>
    public class BillingReportTransaction : TransactionBase, IBillingReportTransaction
    {
        public BillingReportTransaction(IErrorLogTransaction logger, string transectionName) : base(logger, transectionName)
        {
        }

        /// <summary>Per customer of the owner (every customer for the host or 0).</summary>
        public BillingReportsDto GetBillingReport(BillingReportSearchDto billingReportSearch)
        {
            // A null search is treated as an empty one, which means all owners, all dates, every
            // customer and no paging.
            billingReportSearch = billingReportSearch ?? new BillingReportSearchDto();
            var invoices = Invoices(billingReportSearch.OwnerId, billingReportSearch.FromDate, billingReportSearch.ToDate);
            if (billingReportSearch.UserId > 0)
            {
                // The customer filter runs in memory, after the owner and date filters.
                invoices = invoices.Where(x => x.UserId == billingReportSearch.UserId).ToList();
            }
            var names = UserNames(invoices.Select(x => x.UserId));
            // One row per customer, where Balance is what stays unpaid across that customer's
            // billed invoices. Rows sort by name, and customers with no user record, whose name is
            // null, come first.
            var rows = invoices.GroupBy(x => x.UserId).Select(g => new BillingReportDto
            {
                UserId = g.Key,
                UserName = names.TryGetValue(g.Key, out var name) ? name : null,
                Invoices = g.Count(),
                Amount = g.Sum(x => x.Amount),
                TaxAmount = g.Sum(x => x.TaxAmount),
                Total = g.Sum(x => x.Total),
                Paid = g.Sum(x => x.PaidAmount),
                Balance = g.Sum(x => x.Total - x.PaidAmount)
            }).OrderBy(x => x.UserName).ToList();
            // Totals are summed over all rows before paging, so they stay the same on every page.
            var report = new BillingReportsDto
            {
                TotalRecords = rows.Count,
                Total = rows.Sum(x => x.Total),
                TaxAmount = rows.Sum(x => x.TaxAmount),
                Paid = rows.Sum(x => x.Paid),
                Balance = rows.Sum(x => x.Balance),
                Code = Ok,
                Success = true
            };
            // Page counts from 1, and a Page of 0 or less means the first page. For example, Page
            // 3 with PageSize 10 skips 20 rows and takes 10. A PageSize of 0 or less returns every
            // row.
            report.BillingReports = billingReportSearch.PageSize > 0
                ? rows.Skip(Math.Max(billingReportSearch.Page - 1, 0) * billingReportSearch.PageSize).Take(billingReportSearch.PageSize).ToList()
                : rows;
            return report;
        }

        public InvoiceStatsDto GetOwnerInvoiceStats(int ownerId)
        {
            return Stats(AllInvoices(x => x.OwnerId == ownerId));
        }

        public IncomeStatsDto GetOwnerIncomeStats(int ownerId)
        {
            // Payments are already limited to paid ones on this owner's invoices, or to those of
            // every owner for a host or an id of 0 or less.
            var payments = Payments(ownerId);
            // Today counts payments dated from midnight on, and ThisMonth from the first day of
            // the current month, both in local time. Income has no date limit.
            var month = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1);
            return new IncomeStatsDto
            {
                Income = payments.Sum(x => x.Amount),
                Today = payments.Where(x => x.Date >= DateTime.Today).Sum(x => x.Amount),
                ThisMonth = payments.Where(x => x.Date >= month).Sum(x => x.Amount),
                Code = Ok,
                Success = true
            };
        }

        public InvoiceStatsDto GetUserInvoiceStats(int userId)
        {
            return Stats(AllInvoices(x => x.UserId == userId));
        }

        public FundsStatsDto GetUserFundsStats(int userId)
        {
            // Only unpaid and paid invoices count, and Due adds Total minus PaidAmount over them.
            var invoices = Billed(AllInvoices(x => x.UserId == userId));
            return new FundsStatsDto { Paid = invoices.Sum(x => x.PaidAmount), Due = invoices.Sum(x => x.Total - x.PaidAmount), Code = Ok, Success = true };
        }

        /// <summary>No price multiplier is kept per user: list prices apply.</summary>
        public UsersMultiplierDto GetUsersMultiplier(int userId)
        {
            return new UsersMultiplierDto { UserId = userId, Multiplier = 1, Code = Ok, Success = true };
        }

        public OwnerbillingStatsTowardChildsDto GetOwnerbillingStats(int ownerId)
        {
            var invoices = Billed(AllInvoices(x => x.OwnerId == ownerId));
            return new OwnerbillingStatsTowardChildsDto
            {
                Customers = invoices.Select(x => x.UserId).Distinct().Count(),
                Invoiced = invoices.Sum(x => x.Total),
                Paid = invoices.Sum(x => x.PaidAmount),
                Due = invoices.Sum(x => x.Total - x.PaidAmount),
                Code = Ok,
                Success = true
            };
        }

        public UserbillingStatsTowardOwnerDto GetUserbillingStats(int userId)
        {
            var invoices = Billed(AllInvoices(x => x.UserId == userId));
            return new UserbillingStatsTowardOwnerDto
            {
                OwnerId = invoices.Select(x => x.OwnerId).FirstOrDefault(),
                Invoiced = invoices.Sum(x => x.Total),
                Paid = invoices.Sum(x => x.PaidAmount),
                Due = invoices.Sum(x => x.Total - x.PaidAmount),
                Code = Ok,
                Success = true
            };
        }

        /// <summary>What was invoiced, per day, week or month.</summary>
        public BiilingStatsReportDto GetIncomeStats(BillingStatsSearchDto billingStatsSearchDto)
        {
            // Every invoice is loaded and the owner filter runs per invoice through Owned. A host
            // or an owner id of 0 or less therefore gets all invoices, each adding its Total on
            // its InvoiceDate.
            return Series(billingStatsSearchDto, Billed(AllInvoices(x => true)).Where(x => Owned(x.OwnerId, billingStatsSearchDto.OwnerId))
                .Select(x => Tuple.Create(x.InvoiceDate, x.Total)));
        }

        /// <summary>What was received, per day, week or month.</summary>
        public BiilingStatsReportDto GetCashFlowStats(BillingStatsSearchDto billingStatsSearchDto)
        {
            // Each paid payment adds its Amount on its Date, and owner scoping happens inside
            // Payments.
            return Series(billingStatsSearchDto, Payments(billingStatsSearchDto.OwnerId).Select(x => Tuple.Create(x.Date, x.Amount)));
        }

        public BillingFilterReportsDto GetUserBillingFilterReports(BillingFilterReportSearchDto searchDto)
        {
            using (var scope = new UnitOfWorkScope())
            {
                var query = new UnitOfWork().Repository<BillingFilterReport>().Where(x => x.UserId == searchDto.UserId);
                // A group id of 0 or less returns every saved filter of the user.
                if (searchDto.BillingReportGroupId > 0)
                {
                    query = query.Where(x => x.BillingReportGroupId == searchDto.BillingReportGroupId);
                }
                // Ordering by DisplayIndex and then Id keeps filters that share an index in a
                // stable order.
                var reports = query.OrderBy(x => x.DisplayIndex).ThenBy(x => x.Id).ToList();
                scope.Complete();
                return new BillingFilterReportsDto { BillingFilterReports = reports.Select(ToDto).ToList(), TotalRecords = reports.Count, Code = Ok, Success = true };
            }
        }

        /// <summary>Adds the filter, or updates it when BillingFilterReportId names one.</summary>
        public BillingFilterReportDto AddBillingReportFilter(BillingFilterReportDto userBillingReportDto)
        {
            using (var scope = new UnitOfWorkScope())
            {
                var reports = new UnitOfWork().Repository<BillingFilterReport>();
                // An id of 0 or less starts a new filter. A positive id that matches nothing
                // answers NotFound without writing.
                var report = userBillingReportDto.BillingFilterReportId > 0 ? reports.Get(userBillingReportDto.BillingFilterReportId) : new BillingFilterReport();
                if (report == null)
                {
                    return new BillingFilterReportDto { Code = ((int)HttpStatusCode.NotFound).ToString(), Message = "billing report filter not found" };
                }
                // Every field is overwritten from the DTO, UserId included, so an update can move
                // a filter to another user.
                report.UserId = userBillingReportDto.UserId;
                report.BillingReportGroupId = userBillingReportDto.BillingReportGroupId;
                report.ReportName = userBillingReportDto.ReportName;
                report.DisplayName = userBillingReportDto.DisplayName;
                report.ReportDescription = userBillingReportDto.ReportDescription;
                report.FilterUrl = userBillingReportDto.FilterUrl;
                report.ReportUrl = userBillingReportDto.ReportUrl;
                report.DisplayIndex = userBillingReportDto.DisplayIndex;
                report.IsDefault = userBillingReportDto.IsDefault;
                if (report.Id > 0)
                {
                    reports.Update(report);
                }
                else
                {
                    reports.Add(report);
                }
                scope.Complete();
                return ToDto(report);
            }
        }

        public BillingFilterReportDto GetBillingReportFilterDetail(int reportId)
        {
            using (var scope = new UnitOfWorkScope())
            {
                var report = new UnitOfWork().Repository<BillingFilterReport>().Get(reportId);
                scope.Complete();
                return report == null ? new BillingFilterReportDto { Code = ((int)HttpStatusCode.NotFound).ToString(), Message = "billing report filter not found" } : ToDto(report);
            }
        }

        /// <summary>The tax each customer was billed (of items in InvoiceItemStatus when given).</summary>
        public UserTaxReportsDto GetUserTaxReports(UserTaxReportSearchDto searchDto)
        {
            using (var scope = new UnitOfWorkScope())
            {
                // Only items carrying tax are read. Each filter below applies only when set, and
                // both date bounds are inclusive.
                var query = new UnitOfWork().Repository<InvoiceItems>().Where(x => x.TaxAmount != 0);
                if (searchDto.OwnerId > 0)
                {
                    query = query.Where(x => x.OwnerId == searchDto.OwnerId);
                }
                if (searchDto.UserId > 0)
                {
                    query = query.Where(x => x.UserId == searchDto.UserId);
                }
                if (!string.IsNullOrEmpty(searchDto.InvoiceItemStatus))
                {
                    query = query.Where(x => x.Status == searchDto.InvoiceItemStatus);
                }
                if (searchDto.FromDate.HasValue)
                {
                    query = query.Where(x => x.ItemDate >= searchDto.FromDate.Value);
                }
                if (searchDto.ToDate.HasValue)
                {
                    query = query.Where(x => x.ItemDate <= searchDto.ToDate.Value);
                }
                var items = query.ToList();
                scope.Complete();
                var names = UserNames(items.Select(x => x.UserId));
                // Grouping is by user and owner together, so a customer billed under two owners
                // gets two rows.
                var rows = items.GroupBy(x => new { x.UserId, x.OwnerId }).Select(g => new UserTaxReportDto
                {
                    UserId = g.Key.UserId,
                    OwnerId = g.Key.OwnerId,
                    UserName = names.TryGetValue(g.Key.UserId, out var name) ? name : null,
                    TaxAmount = g.Sum(x => x.TaxAmount),
                    InvoiceItemStatus = searchDto.InvoiceItemStatus,
                    FromDate = searchDto.FromDate,
                    ToDate = searchDto.ToDate
                }).Where(x => string.IsNullOrEmpty(searchDto.UserName) || (x.UserName ?? "").Contains(searchDto.UserName)).ToList();
                return new UserTaxReportsDto { UserTaxReports = rows, TotalRecords = rows.Count, Code = Ok, Success = true };
            }
        }

        public List<PlanResourceDto> GetUserPlanResources(int soldPlanId)
        {
            using (var scope = new UnitOfWorkScope())
            {
                var uow = new UnitOfWork();
                var sold = uow.Repository<SoldPlan>().Get(soldPlanId);
                // An unknown sold plan yields an empty list, so the Select below never reads sold,
                // which is null in that case.
                var resources = sold == null ? new List<PlanResource>() : uow.Repository<PlanResource>().Where(x => x.PlanId == sold.PlanId).OrderBy(x => x.Id).ToList();
                scope.Complete();
                // Each resource quantity is scaled by the sold quantity, with 0 or less counted as
                // 1, so quantity 2 on a plan sold 3 times reports 6. Price passes through
                // unscaled.
                return resources.Select(r => new PlanResourceDto { ResourceId = r.ResourceId, Name = r.Name, IsAddon = r.IsAddon, Quantity = r.Quantity * (sold.Quantity > 0 ? sold.Quantity : 1), Price = r.Price }).ToList();
            }
        }

        /// <summary>No approval flow is kept: an owner cancels at once.</summary>
        public CancelRequestApprovalDto CheckIfCancelRequestNeedsApproval(int invoiceId, int apiUserId)
        {
            return new CancelRequestApprovalDto { NeedsApproval = false };
        }

        private static string Ok => ((int)HttpStatusCode.OK).ToString();

        private static bool Owned(int invoiceOwnerId, int ownerId)
        {
            // Owner 0 or less means no owner filter. Otherwise the invoice must belong to that
            // owner, or the owner must be a host user. Callers pass -1 as the invoice owner to ask
            // only whether the scope is unrestricted.
            return ownerId <= 0 || invoiceOwnerId == ownerId || IsHost(ownerId);
        }

        private static bool IsHost(int userId)
        {
            using (var scope = new UnitOfWorkScope())
            {
                // Every call opens its own scope and queries the User table.
                var host = new UnitOfWork().Repository<User>().Any(u => u.Id == userId && u.IsHost == true);
                scope.Complete();
                return host;
            }
        }

        private static List<Invoice> AllInvoices(System.Linq.Expressions.Expression<Func<Invoice, bool>> where)
        {
            using (var scope = new UnitOfWorkScope())
            {
                // The repository applies the filter and the result is materialized inside the
                // scope, so later LINQ runs on a list.
                var invoices = new UnitOfWork().Repository<Invoice>().Where(where).ToList();
                scope.Complete();
                return invoices;
            }
        }

        private static List<Invoice> Billed(IEnumerable<Invoice> invoices)
        {
            return invoices.Where(x => x.Status == InvoiceTransaction.Unpaid || x.Status == InvoiceTransaction.Paid).ToList();
        }

        private static List<Invoice> Invoices(int ownerId, DateTime? from, DateTime? to)
        {
            // Owned(-1, ownerId) is true exactly when ownerId is 0 or less or belongs to a host,
            // since -1 can never equal a positive owner id.
            var all = !Owned(-1, ownerId) ? AllInvoices(x => x.OwnerId == ownerId) : AllInvoices(x => true);
            // A missing bound leaves that side open. Given bounds are inclusive and compare the
            // full InvoiceDate including its time, so a ToDate at midnight leaves out later
            // invoices of that day.
            return Billed(all.Where(x => (!from.HasValue || x.InvoiceDate >= from.Value) && (!to.HasValue || x.InvoiceDate <= to.Value)));
        }

        /// <summary>The paid payments of invoices of the owner (all for the host or 0).</summary>
        private static List<Payment> Payments(int ownerId)
        {
            using (var scope = new UnitOfWorkScope())
            {
                var uow = new UnitOfWork();
                // Every paid payment is loaded first, and the owner restriction is applied
                // afterwards in memory against the owner's invoice ids.
                var payments = uow.Repository<Payment>().Where(x => x.Status == PaymentTransaction.Paid).ToList();
                if (!Owned(-1, ownerId))
                {
                    var invoiceIds = uow.Repository<Invoice>().Where(x => x.OwnerId == ownerId).Select(x => x.Id).ToList();
                    payments = payments.Where(x => invoiceIds.Contains(x.InvoiceId)).ToList();
                }
                scope.Complete();
                return payments;
            }
        }

        private static InvoiceStatsDto Stats(List<Invoice> invoices)
        {
            // Counts use every invoice passed in, while amounts use only the billed ones. Invoices
            // can exceed Paid plus Unpaid plus Cancelled when other statuses are present.
            var billed = Billed(invoices);
            return new InvoiceStatsDto
            {
                Invoices = invoices.Count,
                PaidInvoices = invoices.Count(x => x.Status == InvoiceTransaction.Paid),
                UnpaidInvoices = invoices.Count(x => x.Status == InvoiceTransaction.Unpaid),
                CancelledInvoices = invoices.Count(x => x.Status == InvoiceTransaction.Cancelled),
                TotalAmount = billed.Sum(x => x.Total),
                PaidAmount = billed.Sum(x => x.PaidAmount),
                DueAmount = billed.Sum(x => x.Total - x.PaidAmount),
                Code = Ok,
                Success = true
            };
        }

        private static BiilingStatsReportDto Series(BillingStatsSearchDto search, IEnumerable<Tuple<DateTime, decimal>> amounts)
        {
            // A null period means daily. The lowered text is echoed back in Period, and anything
            // not starting with "month" or "week" is bucketed daily.
            var period = (search.Period ?? "daily").ToLowerInvariant();
            Func<DateTime, DateTime> start;
            DateTime first;
            if (period.StartsWith("month"))
            {
                // Monthly buckets start on the first of the month: the current month and the 11
                // before it make 12 buckets.
                start = d => new DateTime(d.Year, d.Month, 1);
                first = start(DateTime.Today).AddMonths(-11);
            }
            else if (period.StartsWith("week"))
            {
                // Weeks start on Monday, since (DayOfWeek + 6) % 7 is the number of days since
                // Monday: 2 for Wednesday, 6 for Sunday. This week and the 11 before it are
                // covered.
                start = d => d.Date.AddDays(-(((int)d.DayOfWeek + 6) % 7));
                first = start(DateTime.Today).AddDays(-7 * 11);
            }
            else
            {
                start = d => d.Date;
                // Today and the 29 days before it make 30 daily buckets.
                first = DateTime.Today.AddDays(-29);
            }
            // Amounts before the first bucket are dropped. Each remaining amount is keyed by the
            // start of its bucket, which equals one of the loop's from values because every step
            // keeps bucket alignment.
            var sums = amounts.Where(x => x.Item1 >= first).GroupBy(x => start(x.Item1)).ToDictionary(g => g.Key, g => g.Sum(x => x.Item2));
            var report = new BiilingStatsReportDto { Period = period, Code = Ok, Success = true };
            // Every bucket up to today is emitted, with 0 where nothing fell, and amounts dated
            // after today never get a bucket.
            for (var from = first; from <= DateTime.Today; from = period.StartsWith("month") ? from.AddMonths(1) : from.AddDays(period.StartsWith("week") ? 7 : 1))
            {
                report.Stats.Add(new BillingStatDto { From = from, Amount = sums.TryGetValue(from, out var sum) ? sum : 0 });
            }
            return report;
        }

        private static Dictionary<int, string> UserNames(IEnumerable<int> userIds)
        {
            var ids = userIds.Distinct().ToList();
            using (var scope = new UnitOfWorkScope())
            {
                // Users not found are simply absent from the dictionary, and callers then leave
                // the name null.
                var names = new UnitOfWork().Repository<User>().Where(u => ids.Contains(u.Id)).ToList().ToDictionary(u => u.Id, u => u.UserName);
                scope.Complete();
                return names;
            }
        }

        private static BillingFilterReportDto ToDto(BillingFilterReport report)
        {
            return new BillingFilterReportDto
            {
                BillingFilterReportId = report.Id,
                UserId = report.UserId,
                BillingReportGroupId = report.BillingReportGroupId,
                ReportName = report.ReportName,
                DisplayName = report.DisplayName,
                ReportDescription = report.ReportDescription,
                FilterUrl = report.FilterUrl,
                ReportUrl = report.ReportUrl,
                DisplayIndex = report.DisplayIndex,
                IsDefault = report.IsDefault,
                Code = Ok,
                Success = true
            };
        }
    }
}
