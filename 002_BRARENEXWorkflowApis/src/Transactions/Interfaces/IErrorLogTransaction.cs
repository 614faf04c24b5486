/*
 * Declares error logging and log browsing. Reading and deleting come in pairs: one form takes
 * plain ids, the other an ApiUserContext.
 */
using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Transactions.Interfaces
{
    public interface IErrorLogTransaction
    {
        string LogException(ErrorLogDto loggerDto);
        /// <summary>
        /// Returns a string, as LogException does, instead of a status DTO.
        /// </summary>
        string LogErrorToDatabase(string source, string message, string details, int userId);
        ErrorLogDetailDto GetErrorLogDetail(int errorLogId);
        ErrorLogsDto GetAllErrorLogs(ErrorLogSearchDto error);
        StatusDto DeleteExceptionLog(int apiUserId, int errorLogId);
        ErrorLogDetailDto GetErrorLogDetail(ApiUserContext apiUser, int errorLogId);
        ErrorLogsDto GetAllErrorLogs(ApiUserContext apiUser, ErrorLogSearchDto error);
        /// <summary>
        /// Takes only the user context, with no errorLogId, and returns a bool where the id form
        /// returns StatusDto.
        /// </summary>
        bool DeleteExceptionLog(ApiUserContext apiUser);
        /// <summary>Logs the error with what it concerns (ids, the work it stopped), as ServicesController calls it.</summary>
        void LogError(System.Exception ex, params object[] context);
    }
}
