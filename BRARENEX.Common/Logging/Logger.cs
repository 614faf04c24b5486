/*
 * Gives the program several static front ends to NLog: general loggers, a per-type logger, an
 * action-result logger, a per-location logger, an error-id handler and an audit logger. Each front
 * end resolves an NLog logger by name, so the NLog configuration decides where each name's lines
 * go. The LogLevel enum is converted to NLog levels by ordinal, so its order has to follow NLog's
 * Trace-to-Fatal order. The exception types and enums carry data that callers log or compare.
 */
using System;
using System.Collections.Generic;

namespace BRARENEX.Common.Logging
{
    /// <summary>Severity names the callers pass to <see cref="LogHelper.LogActionResult"/>.</summary>
    public enum LogLevel
    {
        /// <summary>
        /// The order must stay Trace through Fatal, because ToNLog passes the ordinal straight to
        /// NLog.LogLevel.FromOrdinal; reordering would change every level that gets logged.
        /// </summary>
        Trace,
        Debug,
        Info,
        Warn,
        Error,
        Fatal
    }

    /// <summary>The application's static logger; writes through NLog.</summary>
    public static class Logger
    {
        private static readonly NLog.Logger Log = NLog.LogManager.GetLogger("BRARENEX");

        /// <summary>
        /// Naming the logger by the type's full name lets NLog rules match on namespace prefixes.
        /// </summary>
        public static NLog.Logger GetLogger(Type type)
        {
            return NLog.LogManager.GetLogger(type.FullName);
        }

        public static void Debug(object message)
        {
            Log.Debug(message);
        }

        public static void DebugFormat(string format, params object[] args)
        {
            // Uses NLog's message formatting, so args fill {0}, {1} and so on in format.
            Log.Debug(format, args);
        }

        public static void Info(string message)
        {
            Log.Info(message);
        }

        public static void Error(string message)
        {
            Log.Error(message);
        }

        public static void Error(System.Exception exception)
        {
            Log.Error(exception, exception.Message);
        }

        public static void Error(string message, System.Exception exception)
        {
            Log.Error(exception, message);
        }

        public static void ErrorFormat(string format, params object[] args)
        {
            Log.Error(format, args);
        }

        /// <summary>Writes an info line to the named log; logLevel 0 = Trace ... 5 = Fatal.</summary>
        public static void LogInfo(string message, string fileName, string logName = null, int logLevel = 2)
        {
            // The logger name is logName when it is non-empty, otherwise fileName, otherwise
            // "BRARENEX".
            var logger = NLog.LogManager.GetLogger(string.IsNullOrEmpty(logName) ? fileName ?? "BRARENEX" : logName);
            // The level is clamped to 0..5, so logLevel 9 logs as Fatal and -1 logs as Trace.
            logger.Log(NLog.LogLevel.FromOrdinal(Math.Max(0, Math.Min(5, logLevel))), message);
        }

        internal static NLog.LogLevel ToNLog(LogLevel level)
        {
            // Correct only while LogLevel's ordinals match NLog's 0 (Trace) to 5 (Fatal).
            return NLog.LogLevel.FromOrdinal((int)level);
        }
    }

    /// <summary>Short-hand debug logger.</summary>
    public static class Loggers
    {
        public static void LogDebug(string message)
        {
            Logger.Debug(message);
        }
    }

    /// <summary>Module/action result logger.</summary>
    public static class LogHelper
    {
        private static readonly NLog.Logger Log = NLog.LogManager.GetLogger("BRARENEX");

        public static void Debug(string message)
        {
            Log.Debug(message);
        }

        public static void Error(string message)
        {
            Log.Error(message);
        }

        public static void LogActionResult(LogLevel level, string module, string action, string message, int apiUserId, string url)
        {
            // For example, module "Dns", action "Add", user 42 and url "/api/dns" give "[Dns.Add]
            // user 42, url /api/dns: " followed by the message.
            Log.Log(Logger.ToNLog(level), "[{0}.{1}] user {2}, url {3}: {4}", module, action, apiUserId, url, message);
        }
    }

