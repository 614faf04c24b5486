using BRARENEX.Web.Models.Logging;
using BRARENEX.Web.Models.Shared;

namespace BRARENEX.Web.Common.ServiceClients
{
    /// <summary>
    /// Log settings and log files are addressed per server by IP in the query string.
    /// </summary>
    public class LoggingServiceClient : ServiceClientBase
    {
        #region Public Methods

        public LoggingValuesModel GetLogValues(string serverIp)
        {
            // serverIp is appended without encoding; an empty value asks for this server's.
            return
                GetDetails<LoggingValuesModel, LoggingValuesModel>(
                    "GET debug-logs/" + serverIp);
        }

        public StatusModel SetLoggingValues(LoggingValuesModel logSetings)
        {
            return
                GetDetails<LoggingValuesModel, StatusModel>("PUT debug-logs", logSetings);
        }

        public StatusModel DeleteLog(string logFile, string serverIp)
        {
            // Neither value is encoded here, unlike in ViewLog, so a file name with spaces or '/'
            // reaches the service altered.
            return GetDetails<LoggingValuesModel, StatusModel>("DELETE debug-logs/" + logFile + "/logfile/" + serverIp);
        }

        public LogFileModel ViewLog(string logFile, string serverIp)
        {
            // URL encode the logfile.
            logFile = System.Uri.EscapeUriString(logFile);
            // EscapeUriString leaves '/' and '?' as they are, so such characters in logFile
            // still break the path.
            return GetDetails<LoggingValuesModel, LogFileModel>("GET debug-logs/" + logFile + "/logfile/" + serverIp);
        }

        #endregion
    }
}
