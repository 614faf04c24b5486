/*
 * Data carriers for NLog logging settings and log-file reads. LoggingValuesDto reports a server's
 * rule levels and file names, and LogFileContentDto adds an error text to one file's name, path
 * and content.
 */
using System.Collections.Generic;
using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Models.Logging
{
    /// <summary>NLog's minimum level of each logging rule (by logger name pattern) and the log files.</summary>
    public class LoggingValuesDto : StatusDto
    {
        public string ServerIp { get; set; }
        /// <summary>
        /// Initialized empty, like LogFiles, so callers can add entries without a null check.
        /// </summary>
        public Dictionary<string, string> LogLevels { get; set; } = new Dictionary<string, string>();
        public List<string> LogFiles { get; set; } = new List<string>();
        public string ErrorMessage { get; set; }
    }

    public class LogFileDto : StatusDto
    {
        public string ServerIp { get; set; }
        public string LogFileName { get; set; }
        public string LogFilePath { get; set; }
        public string LogFileContent { get; set; }
    }

    public class LogFileContentDto : LogFileDto
    {
        public string ErrorMessage { get; set; }
    }
}
