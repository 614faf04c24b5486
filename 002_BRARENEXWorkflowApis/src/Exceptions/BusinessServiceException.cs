using System;

namespace BRARENEX.Workflow.Apis.Exceptions
{
    /// <summary>A job that a transaction could not carry out, with the fault that stopped it.</summary>
    public class BusinessServiceException : Exception
    {
        public BusinessServiceException(string message, Exception innerException = null) : base(message, innerException)
        {
        }
    }
}
