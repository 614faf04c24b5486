using System.Linq;
using BRARENEX.DAL.Core;
using BRARENEX.DAL.Entities;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;

namespace BRARENEX.Workflow.Apis.OperationsHelpers
{
    /// <summary>
    /// Where a caller follows the last operation of a sub type queued for an item: the route of
    /// the queued operation (queued-operations/{id}), which shows its state and its log.
    /// </summary>
    public class RequestTracker
    {
        private readonly int _itemId;
        private readonly string _subType;
        private readonly IQueuedOperationTransaction _queuedOperations;

        public RequestTracker(int itemId, string subType, IQueuedOperationTransaction queuedOperations)
        {
            _itemId = itemId;
            _subType = subType;
            _queuedOperations = queuedOperations;
        }

        public string TrackingURL()
        {
            var id = new UnitOfWork().Repository<QueuedOperation>().Where(x => x.ItemSourceId == _itemId && x.Log.StartsWith(_subType + ":"))
                .OrderByDescending(x => x.Id).Select(x => x.Id).FirstOrDefault();
            return "queued-operations/" + id;
        }
    }
}
