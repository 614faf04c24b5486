using System;
using System.Diagnostics;
using BRARENEX.Web.Common.ServiceClients;

namespace BRARENEX.Web.Common.Helpers
{
    public static class ErrorHandler
    {
        /// <summary>Logs the failure of a call made through the client.</summary>
        public static void CallExceptionMethods(Exception exception, ServiceClientBase client)
        {
            Trace.TraceError("{0}: {1}", client?.GetType().Name, exception);
        }
    }
}
