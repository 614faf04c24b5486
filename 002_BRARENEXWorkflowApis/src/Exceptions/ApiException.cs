using System;

namespace BRARENEX.Workflow.Apis.Exceptions
{
    /// <summary>
    /// A refusal of the API, answered with its message: 400 when it is the caller's mistake
    /// (isClientError), else 500 (UnhandledExceptionAttribute).
    /// </summary>
    public class ApiException : Exception
    {
        public ApiException(string message, bool isClientError = false) : base(message)
        {
            IsClientError = isClientError;
        }

        public bool IsClientError { get; }
    }
}
