using System;
using System.Collections.Generic;
using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Models.BandWidthUsage
{
    /// <summary>
    /// A usage graph of a user: Flag daily (the last 30 days), weekly (12 weeks) or monthly
    /// (12 months); of the caller's own usage when UserId is 0.
    /// </summary>
    public class UsageSearchDto
    {
        public int UserId { get; set; }
        public string Flag { get; set; }
        public string ModuleName { get; set; }
        public DateTime? FromDate { get; set; }
        public DateTime? ToDate { get; set; }
    }

    /// <summary>The users of an owner with their usage.</summary>
    public class UsersUsageSearchDto : PaginationDto
    {
        public int OwnerId { get; set; }
        public string UserName { get; set; }
        public string ModuleName { get; set; }
    }

    public class UserUsageDto
    {
        public int UserId { get; set; }
        public string UserName { get; set; }
        public double Usage { get; set; }
    }

    public class UsersUsageReportDto : StatusDto
    {
        public IList<UserUsageDto> Users { get; set; } = new List<UserUsageDto>();
        public int TotalRecords { get; set; }
    }

    /// <summary>Bandwidth used by a user's item (RecordId of ModuleName) on a server role.</summary>
    public class BandwidthUsageInputDto : StatusDto
    {
        public double UsageQuantity { get; set; }
        public int UserId { get; set; }
        public string ModuleName { get; set; }
        public int RecordId { get; set; }
        public int ServerRoleId { get; set; }
    }

    public class BandwidthUsageDto : StatusDto
    {
        public string Flag { get; set; }
        public string Label { get; set; }
        public double Value { get; set; }
    }

    public class BandwidthUsageReportDto : StatusDto
    {
        public IList<BandwidthUsageDto> BandwidthReport { get; set; } = new List<BandwidthUsageDto>();
    }
}
