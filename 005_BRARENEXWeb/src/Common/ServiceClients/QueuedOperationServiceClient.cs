/*
 * Declares a queued-operation client with update, start, cancel, delete, detail and search
 * methods. Each method ignores its argument, makes no API call, and returns the default value of
 * its result type.
 */
using System.Web;
using BRARENEX.Web.Models.Common;
using BRARENEX.Web.Models.QueuedOperation;
using BRARENEX.Web.Models.Shared;

namespace BRARENEX.Web.Common.ServiceClients
{
    public partial class QueuedOperationServiceClient : ServiceClientBase
    {
        /// <summary>
        /// No status comes back from a server here. Callers that read the result's members must
        /// allow for default(StatusModel), which is null if StatusModel is a class.
        /// </summary>
        public StatusModel UpdateQueuedOperation(QueuedOperationModel queuedOperationDetail)
        {
            return default(StatusModel);
        }

        public StatusModel StartQueuedOperation(int queuedOperationId)
        {
            return default(StatusModel);
        }

        public StatusModel CancelQueuedOperation(int queuedOperationId)
        {
            return default(StatusModel);
        }

        public StatusModel DeleteQueuedOperation(int queuedOperationId)
        {
            return default(StatusModel);
        }

        public QueuedOperationModel GetQueuedOperationDetail(int queuedOperationId)
        {
            return default(QueuedOperationModel);
        }

        /// <summary>
        /// The search model is never read, so its criteria have no effect on the result.
        /// </summary>
        public QueuedOperationsModel GetAllQueuedOperations(QueuedOperationSearchModel queuedOperationDetail)
        {
            return default(QueuedOperationsModel);
        }
    }
}
