/*
 * Reads and changes the API's own NLog setup and log files, but only when the request names this
 * machine. IsThisServer guards every public method, and LogFilePath keeps file names inside the
 * logs folder under the base directory. Level changes are made to the live NLog configuration in
 * memory and then pushed to the loggers that already exist.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using BRARENEX.Workflow.Apis.Models.Logging;
using BRARENEX.Workflow.Apis.Models.Shared;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;
using NLog;

namespace BRARENEX.Workflow.Apis.Transactions
{
    /// <summary>
    /// The API's own debug logging: NLog's rule levels (NLog.config, changed while the API runs)
    /// and the files under the logs folder. Only this server's logs are reached: an empty server
    /// address or one of this machine's.
    /// </summary>
    public class LoggingTransaction : TransactionBase, ILoggingTransaction
    {
        public LoggingTransaction(IErrorLogTransaction logger, string transectionName) : base(logger, transectionName)
        {
        }

        private static string LogFolder => Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "logs");

        private static bool IsThisServer(string serverIp)
        {
            IPAddress address;
            return string.IsNullOrEmpty(serverIp) || (IPAddress.TryParse(serverIp, out address)
                   && (IPAddress.IsLoopback(address) || Dns.GetHostAddresses(Dns.GetHostName()).Contains(address)));
        }

        public LoggingValuesDto GetLoggingValues(string serverIp)
        {
            if (!IsThisServer(serverIp))
            {
                return new LoggingValuesDto { ServerIp = serverIp, ErrorMessage = "Only this server's logs can be read: " + serverIp };
            }
            var values = new LoggingValuesDto { ServerIp = serverIp, Success = true };
            // With no NLog configuration loaded, the loop runs over an empty list and only the
            // files are reported.
            foreach (var rule in LogManager.Configuration?.LoggingRules ?? new System.Collections.Generic.List<NLog.Config.LoggingRule>())
            {
                // A rule's lowest enabled level is its minimum; for example, a rule enabling Info
                // through Fatal reports Info, and a rule with no level enabled reports Off. Rules
                // with the same pattern overwrite each other, and the last one wins.
                values.LogLevels[rule.LoggerNamePattern] = rule.Levels.OrderBy(l => l.Ordinal).FirstOrDefault()?.Name ?? LogLevel.Off.Name;
            }
            // Only file names are returned, sorted. The DTO's own LogFiles value stays when the
            // folder is missing.
            values.LogFiles = Directory.Exists(LogFolder) ? Directory.GetFiles(LogFolder).Select(Path.GetFileName).OrderBy(x => x).ToList() : values.LogFiles;
            return values;
        }

        /// <summary>Sets each named rule's minimum level (Trace ... Fatal, Off); false for another server or an unknown rule or level.</summary>
        public bool SetLoggingValues(LoggingValuesDto loggingDto)
        {
            var configuration = LogManager.Configuration;
            if (configuration == null || !IsThisServer(loggingDto.ServerIp))
            {
                return false;
            }
            foreach (var level in loggingDto.LogLevels)
            {
                // Keys are the rule patterns exactly as GetLoggingValues reports them, and only
                // the first rule with that pattern is changed.
                var rule = configuration.LoggingRules.FirstOrDefault(r => r.LoggerNamePattern == level.Key);
                LogLevel minLevel;
                // An unknown level name stops the loop and returns false; entries already applied
                // in this call are not undone.
                try { minLevel = LogLevel.FromString(level.Value); } catch (ArgumentException) { return false; }
                if (rule == null)
                {
                    return false;
                }
                // Enables the given level through Fatal. Off ranks above Fatal, so it leaves the
                // rule with no level enabled.
                rule.SetLoggingLevels(minLevel, LogLevel.Fatal);
            }
            // Applies the changed rules to loggers already created; without this call they would
            // keep their old levels.
            LogManager.ReconfigExistingLoggers();
            return true;
        }

        public LogFileContentDto GetLogFileContent(string logFileName, string serverIp)
        {
            var path = LogFilePath(logFileName);
            if (!IsThisServer(serverIp) || path == null || !File.Exists(path))
            {
                return new LogFileContentDto { LogFileName = logFileName, ServerIp = serverIp, ErrorMessage = "No log file " + logFileName + " on this server" };
            }
            // FileShare.ReadWrite lets the file be opened while another writer still has it open.
            // The whole file is read into one string.
            using (var reader = new StreamReader(new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)))
            {
                return new LogFileContentDto { LogFileName = logFileName, ServerIp = serverIp, LogFilePath = path, LogFileContent = reader.ReadToEnd(), Success = true };
            }
        }

        /// <summary>Empties the log file; false when it is not one of this server's.</summary>
        public bool DeleteLogContents(string logFileName, string serverIp)
        {
            var path = LogFilePath(logFileName);
            if (!IsThisServer(serverIp) || path == null || !File.Exists(path))
            {
                return false;
            }
            // Opening with Truncate sets the length to zero and keeps the file itself in place.
            using (new FileStream(path, FileMode.Truncate, FileAccess.Write, FileShare.ReadWrite))
            {
            }
            return true;
        }

        public LogFileDto GetLogFileContents(LogFileDto fileDto) => GetLogFileContent(fileDto.LogFileName, fileDto.ServerIp);

        public StatusDto DeleteLogFileContents(LogFileDto fileDto) => new StatusDto { Success = DeleteLogContents(fileDto.LogFileName, fileDto.ServerIp) };

        /// <summary>The file of that name in the logs folder; null for a name that leaves it.</summary>
        private static string LogFilePath(string logFileName)
        {
            // A name with any directory part, such as 'sub\app.log', differs from its own
            // Path.GetFileName and is refused, as is a null or empty name.
            if (string.IsNullOrEmpty(logFileName) || logFileName != Path.GetFileName(logFileName))
            {
                return null;
            }
            return Path.Combine(LogFolder, logFileName);
        }
    }
}
