using System;
using System.Collections.Generic;
using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Models.QueuedOperation
{
    /// <summary>A queued operation; QueuedOperationId and Id are the same.</summary>
    public class QueuedOperationDto : StatusDto
    {
        public int Id { get; set; }
        public int QueuedOperationId { get { return Id; } set { Id = value; } }
        public int ApiUserId { get; set; }
        public int UserId { get; set; }
        public int ItemSourceId { get; set; }
        public string HashId { get; set; }
        public int OperationTypeId { get; set; }
        public int OperationType { get { return OperationTypeId; } set { OperationTypeId = value; } }
        public int StatusId { get; set; }
        public string Status { get; set; }
        public string Data { get; set; }
        public string Log { get; set; }
        public DateTime DateQueuedUtc { get; set; }
        public List<OperationDto> Operations { get; set; }

        /// <summary>The data of the operation (its Data as JSON when it is saved).</summary>
        [Newtonsoft.Json.JsonIgnore]
        public object OperationItemDataContainer { get; set; }

        /// <summary>The state the scheduled services search the operation by (its Status).</summary>
        [Newtonsoft.Json.JsonIgnore]
        public string searchFlag => Status;

        /// <summary>The name of the operation's type.</summary>
        [Newtonsoft.Json.JsonIgnore]
        public string operationName => ((BRARENEX.Common.Constants.OperationTypes)OperationTypeId).ToString();
    }

    /// <summary>One step of a queued operation.</summary>
    public class OperationDto
    {
        public int Id { get; set; }
        public string OperationsDetail { get; set; }
        public int StatusId { get; set; }
        public string Status { get; set; }
    }

    /// <summary>The steps of a queued operation, with the states they are set to.</summary>
    public class OperationsDto : StatusDto
    {
        public int QueuedOperationId { get; set; }
        public List<OperationDto> Operations { get; set; }
        public string Status { get; set; }
        public DateTime CreatedOn { get; set; }
        public object ObjectDetails { get; set; }
    }

    public class QueuedOperationsDto : StatusDto
    {
        public List<QueuedOperationDto> QueuedOperations { get; set; }
        public int TotalRecords { get; set; }

        /// <summary>QueuedOperations under the name the scheduled services set.</summary>
        [Newtonsoft.Json.JsonIgnore]
        public List<QueuedOperationDto> queuedOperationList { get => QueuedOperations; set => QueuedOperations = value; }
    }

    /// <summary>Filters of the queued operation list; a filter left empty keeps all.</summary>
    public class QueuedOperationSearchDto
    {
        public int? ApiUserId { get; set; }
        public int? UserId { get; set; }
        public int? OperationTypeId { get; set; }
        public int? StatusId { get; set; }
    }
}

namespace BRARENEX.Workflow.Apis.Models.QueuedOperation
{
    /// <summary>
    /// An operation that a controller queues (IQueuedOperationTransaction.QueueOperation): the row to
    /// keep (its Data the input), the sub type it names, and the work that carries it out.
    /// </summary>
    public class QueuedOperationInput : QueuedOperationDto
    {
        public string SubType { get; set; }

        [Newtonsoft.Json.JsonIgnore]
        public System.Func<object> Execute { get; set; }
    }
}
