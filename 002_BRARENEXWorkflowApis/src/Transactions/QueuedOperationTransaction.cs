/*
 * Stores, lists and changes queued operations and their step rows. AddQueuedOperation is the
 * single insert path and is used by Add, QueueOperation, SaveQueuedOperations and the resource
 * overload. SaveQueuedOperation is the single update path for an operation's StatusId, Data and
 * Log, and AddLogEntry, QueueOperation and the string-status UpdateQueuedOperation go through it.
 * Reads go through Rows, which opens its own scope for each call, so a read followed by a save
 * spans two separate scopes. Status names come from the QueuedOperationStatus enum.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using BRARENEX.Common.Constants;
using BRARENEX.DAL.Core;
using BRARENEX.DAL.Entities;
using BRARENEX.Workflow.Apis.Models.QueuedOperation;
using BRARENEX.Workflow.Apis.Models.Shared;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;

namespace BRARENEX.Workflow.Apis.Transactions
{
    /// <summary>
    /// Queued operations (QueuedOperation rows) and their steps (OperationJobs rows): stored with a
    /// hash that confirms them, listed per owner (ApiUserId), started, cancelled while no step has
    /// run, logged and deleted.
    /// </summary>
    public class QueuedOperationTransaction : TransactionBase, IQueuedOperationTransaction
    {
        /// <summary>
        /// The same message is returned whether the operation is missing, belongs to another user,
        /// or fails a status filter.
        /// </summary>
        public const string NotFound = "queued operation not found";

        public QueuedOperationTransaction(IErrorLogTransaction logger, string transectionName) : base(logger, transectionName)
        {
        }

        /// <summary>Stores the operation, queued now with a new hash, and its steps (not started).</summary>
        public QueuedOperationDto Add(Queue.Args.AddQueuedOperationArgs args) => AddQueuedOperation(new QueuedOperationDto
        {
            ItemSourceId = args.OrganizationId, OperationTypeId = (int)args.QueueCommand, Data = Newtonsoft.Json.JsonConvert.SerializeObject(args)
        });

        /// <summary>
        /// Keeps the operation, carries it out at once, and records its outcome: Completed, or Failed
        /// when it threw or answered a failed status; the log holds the sub type and the answer.
        /// </summary>
        public int QueueOperation(QueuedOperationInput queuedOperation)
        {
            // The row is stored first, so a record with an id exists even when Execute throws.
            var row = AddQueuedOperation(queuedOperation);
            object answer;
            bool done;
            try
            {
                // A null Execute or a null answer counts as done, because null is not a StatusDto.
                // Any answer that is not a StatusDto also counts as done.
                answer = queuedOperation.Execute?.Invoke();
                done = !(answer is StatusDto status) || status.Success;
            }
            catch (Exception ex)
            {
                // The inner exception's message is preferred and logged in place of the answer.
                answer = ex.InnerException?.Message ?? ex.Message;
                done = false;
            }
            row.StatusId = (int)(done ? QueuedOperationStatus.Completed : QueuedOperationStatus.Failed);
            // This replaces the empty log set at insert. A string answer is serialized as a quoted
            // JSON string.
            row.Log = queuedOperation.SubType + ": " + Newtonsoft.Json.JsonConvert.SerializeObject(answer);
            // Returns 0 when the row can no longer be found at save time.
            return SaveQueuedOperation(row) ? row.Id : 0;
        }

        public void SaveQueuedOperations(List<BRARENEX.DAL.Models.Exchange.QueuedOperation> queuedOperations) =>
            queuedOperations.ForEach(x => AddQueuedOperation(new QueuedOperationDto { ApiUserId = x.CreatedBy, ItemSourceId = x.ItemId, Data = Newtonsoft.Json.JsonConvert.SerializeObject(x) }));

        public QueuedOperationDto AddQueuedOperation(QueuedOperationDto queuedOperation)
        {
            using (var scope = new UnitOfWorkScope())
            {
                var uow = new UnitOfWork();
                var row = uow.Repository<QueuedOperation>().Add(new QueuedOperation
                {
                    ApiUserId = queuedOperation.ApiUserId,
                    UserId = queuedOperation.UserId,
                    ItemSourceId = queuedOperation.ItemSourceId,
                    HashId = Guid.NewGuid().ToString("N"),
                    OperationTypeId = queuedOperation.OperationTypeId,
                    StatusId = (int)QueuedOperationStatus.Queued,
                    Data = queuedOperation.Data,
                    Log = "",
                    DateQueuedUtc = DateTime.UtcNow
                });
                // A null Operations list stores the operation without steps. Each step takes
                // row.Id, the id Add returned.
                foreach (var operation in queuedOperation.Operations ?? new List<OperationDto>())
                {
                    uow.Repository<OperationJobs>().Add(new OperationJobs { QueuedOperationId = row.Id, OperationsDetail = operation.OperationsDetail, StatusId = (int)QueuedOperationStatus.NotStarted });
                }
                scope.Complete();
                return ToDto(row);
            }
        }

        /// <summary>Sets each step named by Id to its Status (a QueuedOperationStatus name, e.g. REVERTED).</summary>
        public StatusDto UpdateQueuedOperation(OperationsDto queuedOperation)
        {
            using (var scope = new UnitOfWorkScope())
            {
                var jobs = new UnitOfWork().Repository<OperationJobs>();
                var rows = jobs.Where(x => x.QueuedOperationId == queuedOperation.QueuedOperationId).ToList();
                // Steps are required: an operation that exists but has no steps gets 404.
                if (rows.Count == 0)
                {
                    return Status(HttpStatusCode.NotFound, NotFound);
                }
                foreach (var operation in queuedOperation.Operations ?? new List<OperationDto>())
                {
                    var row = rows.FirstOrDefault(x => x.Id == operation.Id);
                    // Status is parsed ignoring case, so "reverted" matches REVERTED. An id that
                    // is not one of this operation's steps is rejected.
                    if (row == null || !System.Enum.TryParse(operation.Status, true, out QueuedOperationStatus status))
                    {
                        // Returns at the first bad item, before scope.Complete is called.
                        return Status(HttpStatusCode.BadRequest, "unknown operation or status: " + operation.Id + " " + operation.Status);
                    }
                    row.StatusId = (int)status;
                    jobs.Update(row);
                }
                scope.Complete();
            }
            return Status(HttpStatusCode.OK, "queued operation updated");
        }

        /// <summary>
        /// An empty search applies no filter, so every operation is returned.
        /// </summary>
        public List<QueuedOperationDto> GetQueuedOperationList() => GetAllQueuedOperations(new QueuedOperationSearchDto()).QueuedOperations;

        public StatusDto UpdateQueuedOperation(int queuedOperationId, string searchFlag, string operationStatus, string errorDetail = null)
        {
            var operation = LoadModelById(queuedOperationId);
            // A non-empty searchFlag must equal the current status name exactly. An empty flag
            // skips that check.
            if (operation == null || !string.IsNullOrEmpty(searchFlag) && operation.Status != searchFlag)
            {
                return Status(HttpStatusCode.NotFound, NotFound);
            }
            if (!System.Enum.TryParse(operationStatus, true, out QueuedOperationStatus status))
            {
                return Status(HttpStatusCode.BadRequest, "unknown status: " + operationStatus);
            }
            operation.StatusId = (int)status;
            // A line is added only when errorDetail is given: a UTC time in universal sortable
            // format, the detail, and a newline.
            operation.Log += string.IsNullOrEmpty(errorDetail) ? "" : DateTime.UtcNow.ToString("u") + " " + errorDetail + Environment.NewLine;
            return SaveQueuedOperation(operation) ? Status(HttpStatusCode.OK, "queued operation updated") : Status(HttpStatusCode.NotFound, NotFound);
        }

        public OperationsDto GetQueuedOperationDetails(int queuedOperationId)
        {
            var operation = Row(queuedOperationId);
            // The steps are listed even when the operation is missing; only Code, Success and
            // Message mark the miss.
            var result = new OperationsDto { QueuedOperationId = queuedOperationId, Operations = GetAllOperationsDetail(queuedOperationId) };
            result.Code = ((int)(operation == null ? HttpStatusCode.NotFound : HttpStatusCode.OK)).ToString();
            result.Success = operation != null;
            result.Message = operation == null ? NotFound : null;
            return result;
        }

        public QueuedOperationsDto GetAllQueuedOperations(QueuedOperationSearchDto profileSearch)
        {
            var search = profileSearch ?? new QueuedOperationSearchDto();
            // Every row is loaded and the filters run in memory. A null filter field matches all
            // rows. TotalRecords is the filtered count, and no paging is applied.
            var rows = Rows(x => true).Where(x => (search.ApiUserId == null || x.ApiUserId == search.ApiUserId)
                && (search.UserId == null || x.UserId == search.UserId)
                && (search.OperationTypeId == null || x.OperationTypeId == search.OperationTypeId)
                && (search.StatusId == null || x.StatusId == search.StatusId)).ToList();
            return new QueuedOperationsDto { QueuedOperations = rows.Select(ToDto).ToList(), TotalRecords = rows.Count, Code = ((int)HttpStatusCode.OK).ToString(), Success = true };
        }

        /// <summary>The operations the user queued, filtered by the search.</summary>
        public QueuedOperationsDto GetAllQueuedOperations(int apiUserId, QueuedOperationSearchDto searchDto)
        {
            var search = searchDto ?? new QueuedOperationSearchDto();
            // This overwrites ApiUserId on the caller's object, so any user id passed in the
            // search is ignored.
            search.ApiUserId = apiUserId;
            return GetAllQueuedOperations(search);
        }

        public StatusDto DeleteQueuedOperation(int apiUserId, int queuedOperationId)
        {
            var operation = GetQueuedOperationByQueueOperationIdAndApi(apiUserId, queuedOperationId);
            // Deletes only when the row belongs to apiUserId. The second lookup by id alone then
            // performs the delete.
            return operation != null && DeleteQueuedOperation(queuedOperationId)
                ? Status(HttpStatusCode.OK, "queued operation deleted")
                : Status(HttpStatusCode.NotFound, NotFound);
        }

        /// <summary>Deletes the operation with its steps; false when there is none.</summary>
        public bool DeleteQueuedOperation(int queuedOperationId)
        {
            using (var scope = new UnitOfWorkScope())
            {
                var uow = new UnitOfWork();
                var row = uow.Repository<QueuedOperation>().FirstOrDefault(x => x.Id == queuedOperationId);
                if (row == null)
                {
                    return false;
                }
                // Steps are removed before the operation row within the same scope.
                foreach (var job in uow.Repository<OperationJobs>().Where(x => x.QueuedOperationId == queuedOperationId).ToList())
                {
                    uow.Repository<OperationJobs>().Delete(job);
                }
                uow.Repository<QueuedOperation>().Delete(row);
                scope.Complete();
                return true;
            }
        }

        /// <summary>Success when an advanced delete of the user is queued and not finished.</summary>
        public StatusDto IsUserScheduledForAdvancedDelete(int userId)
        {
            // Matches rows of the ADVANCED_DELETE_USER type for this user.
            return Scheduled(x => x.OperationTypeId == (int)OperationTypes.ADVANCED_DELETE_USER && x.UserId == userId);
        }

        /// <summary>Success when a move of the website is queued and not finished.</summary>
        public StatusDto IsWebsiteScheduledForMove(int websiteId)
        {
            return Scheduled(x => x.OperationTypeId == (int)OperationTypes.MOVE_WEBSITE && x.ItemSourceId == websiteId);
        }

        public QueuedOperationDto GetQueuedOperationByHashId(string hashId)
        {
            var row = Rows(x => x.HashId == hashId).FirstOrDefault();
            return row == null ? null : ToDto(row);
        }

        /// <summary>The operation when it is of the type named (an OperationTypes name), else null.</summary>
        public QueuedOperationDto GetOperationByQueuedOperationIdAndOperationType(int queuedOperationId, string operationType)
        {
            var operation = LoadModelById(queuedOperationId);
            // This overload of Enum.TryParse is case-sensitive, so "move_website" does not match
            // MOVE_WEBSITE.
            return operation != null && System.Enum.TryParse(operationType, out OperationTypes type) && operation.OperationTypeId == (int)type ? operation : null;
        }

        /// <summary>The operation when the user queued it, else null.</summary>
        public QueuedOperationDto GetQueuedOperationByQueueOperationIdAndApi(int apiUserId, int queuedOperationId)
        {
            // Matches on both id and ApiUserId, so another user's operation yields null.
            var row = Rows(x => x.Id == queuedOperationId && x.ApiUserId == apiUserId).FirstOrDefault();
            return row == null ? null : ToDto(row);
        }

        public QueuedOperationDto LoadModelById(int queuedOperationId)
        {
            var row = Row(queuedOperationId);
            return row == null ? null : ToDto(row);
        }

        /// <summary>Saves the operation's state, data and log; false when there is no such operation.</summary>
        /// <summary>Queued now, of the user, on the resource; its data names the server, the resource's type and the inputs.</summary>
        public bool SaveQueuedOperation(int serverId, int resourceTypeId, int resourceId, int userId, int operationTypeId, List<Models.Website.QuedOperationInputs> inputs) =>
            AddQueuedOperation(new QueuedOperationDto
            {
                ApiUserId = userId, UserId = userId, ItemSourceId = resourceId, OperationTypeId = operationTypeId,
                Data = Newtonsoft.Json.JsonConvert.SerializeObject(new { ServerId = serverId, ResourceTypeId = resourceTypeId, Inputs = inputs })
            }).Id > 0;

        /// <summary>
        /// Only StatusId, Data and Log are written; other DTO fields are ignored. A null Log keeps
        /// the stored one.
        /// </summary>
        public bool SaveQueuedOperation(QueuedOperationDto queuedOperation)
        {
            using (var scope = new UnitOfWorkScope())
            {
                var operations = new UnitOfWork().Repository<QueuedOperation>();
                var row = operations.FirstOrDefault(x => x.Id == queuedOperation.Id);
                if (row == null)
                {
                    return false;
                }
                row.StatusId = queuedOperation.StatusId;
                row.Data = queuedOperation.Data;
                row.Log = queuedOperation.Log ?? row.Log;
                operations.Update(row);
                scope.Complete();
                return true;
            }
        }

        /// <summary>An operation can be broken while it is queued or new and none of its steps has run.</summary>
        public bool CheckValidOperationForBreak(int queuedOperationId)
        {
            var row = Row(queuedOperationId);
            // An operation with no steps passes the step test, since All over an empty list is
            // true.
            return row != null
                && (row.StatusId == (int)QueuedOperationStatus.Queued || row.StatusId == (int)QueuedOperationStatus.New)
                && GetAllOperationsDetail(queuedOperationId).All(x => x.StatusId == (int)QueuedOperationStatus.NotStarted || x.StatusId == (int)QueuedOperationStatus.New);
        }

        /// <summary>Sets the operation and its steps to cancelled; false when there is none.</summary>
        public bool CancelQueuedOperation(int queuedOperationId)
        {
            // Sets Cancelled whatever the current status is. The break check in
            // CheckValidOperationForBreak is separate.
            using (var scope = new UnitOfWorkScope())
            {
                var uow = new UnitOfWork();
                var row = uow.Repository<QueuedOperation>().FirstOrDefault(x => x.Id == queuedOperationId);
                if (row == null)
                {
                    return false;
                }
                row.StatusId = (int)QueuedOperationStatus.Cancelled;
                uow.Repository<QueuedOperation>().Update(row);
                foreach (var job in uow.Repository<OperationJobs>().Where(x => x.QueuedOperationId == queuedOperationId).ToList())
                {
                    job.StatusId = (int)QueuedOperationStatus.Cancelled;
                    uow.Repository<OperationJobs>().Update(job);
                }
                scope.Complete();
                return true;
            }
        }

        /// <summary>Appends a dated line to the operation's log.</summary>
        public void AddLogEntry(int queuedOperationId, string entry)
        {
            var operation = LoadModelById(queuedOperationId);
            if (operation != null)
            {
                // Reads and writes in two separate scopes through LoadModelById and
                // SaveQueuedOperation. Nothing happens for an unknown id.
                operation.Log += DateTime.UtcNow.ToString("u") + " " + entry + Environment.NewLine;
                SaveQueuedOperation(operation);
            }
        }

        public QueuedOperationDto SingleQueuedOperationDetail(int queuedOperationId, int apiUserId)
        {
            // Returns null when the operation is missing or was queued by another user; the steps
            // are attached only otherwise.
            var operation = GetQueuedOperationByQueueOperationIdAndApi(apiUserId, queuedOperationId);
            if (operation != null)
            {
                operation.Operations = GetAllOperationsDetail(queuedOperationId);
            }
            return operation;
        }

        public List<OperationDto> GetAllOperationsDetail(int queuedOperationId)
        {
            using (var scope = new UnitOfWorkScope())
            {
                var jobs = new UnitOfWork().Repository<OperationJobs>().Where(x => x.QueuedOperationId == queuedOperationId).OrderBy(x => x.Id).ToList();
                scope.Complete();
                // A StatusId with no enum name shows as its number in Status.
                return jobs.Select(x => new OperationDto { Id = x.Id, OperationsDetail = x.OperationsDetail, StatusId = x.StatusId, Status = ((QueuedOperationStatus)x.StatusId).ToString() }).ToList();
            }
        }

        #region Helpers

        private static StatusDto Status(HttpStatusCode code, string message)
        {
            return new StatusDto { Code = ((int)code).ToString(), Success = code == HttpStatusCode.OK, Message = message };
        }

        private StatusDto Scheduled(Func<QueuedOperation, bool> match)
        {
            // match is a Func, so every row is loaded and the test runs in memory. Any status
            // other than Completed, Cancelled or Failed counts as scheduled.
            var scheduled = Rows(x => true).Where(match).Any(x => x.StatusId != (int)QueuedOperationStatus.Completed
                && x.StatusId != (int)QueuedOperationStatus.Cancelled && x.StatusId != (int)QueuedOperationStatus.Failed);
            // Code is always "200", and Success carries the yes-or-no answer.
            return new StatusDto { Code = ((int)HttpStatusCode.OK).ToString(), Success = scheduled, Message = scheduled ? "scheduled" : "not scheduled" };
        }

        private static QueuedOperation Row(int queuedOperationId)
        {
            // Rows are ordered by Id, so FirstOrDefault takes the lowest id.
            return Rows(x => x.Id == queuedOperationId).FirstOrDefault();
        }

        private static List<QueuedOperation> Rows(System.Linq.Expressions.Expression<Func<QueuedOperation, bool>> filter)
        {
            using (var scope = new UnitOfWorkScope())
            {
                // The filter is an Expression, so it is applied in the query rather than in
                // memory.
                var rows = new UnitOfWork().Repository<QueuedOperation>().Where(filter).OrderBy(x => x.Id).ToList();
                scope.Complete();
                return rows;
            }
        }

        private static QueuedOperationDto ToDto(QueuedOperation row)
        {
            return new QueuedOperationDto
            {
                Id = row.Id,
                ApiUserId = row.ApiUserId,
                UserId = row.UserId,
                ItemSourceId = row.ItemSourceId,
                HashId = row.HashId,
                OperationTypeId = row.OperationTypeId,
                StatusId = row.StatusId,
                Status = ((QueuedOperationStatus)row.StatusId).ToString(),
                Data = row.Data,
                Log = row.Log,
                DateQueuedUtc = row.DateQueuedUtc,
                Code = ((int)HttpStatusCode.OK).ToString(),
                Success = true
            };
        }

        #endregion
    }
}
