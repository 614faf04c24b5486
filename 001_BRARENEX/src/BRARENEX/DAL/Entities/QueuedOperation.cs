using System;
using BRARENEX.DAL.Core.Base;

namespace BRARENEX.DAL.Entities
{
    /// <summary>
    /// A provisioning operation queued for later: who queued it (ApiUserId), the user or item it
    /// works on, its type and state, the hash that confirms it and its log.
    /// </summary>
    public class QueuedOperation : BusinessBaseObject
    {
        public int Id { get; set; }
        public int ApiUserId { get; set; }
        public int UserId { get; set; }
        public int ItemSourceId { get; set; }
        public string HashId { get; set; }
        public int OperationTypeId { get; set; }
        public int StatusId { get; set; }
        public string Data { get; set; }
        public string Log { get; set; }
        public DateTime DateQueuedUtc { get; set; }
    }
}
