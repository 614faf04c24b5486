using System.Collections.Generic;
using BRARENEX.Workflow.Apis.Models.QueuedOperation;
using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Transactions.Interfaces
{
    /// <summary>
    /// Contract for queued operations; add takes a QueuedOperationDto while update takes an
    /// OperationsDto.
    /// </summary>
    public interface IQueuedOperationTransaction
    {
        QueuedOperationDto AddQueuedOperation(QueuedOperationDto queuedOperation);

        /// <summary>Keeps the operation and carries it out: its id (0 when it could not be kept).</summary>
        int QueueOperation(QueuedOperationInput queuedOperation);

        /// <summary>Queues a command of an organization (its arguments kept as the operation's data).</summary>
        QueuedOperationDto Add(Queue.Args.AddQueuedOperationArgs args);

        StatusDto UpdateQueuedOperation(OperationsDto queuedOperation);

        /// <summary>As ServicesBaseTransaction calls them: every queued operation, and the state of one set (when it is in the state searchFlag names, or any when empty), with an error detail logged.</summary>
        List<QueuedOperationDto> GetQueuedOperationList();
        StatusDto UpdateQueuedOperation(int queuedOperationId, string searchFlag, string operationStatus, string errorDetail = null);

        OperationsDto GetQueuedOperationDetails(int queuedOperationId);

        QueuedOperationsDto GetAllQueuedOperations(QueuedOperationSearchDto profileSearch);

        /// <summary>
        /// Argument order is apiUserId first, then queuedOperationId, unlike most delete methods
        /// here.
        /// </summary>
        StatusDto DeleteQueuedOperation(int apiUserId, int queuedOperationId);

        StatusDto IsUserScheduledForAdvancedDelete(int userId);

        StatusDto IsWebsiteScheduledForMove(int websiteId);

        QueuedOperationDto GetQueuedOperationByHashId(string hashId);

        QueuedOperationDto GetOperationByQueuedOperationIdAndOperationType(int queuedOperationId, string operationType);

        QueuedOperationDto GetQueuedOperationByQueueOperationIdAndApi(int apiUserId, int queuedOperationId);

        QueuedOperationDto LoadModelById(int queuedOperationId);

        bool SaveQueuedOperation(QueuedOperationDto queuedOperation);

        /// <summary>Records an operation on a server's resource (WebsitesController), with its inputs as its data.</summary>
        bool SaveQueuedOperation(int serverId, int resourceTypeId, int resourceId, int userId, int operationTypeId, List<Models.Website.QuedOperationInputs> inputs);

        bool CheckValidOperationForBreak(int queuedOperationId);

        bool CancelQueuedOperation(int queuedOperationId);

        void AddLogEntry(int queuedOperationId, string entry);

        QueuedOperationDto SingleQueuedOperationDetail(int queuedOperationId, int apiUserId);

        List<OperationDto> GetAllOperationsDetail(int queuedOperationId);

        QueuedOperationsDto GetAllQueuedOperations(int apiUserId, QueuedOperationSearchDto searchDto);

        bool DeleteQueuedOperation(int queuedOperationId);

        /// <summary>Queues the Exchange operations, each kept whole as its operation's data.</summary>
        void SaveQueuedOperations(List<BRARENEX.DAL.Models.Exchange.QueuedOperation> queuedOperations);
    }
}
