/*
 * Base for transactions that read and update queued operations, add notifications and write
 * diagnostic log lines. Its two collaborators are not taken by a constructor but supplied through
 * the queuedOperationTransaction and notificationTransaction properties, and a call made before
 * they are assigned dereferences null. Logging happens only when both the CreateLog flag and
 * LogCallback are set. Each message then goes both to the callback and to Logger under the file
 * named by LogFileName.
 */
using System;
using System.Collections.Generic;
using BRARENEX.Common.Constants;
using BRARENEX.Common.Helpers;
using BRARENEX.Common.Logging;
using BRARENEX.Workflow.Apis.Models.Notification;
using BRARENEX.Workflow.Apis.Models.QueuedOperation;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;
using BRARENEX.Workflow.Apis.Utilities;
using BRARENEX.Workflow.Apis.Utilities.Mappers;

namespace BRARENEX.Workflow.Apis.Transactions
{
    public partial class ServicesBaseTransaction : TransactionBase
    {
        IQueuedOperationTransaction _queuedOperationTransaction;
        INotificationTransaction _notificationTransaction;
        public IQueuedOperationTransaction queuedOperationTransaction
        {
            get { return _queuedOperationTransaction; }
            set { _queuedOperationTransaction = value; }
        }
        public INotificationTransaction notificationTransaction
        {
            get { return _notificationTransaction; }
            set { _notificationTransaction = value; }
        }

        public bool CreateLog;
        public string LogFileName;
        private Func<string, bool> _logCallback;

        public Func<string, bool> LogCallback
        {
            get { return _logCallback; }
            set { _logCallback = value; }
        }

        /// <summary>
        /// Filters are applied in sequence, and a null or empty argument skips its filter. For
        /// example, searchFlag "P" with operationName "" keeps every item whose searchFlag equals
        /// "P" exactly, case included, before mapping to the DTO.
        /// </summary>
        public QueuedOperationsDto GetAllQueuedOperations(string searchFlag, string operationName = "")
        {
            var blQueuedOperationList = queuedOperationTransaction.GetQueuedOperationList();

            //Do filtering
            if (!string.IsNullOrEmpty(searchFlag))
            {
                blQueuedOperationList = blQueuedOperationList.FindAll(bilingDetail => bilingDetail.searchFlag == searchFlag);
            }

            if (!string.IsNullOrEmpty(operationName))
            {
                blQueuedOperationList = blQueuedOperationList.FindAll(bilingDetail => bilingDetail.operationName == operationName);
            }

            var oaQueuedOperations = new QueuedOperationsDto()
            {
                queuedOperationList = ServicesBaseMapper.ToQueuedOperationList(blQueuedOperationList)
            };
            return oaQueuedOperations;
        }

        public bool UpdateQueuedOperation(int queuedOperationId, string searchFlag, string operationStatus, string errorDetail = null)
        {
            // True is returned whenever the inner call returns without throwing, so failures
            // surface only as exceptions.
            queuedOperationTransaction.UpdateQueuedOperation(queuedOperationId, searchFlag, operationStatus, errorDetail);
            return true;
        }

        public bool AddNotification(
            int ownerId,
            string notificationType,
            string title,
            string referenceUrl,
            bool isread,
            List<DetailKeyValuePairDto> detail,
            string reportXml = "")
        {
            notificationTransaction.AddNotification(ownerId, notificationType, title, referenceUrl, isread, detail, reportXml);
            return true;
        }

        public void LogCommand(string szError, string value = "", int logIndentLevel = 0, int logLevel = 0)
        {
            if (CreateLog && LogCallback != null)
            {
                // The line is prefixed with the id HttpApplicationThreadId gives for this type's
                // name, then the indent for logIndentLevel, then the message and value joined by a
                // space.
                szError = HttpApplicationThreadId.HttpApplicationId(GetType().Name) +
                    GetIndent(logIndentLevel) + szError + " " + value;
                LogCallback(szError);

                Logger.LogInfo(szError + " " + value, LogFileName, logName: LogFileName, logLevel: logLevel);
            }
        }
    }
}
