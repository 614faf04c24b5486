/*
 * Holds the fixed error texts that the debug-log and report routes answer with. They are
 * compile-time constants, so each caller receives its own copy of the text when it is built.
 */
namespace BRARENEX.Workflow.Apis.Resources.Logging
{
    /// <summary>The debug-log routes' error messages.</summary>
    public static class Errors
    {
        public const string errUpdateLogConfigSettings = "The log levels could not be changed.";
        public const string errDeleteLogFileContents = "The log file could not be emptied.";
        public const string NoInputProvided = "No input provided.";
        public const string ObjectNotFound = "The object was not found.";
        public const string ReportAlReadExist = "A report of that name already exists";
    }
}
