using System;
using System.Collections.Generic;
using BRARENEX.Workflow.Apis.Models.DiskUsage;
using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Models.BandWidthUsage
{
    /// <summary>One bandwidth reading of a user's resource.</summary>
    public class BandwidthUsageInputDto : StatusDto
    {
        public double UsageQuantity { get; set; }
        public int UserId { get; set; }
        public string ModuleName { get; set; }
        public int RecordId { get; set; }
        public int ServerRoleId { get; set; }
    }

    /// <summary>Usage of one user (0: every user) from a date on, totalled by module.</summary>
    public class UsageSearchDto
    {
        public int UserId { get; set; }
        public DateTime? FromDate { get; set; }
    }

    public class BandwidthUsageReportDto : StatusDto
    {
        public IList<DiskUsageDto> BandwidthReport { get; set; }
    }

    public class UsersUsageSearchDto : PaginationDto
    {
        public DateTime? FromDate { get; set; }
    }

    /// <summary>Usage totalled by user, largest first.</summary>
    public class UsersUsageReportDto : StatusDto
    {
        public IList<DiskUsageDto> Users { get; set; }
        public int TotalRecords { get; set; }
    }
}
