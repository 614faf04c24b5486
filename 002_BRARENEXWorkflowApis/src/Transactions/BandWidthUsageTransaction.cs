/*
 * Records bandwidth usage rows and reads them back in two forms: a per-period graph for one user,
 * or per-user totals for an owner's users. Each method opens its own UnitOfWorkScope. The reports
 * load the matching rows with ToList and do the grouping, filtering and sorting in memory. The two
 * settings members pass straight through to HcConfigurationsTransection with the bandwidth usage
 * section.
 */
using System;
using System.Linq;
using System.Net;
using BRARENEX.DAL.Core;
using BRARENEX.DAL.Entities;
using BRARENEX.Workflow.Apis.Models.BandWidthUsage;
using BRARENEX.Workflow.Apis.Models.DiskUsage;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;

namespace BRARENEX.Workflow.Apis.Transactions
{
    /// <summary>
    /// The bandwidth used by users' items, as recorded (BandWidthUsage table), and its reports. Written for
    /// the report routes; the usage calculation that records it belongs to the panel
    /// configuration area.
    /// </summary>
    public class BandWidthUsageTransaction : TransactionBase, IBandWidthUsageTransaction
    {
        public BandWidthUsageTransaction(IErrorLogTransaction logger, string transectionName) : base(logger, transectionName)
        {
        }

        public BandwidthUsageInputDto AddBandWidthUsage(BandwidthUsageInputDto input)
        {
            using (var scope = new UnitOfWorkScope())
            {
                // Date is stamped with the local time of the call, not taken from the input.
                new UnitOfWork().Repository<BandWidthUsage>().Add(new BandWidthUsage
                {
                    UserId = input.UserId,
                    ModuleName = input.ModuleName,
                    RecordId = input.RecordId,
                    ServerRoleId = input.ServerRoleId,
                    UsageQuantity = input.UsageQuantity,
                    Date = DateTime.Now
                });
                scope.Complete();
            }
            // The input is returned as is, with only Code and Success set.
            input.Code = ((int)HttpStatusCode.OK).ToString();
            input.Success = true;
            return input;
        }

        /// <summary>The user's usage (of one module when ModuleName is set) per period (Flag).</summary>
        public BandwidthUsageReportDto BandwidthUsageReport(UsageSearchDto graphSeachDetails)
        {
            var flag = graphSeachDetails.Flag;
            using (var scope = new UnitOfWorkScope())
            {
                // An empty ModuleName leaves the query over all of the user's modules.
                var query = new UnitOfWork().Repository<BandWidthUsage>().Where(x => x.UserId == graphSeachDetails.UserId);
                if (!string.IsNullOrEmpty(graphSeachDetails.ModuleName))
                {
                    query = query.Where(x => x.ModuleName == graphSeachDetails.ModuleName);
                }
                var usage = query.ToList();
                scope.Complete();
                // Each row is reduced to a (date, quantity) pair for UsageReport.Graph. Its
                // (label, value) pairs become the report items, each carrying the requested flag.
                return new BandwidthUsageReportDto
                {
                    BandwidthReport = UsageReport.Graph(flag, usage.Select(x => Tuple.Create(x.Date, x.UsageQuantity)))
                        .Select(x => new BandwidthUsageDto { Flag = flag, Label = x.Item1, Value = x.Item2 }).ToList(),
                    Code = ((int)HttpStatusCode.OK).ToString(),
                    Success = true
                };
            }
        }

        /// <summary>The owner's users with all the usage recorded for them, most first.</summary>
        public UsersUsageReportDto BandwidthUsageUsersList(UsersUsageSearchDto graphSeachDetails)
        {
            using (var scope = new UnitOfWorkScope())
            {
                var uow = new UnitOfWork();
                // The owner is excluded from its own list. The name filter runs after ToList as an
                // ordinal, case-sensitive substring match.
                var users = uow.Repository<User>().Where(u => u.OwnerId == graphSeachDetails.OwnerId && u.Id != graphSeachDetails.OwnerId).ToList()
                    .Where(u => string.IsNullOrEmpty(graphSeachDetails.UserName) || u.UserName.Contains(graphSeachDetails.UserName)).ToList();
                var ids = users.Select(u => u.Id).ToList();
                // Loads every usage row of those users, then filters by module in memory and sums
                // per user.
                var usage = uow.Repository<BandWidthUsage>().Where(x => ids.Contains(x.UserId)).ToList()
                    .Where(x => string.IsNullOrEmpty(graphSeachDetails.ModuleName) || x.ModuleName == graphSeachDetails.ModuleName)
                    .GroupBy(x => x.UserId).ToDictionary(g => g.Key, g => g.Sum(x => x.UsageQuantity));
                scope.Complete();
                // Users with no usage rows still appear, with 0; ties in usage are ordered by
                // name.
                var rows = users.Select(u => new UserUsageDto { UserId = u.Id, UserName = u.UserName, Usage = usage.TryGetValue(u.Id, out var sum) ? sum : 0 })
                    .OrderByDescending(x => x.Usage).ThenBy(x => x.UserName).ToList();
                // Page is 1-based and values below 1 act as 1: Page 3 with PageSize 10 skips 20
                // rows and takes 10. A PageSize of 0 or less returns every row, and TotalRecords
                // always counts all matching users.
                return new UsersUsageReportDto
                {
                    Users = graphSeachDetails.PageSize > 0 ? rows.Skip(Math.Max(graphSeachDetails.Page - 1, 0) * graphSeachDetails.PageSize).Take(graphSeachDetails.PageSize).ToList() : rows,
                    TotalRecords = rows.Count,
                    Code = ((int)HttpStatusCode.OK).ToString(),
                    Success = true
                };
            }
        }

        /// <summary>The usage settings (section "Bandwidth Usage Settings").</summary>
        public Models.Shared.ConfigurationItemsDto GetBandWidthUsageSettings(bool metadata = true) => HcConfigurationsTransection.GetSection(BRARENEX.Workflow.Apis.Helper.Enums.ConfigurationSectionsEnum.BandwidthUsageSettings);

        /// <summary>
        /// Saves the settings into the same section that GetBandWidthUsageSettings reads.
        /// </summary>
        public void SaveBandWidthUsageSettings(Models.Shared.ConfigurationItemsInputDto settings) => HcConfigurationsTransection.SaveSection(BRARENEX.Workflow.Apis.Helper.Enums.ConfigurationSectionsEnum.BandwidthUsageSettings, settings);
    }
}
