/*
 * Stores usage lines for each bucket and reports them by user, and also records and lists charged
 * machine usage. GetUsersIaasBucketBilling first refreshes each owned bucket's lines through
 * IaasBucketConfigTransaction.BucketUsage with Endpoints. It stores them with Record in one scope
 * per bucket, then groups the stored rows by bucket and user. A line whose instance matches no
 * machine keeps user id 0 until UpdateUnidentifiedIaasBucketUdrs assigns it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using BRARENEX.DAL.Core;
using BRARENEX.DAL.Entities;
using BRARENEX.Workflow.Apis.Helpers;
using BRARENEX.Workflow.Apis.Models.Iaas;
using BRARENEX.Workflow.Apis.Models.Shared;
using BRARENEX.Workflow.Apis.Models.Virtualization;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;
using BRARENEX.Workflow.Apis.Transactions.ServiceModels.Results;

namespace BRARENEX.Workflow.Apis.Transactions
{
    /// <summary>
    /// The usage lines of the buckets' reports (IaasBucketBilling rows, one per bucket and instance):
    /// an instance is the user's whose Amazon machine it is (CloudVirtualMachine), else unidentified (0)
    /// until it is given to a user. The usage that machines were charged is kept as VmUsageData rows.
    /// </summary>
    public class IaasBucketBillingTransaction : TransactionBase, IIaasBucketBillingTransaction
    {
        /// <summary>
        /// Must be set before GetUsersIaasBucketBilling, which passes it to BucketUsage.
        /// </summary>
        public IEndpointsTransaction Endpoints { get; set; }

        public IaasBucketBillingTransaction(IErrorLogTransaction logger, string transectionName) : base(logger, transectionName)
        {
        }

        /// <summary>Keeps the report's lines of the bucket, each under the user whose machine the instance is.</summary>
        internal static void Record(int backetId, List<IaasBucketParserDto> lines)
        {
            // Record completes no scope itself; the caller wraps it in a UnitOfWorkScope and
            // completes that.
            var uow = new UnitOfWork();
            var billing = uow.Repository<IaasBucketBilling>();
            foreach (var line in lines)
            {
                // There is one row per bucket and resource id: an existing row is updated, and
                // otherwise a new one starts with user id 0.
                var row = billing.FirstOrDefault(x => x.BacketId == backetId && x.ResourceId == line.ResourceId) ?? new IaasBucketBilling { BacketId = backetId, ResourceId = line.ResourceId };
                var machine = uow.Repository<CloudVirtualMachine>().FirstOrDefault(x => x.VirtualMachineGuid == line.ResourceId && !x.IsDeleted);
                // A non-deleted machine whose guid equals the resource id sets the owner.
                // Otherwise the row keeps its current user, so a later report does not reset an
                // assigned line to 0.
                row.UserId = machine?.OwnerId ?? row.UserId;
                row.Region = line.Region;
                row.InstanceSize = line.InstanceSize;
                row.UsageHours = line.UsageHours;
                row.BillingDate = DateTime.Now;
                billing.AddOrUpdate(row);
            }
        }

        public UserIaasBucketBillingListResultVM GetUsersIaasBucketBilling(Dictionary<string, object> searchParams, int apiUserId, out int totalCount)
        {
            var backetId = searchParams.GetInt("BacketId");
            var userId = searchParams.GetInt("UserId");
            var uow = new UnitOfWork();
            // Bucket id 0 selects every bucket the API user owns, and ordering by id keeps the
            // report order stable.
            var configs = uow.Repository<IaasBucketConfig>().Where(x => x.OwnerId == apiUserId && (backetId == 0 || x.Id == backetId)).OrderBy(x => x.Id).ToList();
            foreach (var config in configs)
            {
                try
                {
                    var lines = IaasBucketConfigTransaction.BucketUsage(Endpoints, config)
                        .Select(x => new IaasBucketParserDto { ResourceId = x.ResourceId, Region = x.Region, InstanceSize = x.InstanceSize, UsageHours = x.UsageHours }).ToList();
                    // Each bucket's lines are committed in their own scope.
                    using (var scope = new UnitOfWorkScope())
                    {
                        Record(config.Id, lines);
                        scope.Complete();
                    }
                }
                catch (InvalidOperationException e)
                {
                    // The lines kept from the last report stand.
                    _logger?.LogException(new ErrorLogDto { Source = _transectionName, Message = e.Message, Details = config.BucketName });
                }
            }
            var ids = configs.Select(x => x.Id).ToList();
            var rows = uow.Repository<IaasBucketBilling>().Where(x => ids.Contains(x.BacketId)).ToList();
            // User names are fetched in one query; a user id with no User row, such as 0, gets a
            // null name.
            var userIds = rows.Select(x => x.UserId).Distinct().ToList();
            var names = uow.Repository<User>().Where(x => userIds.Contains(x.Id)).ToDictionary(x => x.Id, x => x.UserName);
            var billings = configs.SelectMany(config =>
            {
                var groups = rows.Where(x => x.BacketId == config.Id).GroupBy(x => x.UserId).ToList();
                // A bucket with no stored rows still appears once, with user 0 and no resource
                // ids. Otherwise there is one entry per user: rows i-a at 10 hours and i-b at 5
                // hours for user 3, and i-c at 2 hours for user 0, give user 3 with 15 hours and
                // user 0 with 2.
                return groups.Count == 0
                    ? new[] { new IaasBucketBillingListDto { BacketId = config.Id, BucketName = config.BucketName, ResourceIds = new List<string>() } }
                    : groups.Select(g => new IaasBucketBillingListDto
                    {
                        BacketId = config.Id,
                        BucketName = config.BucketName,
                        UserId = g.Key,
                        UserName = names.TryGetValue(g.Key, out var name) ? name : null,
                        ResourceIds = g.Select(x => x.ResourceId).ToList(),
                        UsageHours = g.Sum(x => x.UsageHours)
                    }).ToArray();
            }).Where(x => userId == 0 || x.UserId == userId).ToList();
            // UserId 0 keeps every entry, and any other id keeps only that user's entries. The
            // count is taken before paging, so it covers all pages.
            totalCount = billings.Count;
            return new UserIaasBucketBillingListResultVM { UserIaasBucketBillings = billings.AsQueryable().Page(searchParams).ToList() };
        }

        public IaasBucketBillingsDto GetIaasBucketBilling(IaasBucketBillingSearchDto iaasBucketConfig)
        {
            int totalCount;
            // The API caller in ApisContext is the owner whose buckets are reported.
            var result = GetUsersIaasBucketBilling(DtoToQueryStringHelpers.MapSearchProps(iaasBucketConfig), ApisContext.UserId, out totalCount);
            return new IaasBucketBillingsDto { IaasBucketBillings = result.UserIaasBucketBillings, TotalRecords = totalCount, Success = true };
        }

        /// <summary>Gives the unidentified lines of the instance (of the file's bucket, when one is named) to the user.</summary>
        public StatusDto UpdateUnidentifiedIaasBucketUdrs(UpdateIaasBucketBillingDto updateIaasBucket, IaasBucketFileDto iaaSBucketFileDto)
        {
            var backetId = iaaSBucketFileDto?.BacketId ?? 0;
            using (var scope = new UnitOfWorkScope())
            {
                var repository = new UnitOfWork().Repository<IaasBucketBilling>();
                // Only unassigned rows of the resource are taken. Without a bucket, as when
                // AddVmUsageData calls this, rows from every bucket are taken.
                var rows = repository.Where(x => x.ResourceId == updateIaasBucket.ResourceId && x.UserId == 0 && (backetId == 0 || x.BacketId == backetId)).ToList();
                if (rows.Count == 0)
                    return Status(HttpStatusCode.NotFound, "No unidentified usage of " + updateIaasBucket.ResourceId);
                foreach (var row in rows)
                {
                    row.UserId = updateIaasBucket.UserId;
                    repository.Update(row);
                }
                scope.Complete();
                // The message carries the number of rows reassigned.
                return Status(HttpStatusCode.OK, rows.Count.ToString());
            }
        }

        public StatusDto AddVmUsageData(VmUsageDataDto vmUsageData, UpdateIaasBucketBillingDto updateIaasBucket)
        {
            using (var scope = new UnitOfWorkScope())
            {
                var row = new VmUsageData
                {
                    VirtualMachineId = vmUsageData.VirtualMachineId, UserId = vmUsageData.UserId, Cost = vmUsageData.Cost, StartTime = vmUsageData.StartTime,
                    EndTime = vmUsageData.EndTime, NumberOfRows = vmUsageData.NumberOfRows, ChargingDateTime = vmUsageData.ChargingDateTime, IsCharged = vmUsageData.IsCharged, Flag = vmUsageData.Flag
                };
                new UnitOfWork().Repository<VmUsageData>().Add(row);
                // The reassignment status is not checked, so a 404 for no unassigned rows still
                // lets the usage row be added.
                if (updateIaasBucket != null)
                    UpdateUnidentifiedIaasBucketUdrs(updateIaasBucket, null);
                scope.Complete();
                return Status(HttpStatusCode.OK, row.Id.ToString());
            }
        }

        public VmsUsageDataDtoDto GetVmUsageData(VmUsageDataDtoSearchDto vmUsageSerachDto)
        {
            // A zero machine or user id means no filter on that field.
            var query = new UnitOfWork().Repository<VmUsageData>().Where(x => (vmUsageSerachDto.VirtualMachineId == 0 || x.VirtualMachineId == vmUsageSerachDto.VirtualMachineId)
                && (vmUsageSerachDto.UserId == 0 || x.UserId == vmUsageSerachDto.UserId));
            // TotalRecords counts all matches. The page is cut from the id-ordered query and
            // mapped in memory after ToList.
            return new VmsUsageDataDtoDto
            {
                TotalRecords = query.Count(),
                VmsUsageData = Page(query.OrderBy(x => x.Id), vmUsageSerachDto).ToList().Select(x => new VmUsageDataDto
                {
                    VmUsageDataId = x.Id, VirtualMachineId = x.VirtualMachineId, UserId = x.UserId, Cost = x.Cost, StartTime = x.StartTime, EndTime = x.EndTime,
                    NumberOfRows = x.NumberOfRows, ChargingDateTime = x.ChargingDateTime, IsCharged = x.IsCharged, Flag = x.Flag, Success = true
                }).ToList(),
                Success = true
            };
        }
    }
}
