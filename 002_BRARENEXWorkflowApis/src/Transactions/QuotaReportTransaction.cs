/*
 * Builds quota, usage, statistics and dynamic-report results for the workflow API, each inside its
 * own UnitOfWorkScope that is completed once the reads or writes are done. Quotas are never
 * stored: the private Quotas helper derives them from the user's enabled sold plans and their
 * PlanResource rows, and three public reports share it. Dynamic reports find an entity type by the
 * report's Source name and load that whole table through the generic Rows method via reflection.
 * They then project the configured columns to strings and filter in memory with Matches. Every
 * response carries the HTTP status number as a string in Code.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Reflection;
using BRARENEX.DAL.Core;
using BRARENEX.DAL.Core.Base;
using BRARENEX.DAL.Entities;
using BRARENEX.Workflow.Apis.Models.Report;
using BRARENEX.Workflow.Apis.Models.Shared;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;
using LinqToDB;

namespace BRARENEX.Workflow.Apis.Transactions
{
    /// <summary>
    /// Quota and usage reports computed from what was sold: a user's quota is the resources and
    /// add-ons of the plans it bought (PlanResource quantity times the sale's quantity). Dynamic
    /// reports show named columns of the rows of one stored table (DynamicReports, their
    /// DynamicReportsColumn and each user's DynamicReportsFilter).
    /// </summary>
    public class QuotaReportTransaction : TransactionBase, IQuotaReportTransaction
    {
        /// <summary>
        /// Operations a stored filter may hold; Add and Update reject anything else by exact,
        /// case-sensitive match, and ToDto sends this list back to clients.
        /// </summary>
        public static readonly string[] FilterOperations = { "equals", "contains", "greater", "less" };

        public QuotaReportTransaction(IErrorLogTransaction logger, string transectionName) : base(logger, transectionName)
        {
        }

        public QuotaReportDto GetQuotaReport(QuotaReportSearchDto quotaReportSeachDetails)
        {
            // Quotas with a null name list returns every resource and add-on of the user's enabled
            // sold plans.
            return new QuotaReportDto { UserId = quotaReportSeachDetails.UserId, Quotas = Quotas(quotaReportSeachDetails.UserId, null), Code = Ok, Success = true };
        }

        public ConsumedQuotaReportDto GetConsumedQuotaReport(QuotaReportSearchDto quotaReportSeachDetails)
        {
            using (var scope = new UnitOfWorkScope())
            {
                var uow = new UnitOfWork();
                // Disabled sold plans are left out, so they count toward neither the price nor the
                // quotas.
                var sold = uow.Repository<SoldPlan>().Where(x => x.UserId == quotaReportSeachDetails.UserId && !x.IsDisabled).ToList();
                var planIds = sold.Select(x => x.PlanId).ToList();
                // Plans and resources are loaded once for all sold plans and matched in memory
                // below, so a plan bought twice is read only once.
                var plans = uow.Repository<Plan>().Where(x => planIds.Contains(x.Id)).ToList();
                var resources = uow.Repository<PlanResource>().Where(x => planIds.Contains(x.PlanId)).ToList();
                scope.Complete();
                return new ConsumedQuotaReportDto
                {
                    UserId = quotaReportSeachDetails.UserId,
                    SoldPlans = sold.Count,
                    PeriodPrice = sold.Sum(s => Math.Max(s.Quantity, 1) * ((plans.FirstOrDefault(p => p.Id == s.PlanId)?.Price ?? 0)
                        + resources.Where(r => r.PlanId == s.PlanId).Sum(r => r.Quantity * r.Price))),
                    Quotas = Quotas(quotaReportSeachDetails.UserId, null),
                    Code = Ok,
                    Success = true
                };
            }
        }

        public QuotaReportDto GetUserAllocatedResourcesReport(QuotaReportSearchDto quotaReportSeachDetails)
        {
            // A list such as " cpu, ,ram " becomes ["cpu","ram"], with blank entries dropped; a
            // null or blank string means no name filter.
            var names = string.IsNullOrWhiteSpace(quotaReportSeachDetails.ResourceNames) ? null
                : quotaReportSeachDetails.ResourceNames.Split(',').Select(x => x.Trim()).Where(x => x.Length > 0).ToList();
            return new QuotaReportDto { UserId = quotaReportSeachDetails.UserId, Quotas = Quotas(quotaReportSeachDetails.UserId, names), Code = Ok, Success = true };
        }

        /// <summary>The plans the user bought per day (the last 30 days) or month (12 months).</summary>
        public DailyResUsageReportDto GetResourcesUsage(QuotaUsageSearchDto quotaReportSeachDetails)
        {
            using (var scope = new UnitOfWorkScope())
            {
                var query = new UnitOfWork().Repository<SoldPlan>().AsQueryable();
                // A UserId of 0 or less reports sales across all users.
                if (quotaReportSeachDetails.UserId > 0)
                {
                    query = query.Where(x => x.UserId == quotaReportSeachDetails.UserId);
                }
                var sold = query.ToList();
                scope.Complete();
                // Each sale goes in with weight 1, so the graph's values are counts of sold plans
                // and the cast to int keeps them whole.
                var graph = UsageReport.Graph(quotaReportSeachDetails.Period, sold.Select(x => Tuple.Create(x.CreatedDate, 1d)));
                return new DailyResUsageReportDto
                {
                    Usage = graph.Select(x => new ResUsagePeriodDto { Period = x.Item1, Count = (int)x.Item2 }).ToList(),
                    Code = Ok,
                    Success = true
                };
            }
        }

        /// <summary>The owner's customers and what was sold and billed to them (everything for the host).</summary>
        public PanelStatsDto GetPanelStats(StatsSearchDto seachDetails)
        {
            using (var scope = new UnitOfWorkScope())
            {
                var uow = new UnitOfWork();
                var ownerId = seachDetails?.OwnerId ?? 0;
                // The report covers everything when no owner is given or when the owner is a host
                // user; otherwise every count is limited to rows whose OwnerId is that owner.
                var all = ownerId <= 0 || uow.Repository<User>().Any(u => u.Id == ownerId && u.IsHost == true);
                var stats = new PanelStatsDto
                {
                    Users = all ? uow.Repository<User>().Count() : uow.Repository<User>().Count(u => u.OwnerId == ownerId && u.Id != ownerId),
                    Plans = all ? uow.Repository<Plan>().Count() : uow.Repository<Plan>().Count(x => x.OwnerId == ownerId),
                    SoldPlans = all ? uow.Repository<SoldPlan>().Count() : uow.Repository<SoldPlan>().Count(x => x.OwnerId == ownerId),
                    Invoices = all ? uow.Repository<Invoice>().Count() : uow.Repository<Invoice>().Count(x => x.OwnerId == ownerId),
                    UnpaidInvoices = all ? uow.Repository<Invoice>().Count(x => x.Status == InvoiceTransaction.Unpaid)
                        : uow.Repository<Invoice>().Count(x => x.OwnerId == ownerId && x.Status == InvoiceTransaction.Unpaid),
                    Code = Ok,
                    Success = true
                };
                scope.Complete();
                return stats;
            }
        }

        /// <summary>Success when the user holds resources through a sold plan.</summary>
        public StatusDto IsResourcesQuantityUse(int userId)
        {
            // Only the answer lives in Success; Code is 200 whether or not resources are
            // allocated.
            var inUse = Quotas(userId, null).Any(x => x.Allocated > 0);
            return new StatusDto { Code = Ok, Success = inUse, Message = inUse ? "resources in use" : "no resources in use" };
        }

        public DynamicReporResultDto GetDynamicReportResult(DynamicReportResultSearchDto searchDto)
        {
            using (var scope = new UnitOfWorkScope())
            {
                var uow = new UnitOfWork();
                var report = uow.Repository<DynamicReports>().Where(x => x.ReportName == searchDto.ReportName).FirstOrDefault();
                if (report == null)
                {
                    // An unknown report name returns 404 before any table is loaded.
                    return new DynamicReporResultDto { Code = ((int)HttpStatusCode.NotFound).ToString(), Message = "report not found" };
                }
                // The source type is looked up by simple name among the types in the assembly that
                // defines BusinessBaseObject, and it must derive from it; no match gives an empty
                // report rather than an error.
                var type = typeof(BusinessBaseObject).Assembly.GetTypes().FirstOrDefault(t => t.Name == report.Source && typeof(BusinessBaseObject).IsAssignableFrom(t));
                var columns = uow.Repository<DynamicReportsColumn>().Where(x => x.ReportId == report.Id).OrderBy(x => x.Id).ToList();
                var filters = uow.Repository<DynamicReportsFilter>().Where(x => x.ReportId == report.Id && x.UserId == searchDto.UserId).ToList();
                // Rows is generic and the entity type is only known at run time, so it is closed
                // over that type by reflection. MakeGenericMethod throws if the type has no public
                // parameterless constructor, as the new() constraint requires.
                var rows = type == null ? new List<object>() : ((IEnumerable<object>)typeof(QuotaReportTransaction).GetMethod(nameof(Rows), BindingFlags.NonPublic | BindingFlags.Static)
                    .MakeGenericMethod(type).Invoke(null, new object[] { uow })).ToList();
                scope.Complete();

                // Each row becomes a map from column name to its invariant-culture string. A
                // duplicate ColumnName in the report makes ToDictionary throw, and a column naming
                // no property of the type gets a cell without a property value.
                var result = rows.Select(row => columns.ToDictionary(c => c.ColumnName, c => Convert.ToString(type.GetProperty(c.ColumnName)?.GetValue(row), CultureInfo.InvariantCulture)))
                    .Where(row => filters.All(f => Matches(row.TryGetValue(f.ColumnName, out var value) ? value : null, f))).ToList();
                return new DynamicReporResultDto
                {
                    ReportName = report.ReportName,
                    Columns = columns.Select(c => c.ColumnName).ToList(),
                    Rows = searchDto.PageSize > 0 ? result.Skip(Math.Max(searchDto.Page - 1, 0) * searchDto.PageSize).Take(searchDto.PageSize).ToList() : result,
                    TotalRecords = result.Count,
                    Code = Ok,
                    Success = true
                };
            }
        }

        public DynamicReportsListDto GetAllDynamicReports(DynamicReportsSearchDto searchDto)
        {
            using (var scope = new UnitOfWorkScope())
            {
                var query = new UnitOfWork().Repository<DynamicReports>().AsQueryable();
                if (!string.IsNullOrEmpty(searchDto?.ReportName))
                {
                    // The name filter is a substring match that is run as part of the database
                    // query.
                    query = query.Where(x => x.ReportName.Contains(searchDto.ReportName));
                }
                var reports = query.OrderBy(x => x.DisplayName).ToList();
                scope.Complete();
                return new DynamicReportsListDto { Reports = reports.Select(ToDto).ToList(), TotalRecords = reports.Count, Code = Ok, Success = true };
            }
        }

        public DynamicReportsColumnsDto GetDynamicReportColumns(int reportId, int userId)
        {
            using (var scope = new UnitOfWorkScope())
            {
                var columns = new UnitOfWork().Repository<DynamicReportsColumn>().Where(x => x.ReportId == reportId).OrderBy(x => x.Id).ToList();
                scope.Complete();
                return new DynamicReportsColumnsDto
                {
                    ReportId = reportId,
                    Columns = columns.Select(c => new DynamicReportColumnDto { ColumnId = c.Id, ColumnName = c.ColumnName, DisplayName = c.DisplayName }).ToList(),
                    Code = Ok,
                    Success = true
                };
            }
        }

        public DynamicReportFilterDto AddDynamicReportFilter(DynamicReportFilterDto filterDto)
        {
            // Validation happens before any scope is opened; the rejected DTO is returned with
            // Code 400 and the allowed operations in Message.
            if (!FilterOperations.Contains(filterDto.Operation))
            {
                filterDto.Code = ((int)HttpStatusCode.BadRequest).ToString();
                filterDto.Message = "operation must be one of " + string.Join(", ", FilterOperations);
                return filterDto;
            }
            using (var scope = new UnitOfWorkScope())
            {
                // The entity returned by Add is what is mapped back, so the response carries its
                // Id as FilterId.
                var filter = new UnitOfWork().Repository<DynamicReportsFilter>().Add(new DynamicReportsFilter
                {
                    ReportId = filterDto.ReportId,
                    UserId = filterDto.UserId,
                    ColumnName = filterDto.ColumnName,
                    Operation = filterDto.Operation,
                    Value = filterDto.Value
                });
                scope.Complete();
                return ToDto(filter);
            }
        }

        public DynamicReportFilterListDto GetDynamicReportFilters(int reportId, int userId)
        {
            using (var scope = new UnitOfWorkScope())
            {
                var filters = new UnitOfWork().Repository<DynamicReportsFilter>().Where(x => x.ReportId == reportId && x.UserId == userId).OrderBy(x => x.Id).ToList();
                scope.Complete();
                return new DynamicReportFilterListDto { Filters = filters.Select(ToDto).ToList(), TotalRecords = filters.Count, Code = Ok, Success = true };
            }
        }

        public StatusDto UpdateDynamicReportFilter(DynamicReportFilterDto filterDto)
        {
            if (!FilterOperations.Contains(filterDto.Operation))
            {
                return new StatusDto { Code = ((int)HttpStatusCode.BadRequest).ToString(), Message = "operation must be one of " + string.Join(", ", FilterOperations) };
            }
            using (var scope = new UnitOfWorkScope())
            {
                // A set-based update that matches on FilterId alone and returns the number of rows
                // changed; 0 means no such filter and gives 404.
                var updated = new UnitOfWork().Repository<DynamicReportsFilter>().Where(x => x.Id == filterDto.FilterId)
                    .Set(x => x.ColumnName, filterDto.ColumnName).Set(x => x.Operation, filterDto.Operation).Set(x => x.Value, filterDto.Value).Update();
                scope.Complete();
                return updated > 0 ? new StatusDto { Code = Ok, Success = true, Message = "filter updated" }
                    : new StatusDto { Code = ((int)HttpStatusCode.NotFound).ToString(), Message = "filter not found" };
            }
        }

        /// <summary>The filter with the operations it may use.</summary>
        public DynamicReportFilterDto GetDynamicReportFilterOperations(int filterId)
        {
            using (var scope = new UnitOfWorkScope())
            {
                // Get returns null for an unknown id, which becomes 404; otherwise ToDto adds the
                // allowed operation list.
                var filter = new UnitOfWork().Repository<DynamicReportsFilter>().Get(filterId);
                scope.Complete();
                return filter == null ? new DynamicReportFilterDto { Code = ((int)HttpStatusCode.NotFound).ToString(), Message = "filter not found" } : ToDto(filter);
            }
        }

        public StatusDto DeleteDynamicReportFilter(int filterId, int apiUserId)
        {
            using (var scope = new UnitOfWorkScope())
            {
                // Only a filter owned by apiUserId is deleted; a wrong owner and a missing id both
                // yield 404.
                var deleted = new UnitOfWork().Repository<DynamicReportsFilter>().Where(x => x.Id == filterId && x.UserId == apiUserId).Delete();
                scope.Complete();
                return deleted > 0 ? new StatusDto { Code = Ok, Success = true, Message = "filter deleted" }
                    : new StatusDto { Code = ((int)HttpStatusCode.NotFound).ToString(), Message = "filter not found" };
            }
        }

        public DynamicReportsDto GetDynamicReportDetail(int reportId)
        {
            using (var scope = new UnitOfWorkScope())
            {
                var report = new UnitOfWork().Repository<DynamicReports>().Get(reportId);
                scope.Complete();
                return report == null ? new DynamicReportsDto { Code = ((int)HttpStatusCode.NotFound).ToString(), Message = "report not found" } : ToDto(report);
            }
        }

        /// <summary>The owner's users (all for the host or 0) with the websites they own.</summary>
        public UsersWebsitesStatsDto GetUsersWebsitesStats(StatsUserSearchDto seachDetails)
        {
            using (var scope = new UnitOfWorkScope())
            {
                var uow = new UnitOfWork();
                var ownerId = seachDetails?.OwnerId ?? 0;
                // Same rule as GetPanelStats: no owner or a host owner sees every user, ordered by
                // user name.
                var all = ownerId <= 0 || uow.Repository<User>().Any(u => u.Id == ownerId && u.IsHost == true);
                var users = (all ? uow.Repository<User>().AsQueryable() : uow.Repository<User>().Where(u => u.OwnerId == ownerId)).OrderBy(u => u.UserName).ToList();
                // Websites are counted per OwnerId for the whole table, then looked up by each
                // user's Id, so a user with no websites gets 0.
                var sites = uow.Repository<Website>().ToList().GroupBy(x => x.OwnerId).ToDictionary(g => g.Key, g => g.Count());
                scope.Complete();
                // The user-name filter is a case-sensitive substring match applied in memory after
                // loading.
                var rows = users.Where(u => string.IsNullOrEmpty(seachDetails?.UserName) || u.UserName.Contains(seachDetails.UserName))
                    .Select(u => new UserWebsitesStatsDto { UserId = u.Id, UserName = u.UserName, Websites = sites.TryGetValue(u.Id, out var count) ? count : 0 }).ToList();
                var pageSize = seachDetails?.PageSize ?? 0;
                return new UsersWebsitesStatsDto
                {
                    Users = pageSize > 0 ? rows.Skip(Math.Max(seachDetails.Page - 1, 0) * pageSize).Take(pageSize).ToList() : rows,
                    TotalRecords = rows.Count,
                    Code = Ok,
                    Success = true
                };
            }
        }

        /// <summary>
        /// The status string "200" used as Code on every successful response.
        /// </summary>
        private static string Ok => ((int)HttpStatusCode.OK).ToString();

        /// <summary>The resources and add-ons of the user's active sold plans, summed by name.</summary>
        private static List<QuotaDto> Quotas(int userId, List<string> names)
        {
            using (var scope = new UnitOfWorkScope())
            {
                var uow = new UnitOfWork();
                // Each sale becomes resource rows with quantities multiplied by the sale's
                // quantity, where 0 or less counts as 1. Rows are then filtered by exact name and
                // summed per name and add-on flag. If one plan gives "cpu" 2 and is bought 3 times
                // and another gives "cpu" 4 once, Allocated is 10. A resource that is an add-on in
                // one plan and not in another stays as two rows.
                var sold = uow.Repository<SoldPlan>().Where(x => x.UserId == userId && !x.IsDisabled).ToList();
                var planIds = sold.Select(x => x.PlanId).ToList();
                var resources = uow.Repository<PlanResource>().Where(x => planIds.Contains(x.PlanId)).ToList();
                scope.Complete();
                return sold.SelectMany(s => resources.Where(r => r.PlanId == s.PlanId).Select(r => new { r.Name, r.IsAddon, Quantity = r.Quantity * Math.Max(s.Quantity, 1) }))
                    .Where(x => names == null || names.Contains(x.Name))
                    .GroupBy(x => new { x.Name, x.IsAddon })
                    .Select(g => new QuotaDto { ResourceName = g.Key.Name, IsAddon = g.Key.IsAddon, Allocated = g.Sum(x => x.Quantity) })
                    .OrderBy(x => x.ResourceName).ToList();
            }
        }

        private static IEnumerable<object> Rows<T>(UnitOfWork uow) where T : BusinessBaseObject, new()
        {
            // Loads every row of the table; the only caller reaches it through reflection by its
            // name.
            return uow.Repository<T>().ToList();
        }

        /// <summary>
        /// Decides whether one cell passes one filter; any operation other than contains, greater
        /// or less is treated as equals.
        /// </summary>
        private static bool Matches(string value, DynamicReportsFilter filter)
        {
            switch (filter.Operation)
            {
                case "contains":
                    // A null cell never contains anything; the search ignores case.
                    return value != null && value.IndexOf(filter.Value ?? "", StringComparison.OrdinalIgnoreCase) >= 0;
                case "greater":
                case "less":
                    // Both the cell and the filter value must parse as invariant-culture decimals,
                    // so "1,000.5" is read as 1000.5; if either fails to parse, the row does not
                    // match.
                    if (!decimal.TryParse(value, NumberStyles.Any, CultureInfo.InvariantCulture, out var number)
                        || !decimal.TryParse(filter.Value, NumberStyles.Any, CultureInfo.InvariantCulture, out var limit))
                    {
                        return false;
                    }
                    return filter.Operation == "greater" ? number > limit : number < limit;
                default:
                    // A case-insensitive comparison in which a null cell matches only a null
                    // filter value.
                    return string.Equals(value, filter.Value, StringComparison.OrdinalIgnoreCase);
            }
        }

        private static DynamicReportsDto ToDto(DynamicReports report)
        {
            return new DynamicReportsDto { ReportId = report.Id, ReportName = report.ReportName, DisplayName = report.DisplayName, Description = report.Description, Source = report.Source, Code = Ok, Success = true };
        }

        private static DynamicReportFilterDto ToDto(DynamicReportsFilter filter)
        {
            // Operations is attached to every filter so a client editing it can offer the allowed
            // choices.
            return new DynamicReportFilterDto
            {
                FilterId = filter.Id,
                ReportId = filter.ReportId,
                UserId = filter.UserId,
                ColumnName = filter.ColumnName,
                Operation = filter.Operation,
                Value = filter.Value,
                Operations = FilterOperations.ToList(),
                Code = Ok,
                Success = true
            };
        }
    }
}