    /// <summary>Logger per location (enterprise) and category.</summary>
    public class LogLocation
    {
        public const string Category = "Configurations";

        /// <summary>
        /// A shared instance, so ThisEnterprise.Logger(Category) writes to the logger
        /// "Enterprise.Configurations".
        /// </summary>
        public static readonly LogLocation ThisEnterprise = new LogLocation("Enterprise");

        private readonly string _name;

        public LogLocation(string name)
        {
            _name = name;
        }

        public NLog.Logger Logger(string category)
        {
            return NLog.LogManager.GetLogger(_name + "." + category);
        }
    }

    /// <summary>Logs an exception under a new error id and hands the id back to the caller.</summary>
    public static class LoggingExceptionHandler
    {
        public static string ExceptionHandling(System.Exception exception, string source)
        {
            // A new GUID is made on every call. It is written to the log and also returned, so an
            // id shown to a user can be found in the log.
            var errorId = Guid.NewGuid().ToString();
            NLog.LogManager.GetLogger(source ?? "BRARENEX").Error(exception, "Error id {0}: {1}", errorId, exception.Message);
            return errorId;
        }
    }

    /// <summary>Audit trail logger.</summary>
    public static class HciLogger
    {
        public static NLog.Logger GetAuditLogger()
        {
            // Audit lines go to a separate "Audit" logger, so the configuration can store them
            // apart from ordinary logs.
            return NLog.LogManager.GetLogger("Audit");
        }
    }

    public enum UserType
    {
        None,
        User,
        Client,
        Vendor,
        Customer,
        Administrator
    }

    /// <summary>Exchange server versions (ServerRole ids).</summary>
    public enum ExchangeServerRole
    {
        /// <summary>
        /// Explicit values, matching the stored ServerRole ids; do not renumber them.
        /// </summary>
        MSExchange2010 = 1,
        MSExchange2013 = 2,
        MSExchange2016 = 3
    }

    /// <summary>Static logger with format arguments.</summary>
    public static class Log
    {
        private static readonly NLog.Logger Writer = NLog.LogManager.GetLogger("BRARENEX");

        public static void Info(string format, params object[] args)
        {
            Writer.Info(format, args);
        }

        public static void Error(string message, System.Exception exception)
        {
            Writer.Error(exception, message);
        }
    }

    public enum LogSeverity
    {
        Debug,
        Info,
        Warning,
        Error
    }

    /// <summary>A log entry: its text and the exception it reports (if any).</summary>
    public class LogMessage
    {
        public LogMessage(string message, System.Exception exception = null)
        {
            Message = message;
            Exception = exception;
        }

        public string Message { get; }

        public System.Exception Exception { get; }
    }

    /// <summary>Writes entries to the log of their category.</summary>
    public static class LoggingManager
    {
        public static void Log(LogSeverity severity, string category, LogMessage message)
        {
            // Error and Warning map to their NLog levels and Info to Info; Debug, and any other
            // value, becomes Debug.
            var level = severity == LogSeverity.Error ? NLog.LogLevel.Error
                : severity == LogSeverity.Warning ? NLog.LogLevel.Warn
                : severity == LogSeverity.Info ? NLog.LogLevel.Info : NLog.LogLevel.Debug;
            // message must not be null, because its Message and Exception are read here; a null
            // category falls back to "BRARENEX".
            NLog.LogManager.GetLogger(category ?? "BRARENEX").Log(level, message.Exception, message.Message);
        }
    }

    /// <summary>An error logged against the audit log entry of the operation that failed.</summary>
    public class AuditedException : System.Exception
    {
        /// <summary>
        /// Keeps the original exception as the inner exception and copies its message. A null
        /// exception throws while its Message is read.
        /// </summary>
        public AuditedException(System.Exception exception) : base(exception.Message, exception)
        {
        }

        /// <summary>
        /// Stays 0 until the caller sets the id of the audit entry.
        /// </summary>
        public int AuditLogID { get; set; }
    }
}
