/*
 * An exception that carries a code string, for example one from ErrorCodes, beside its message.
 */
using System;

namespace BRARENEX.Workflow.Apis.Helper.Exceptions
{
    public class SystemLevelException : Exception
    {
        public string ErrorCode { get; set; }


        public SystemLevelException(string msg, string errorCode) : base(msg)
        {
            ErrorCode = errorCode;
        }


    }
}
