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
            // serverIp is appended without encoding, so an empty value sends "serverIp=" with
            // nothing after it.
            return
                GetDetails<LoggingValuesModel, LoggingValuesModel>(
                    "Logging/GetLogValues?serverIp=" + serverIp);
        }

        public StatusModel SetLoggingValues(LoggingValuesModel logSetings)
        {
            return
                GetDetails<LoggingValuesModel, StatusModel>("Logging/SetLoggingValues", logSetings);
        }

        public StatusModel DeleteLog(string logFile, string serverIp)
        {
            // Neither value is encoded here, unlike in ViewLog, so a file name with spaces or '&'
            // reaches the service altered.
            return GetDetails<LoggingValuesModel, StatusModel>("Logging/DeleteLog?logFile=" + logFile + "&serverIp=" + serverIp);
        }

        public LogFileModel ViewLog(string logFile, string serverIp)
        {
            // URL encode the logfile.
            logFile = System.Uri.EscapeUriString(logFile);
            // EscapeUriString leaves '&', '=' and '?' as they are, so such characters in logFile
            // still break the query.
            return GetDetails<LoggingValuesModel, LogFileModel>("Logging/ViewLog?logFile=" + logFile + "&serverIp=" + serverIp);
        }

        #endregion
    }
}
