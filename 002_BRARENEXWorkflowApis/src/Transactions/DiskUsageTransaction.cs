using System;
using System.Collections.Generic;
using System.Linq;
using BRARENEX.DAL.Core;
using BRARENEX.DAL.Entities;
using BRARENEX.Workflow.Apis.Helper.Enums;
using BRARENEX.Workflow.Apis.Models.BandWidthUsage;
using BRARENEX.Workflow.Apis.Models.DiskUsage;
using BRARENEX.Workflow.Apis.Models.Shared;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;

namespace BRARENEX.Workflow.Apis.Transactions
{
    /// <summary>
    /// Disk readings (DiskUsage rows) of the users' resources, their totals, and the
    /// disk usage settings (section "Disk Usage Settings").
    /// </summary>
    public class DiskUsageTransaction : TransactionBase, IDiskUsageTransaction
    {
        public DiskUsageTransaction(IErrorLogTransaction logger, string transectionName) : base(logger, transectionName)
        {
        }

        public ConfigurationItemsDto GetDiskUseageSettings(bool metdata = true) => HcConfigurationsTransection.GetSection(ConfigurationSectionsEnum.DiskUsageSettings);

        public void SaveDiskUsageSettings(ConfigurationItemsInputDto settings) => HcConfigurationsTransection.SaveSection(ConfigurationSectionsEnum.DiskUsageSettings, settings);

        public DiskUsageInputDto AddDiskUsage(DiskUsageInputDto usage)
        {
            using (var scope = new UnitOfWorkScope())
            {
                new UnitOfWork().Repository<DiskUsage>().Add(new DiskUsage
                {
                    UsageQuantity = usage.UsageQuantity, UserId = usage.UserId, ModuleName = usage.ModuleName, RecordId = usage.RecordId,
                    ServerRoleId = usage.ServerRoleId, CreatedDate = DateTime.Now
                });
                scope.Complete();
            }
            usage.Success = true;
            return usage;
        }

        /// <summary>The user's usage (every user's with UserId 0) from FromDate on, totalled by module.</summary>
        public DiskUsageReportDto DiskUsageReport(UsageSearchDto graphSeachDetails)
        {
            var userId = graphSeachDetails?.UserId ?? 0;
            var from = graphSeachDetails?.FromDate ?? DateTime.MinValue;
            var rows = new UnitOfWork().Repository<DiskUsage>().Where(x => (userId == 0 || x.UserId == userId) && x.CreatedDate >= from).ToList();
            return new DiskUsageReportDto
            {
                DiskReport = rows.GroupBy(x => x.ModuleName).Select(g => new DiskUsageDto { Label = g.Key, Value = g.Sum(x => x.UsageQuantity), Success = true }).ToList(),
                Success = true
            };
        }

        /// <summary>Usage totalled by user, largest first; a page of Page/PageSize.</summary>
        public UsersUsageReportDto DiskUsageUsersList(UsersUsageSearchDto graphSeachDetails)
        {
            var from = graphSeachDetails?.FromDate ?? DateTime.MinValue;
            var totals = new UnitOfWork().Repository<DiskUsage>().Where(x => x.CreatedDate >= from).ToList()
                .GroupBy(x => x.UserId).Select(g => new DiskUsageDto { Label = g.Key.ToString(), Value = g.Sum(x => x.UsageQuantity), Success = true })
                .OrderByDescending(x => x.Value).ToList();
            var pageSize = graphSeachDetails?.PageSize ?? 0;
            return new UsersUsageReportDto
            {
                Users = pageSize > 0 ? totals.Skip((Math.Max(graphSeachDetails.Page, 1) - 1) * pageSize).Take(pageSize).ToList() : totals,
                TotalRecords = totals.Count,
                Success = true
            };
        }
    }
}
