/*
 * Declares reading and setting a server's logging values by server IP, and reading or clearing a
 * log file. File access appears twice: once through LogFileDto and once through a file name plus
 * server IP.
 */
using BRARENEX.Workflow.Apis.Models.Logging;
using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Transactions.Interfaces
{
    public interface ILoggingTransaction
    {
        LoggingValuesDto GetLoggingValues(string serverIp);

        bool SetLoggingValues(LoggingValuesDto loggingDto);

        LogFileDto GetLogFileContents(LogFileDto fileDto);

        StatusDto DeleteLogFileContents(LogFileDto fileDto);

        // As LoggingController calls them
        LogFileContentDto GetLogFileContent(string logFileName, string serverIp);
        bool DeleteLogContents(string logFileName, string serverIp);
    }
}
