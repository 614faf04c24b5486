using System;
using LinqToDB;
using System.Linq;
using BRARENEX.DAL.Core;
using BRARENEX.DAL.Entities;
using BRARENEX.Workflow.Apis.Models.Shared;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;

namespace BRARENEX.Workflow.Apis.Transactions
{
    /// <summary>
    /// Error log entries, stored in the ErrorLog rows.
    /// </summary>
    public class ErrorLogTransaction : TransactionBase, IErrorLogTransaction
    {
        /// <summary>
        /// The error log is its own logger: it cannot be handed one without depending on itself.
        /// </summary>
        public ErrorLogTransaction(string transectionName) : base(null, transectionName)
        {
            _logger = this;
        }

        /// <summary>Stores the entry and returns its id.</summary>
        public string LogErrorToDatabase(string source, string message, string details, int userId)
        {
            return LogException(new ErrorLogDto { Source = source, Message = message, Details = details, UserId = userId });
        }

        /// <summary>The error, with what it concerns (the ids and text given) as its source.</summary>
        public void LogError(Exception ex, params object[] context)
        {
            var about = string.Join(", ", (context ?? new object[0]).Where(x => x != null).Select(x => x is System.Collections.IEnumerable list && !(x is string) ? string.Join(" ", list.Cast<object>()) : x.ToString()));
            LogException(new ErrorLogDto { Source = string.IsNullOrEmpty(about) ? ex.Source : about, Message = ex.Message, Details = ex.ToString() });
        }

        public string LogException(ErrorLogDto loggerDto)
        {
            using (var scope = new UnitOfWorkScope())
            {
                var errorLog = new UnitOfWork().Repository<ErrorLog>().Add(new ErrorLog
                {
                    Source = loggerDto.Source,
                    Message = loggerDto.Message,
                    Details = loggerDto.Details,
                    UserId = loggerDto.UserId,
                    CreatedDate = DateTime.Now
                });
                scope.Complete();
                return errorLog.Id.ToString();
            }
        }

        /// <summary>Null when there is no entry with that id.</summary>
        public ErrorLogDetailDto GetErrorLogDetail(int errorLogId)
        {
            var errorLog = new UnitOfWork().Repository<ErrorLog>().FirstOrDefault(x => x.Id == errorLogId);
            return errorLog == null ? null : ToDetail(errorLog);
        }

        /// <summary>Newest first; a Limit of 0 gives every entry from Offset on.</summary>
        public ErrorLogsDto GetAllErrorLogs(ErrorLogSearchDto error)
        {
            var errorLogs = new UnitOfWork().Repository<ErrorLog>().OrderByDescending(x => x.Id);
            var page = errorLogs.Skip(error.Offset);
            if (error.Limit > 0)
            {
                page = page.Take(error.Limit);
            }
            return new ErrorLogsDto
            {
                Success = true,
                TotalRecords = errorLogs.Count(),
                ErrorLogs = page.ToList().Select(ToDetail).ToList()
            };
        }

        public StatusDto DeleteExceptionLog(int apiUserId, int errorLogId)
        {
            using (var scope = new UnitOfWorkScope())
            {
                var repository = new UnitOfWork().Repository<ErrorLog>();
                var found = repository.Any(x => x.Id == errorLogId);
                if (found)
                {
                    repository.Delete(errorLogId, apiUserId);
                }
                scope.Complete();
                return new StatusDto { Success = found, Message = found ? null : "No error log " + errorLogId };
            }
        }

        /// <summary>The host sees every entry, any other user only the entries logged under its id.</summary>
        private static IQueryable<ErrorLog> VisibleTo(ApiUserContext apiUser)
        {
            var errorLogs = new UnitOfWork().Repository<ErrorLog>().AsQueryable();
            return apiUser.IsHost ? errorLogs : errorLogs.Where(x => x.UserId == apiUser.UserId);
        }

        /// <summary>Null when the entry does not exist or is not the user's to see.</summary>
        public ErrorLogDetailDto GetErrorLogDetail(ApiUserContext apiUser, int errorLogId)
        {
            var errorLog = VisibleTo(apiUser).FirstOrDefault(x => x.Id == errorLogId);
            return errorLog == null ? null : ToDetail(errorLog);
        }

        public ErrorLogsDto GetAllErrorLogs(ApiUserContext apiUser, ErrorLogSearchDto error)
        {
            error = error ?? new ErrorLogSearchDto();
            var errorLogs = VisibleTo(apiUser).OrderByDescending(x => x.Id);
            var page = errorLogs.Skip(error.Offset);
            if (error.Limit > 0)
            {
                page = page.Take(error.Limit);
            }
            return new ErrorLogsDto
            {
                Success = true,
                TotalRecords = errorLogs.Count(),
                ErrorLogs = page.ToList().Select(ToDetail).ToList()
            };
        }

        /// <summary>Deletes every entry the user sees; false when there was none.</summary>
        public bool DeleteExceptionLog(ApiUserContext apiUser)
        {
            using (var scope = new UnitOfWorkScope())
            {
                var deleted = VisibleTo(apiUser).Delete() > 0;
                scope.Complete();
                return deleted;
            }
        }

        private static ErrorLogDetailDto ToDetail(ErrorLog errorLog)
        {
            return new ErrorLogDetailDto
            {
                Id = errorLog.Id,
                Source = errorLog.Source,
                Message = errorLog.Message,
                Details = errorLog.Details,
                UserId = errorLog.UserId,
                CreatedDate = errorLog.CreatedDate,
                Success = true
            };
        }
    }
}
