using System;

namespace BRARENEX.Workflow.Apis.Services.Interfaces
{
    /// <summary>The audit log's message helpers that the controllers call by this name.</summary>
    public static class IAuditLogService
    {
        /// <summary>The message and the exception's messages, innermost last.</summary>
        public static string CreateErrorMessageString(string message, Exception exception)
        {
            for (var inner = exception; inner != null; inner = inner.InnerException)
            {
                message += " " + inner.Message;
            }
            return message.Trim();
        }
    }
}
