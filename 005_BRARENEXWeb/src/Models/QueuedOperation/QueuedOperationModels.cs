using System;
using System.Collections.Generic;
using BRARENEX.Web.Models.Shared;

namespace BRARENEX.Web.Models.QueuedOperation
{
    /// <summary>A queued operation as the mailbox pages raise it: the job (QueuedOperationKeyID) and its values.</summary>
    public class QueuedOperationModel
    {
        public int QueuedOperationId { get; set; }
        public int OperationType { get; set; }
        public int? OrganizationId { get; set; }
        public string OrganizationMSOLId { get; set; }
        public int ExecutionSequence { get; set; }
        public int? ServerRoleID { get; set; }
        public int ServerType { get; set; }
        public int QueuedOperationKeyID { get; set; }
        public int Status { get; set; }
        public string ParamValue1 { get; set; }
        public string ParamValue2 { get; set; }
        public string ParamValue3 { get; set; }
        public string ParamValue4 { get; set; }
        public string ParamValue5 { get; set; }
        public DateTime? ScheduleDateTimeUtc { get; set; }
    }

    public class QueuedOperationsModel
    {
        public List<QueuedOperationModel> QueuedOperations { get; set; } = new List<QueuedOperationModel>();
        public int TotalRecords { get; set; }
    }

    public class QueuedOperationSearchModel : PaginationModel
    {
    }

    /// <summary>Whether an operation of a kind is still running, so that the page holds another back.</summary>
    public class QueuedOperationStatusModel
    {
        public bool IsInProgress { get; set; }
    }

    /// <summary>Who raised an operation, for its log.</summary>
    public class PowerShellLogModel
    {
        public int? OrganizationId { get; set; }
        public string OrganizationMsolId { get; set; }
        public int UserId { get; set; }
    }
}
