using BRARENEX.DAL.Core.Base;

namespace BRARENEX.DAL.Entities
{
    /// <summary>
    /// One step of a queued operation (QueuedOperationId): what it does and its state.
    /// </summary>
    public class OperationJobs : BusinessBaseObject
    {
        public int Id { get; set; }
        public int QueuedOperationId { get; set; }
        public string OperationsDetail { get; set; }
        public int StatusId { get; set; }
    }
}
