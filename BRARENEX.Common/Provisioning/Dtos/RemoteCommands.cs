using System;
using System.Collections.Generic;

namespace BRARENEX.Common.Provisioning.Dtos
{
    /// <summary>The outcome of a command run on a managed server.</summary>
    public enum ExchangeRemoteCommandResults
    {
        Fail,
        Success
    }

    /// <summary>The commands on a managed server whose outcome is reported.</summary>
    public enum ServerOperations
    {
        NewMailContact,
        UpdateMailUserContact,
        EnableMailUserContact,
        DisableMailUserContact,
        BulkMailContactAdd
    }

    /// <summary>How urgently a command is run (each is run at once here).</summary>
    public enum ServicePriority
    {
        High,
        Highest
    }

    /// <summary>The outcome handed to the caller's callback, with the server it ran on.</summary>
    public class RemoteCommandResult
    {
        public ExchangeRemoteCommandResults Result { get; set; }
        public object Server { get; set; }
        public string Error { get; set; }
    }
}

namespace BRARENEX.Common.Helpers
{
    using BRARENEX.Common.Provisioning.Dtos;

    public static partial class CommonHelper
    {
        /// <summary>
        /// Runs the command on the server with the input, hands its outcome to the callback and answers
        /// whether it succeeded; a command that throws has failed.
        /// </summary>
        public static bool RunActionWithBooleanTimeout<TServer, T>(ServerOperations operation, TServer server, Action<RemoteCommandResult> done,
            Func<TServer, T, ExchangeRemoteCommandResults> action, ServicePriority priority, T input)
        {
            var result = new RemoteCommandResult { Server = server };
            try
            {
                result.Result = action(server, input);
            }
            catch (Exception ex)
            {
                result.Result = ExchangeRemoteCommandResults.Fail;
                result.Error = operation + ": " + ex.Message;
            }
            done(result);
            return result.Result == ExchangeRemoteCommandResults.Success;
        }

        /// <summary>The same on the first of the servers that the command succeeds on, each tried in turn.</summary>
        public static bool RunActionWithBooleanTimeoutContextualData<TServer, T, TData>(ServerOperations operation, string key, IEnumerable<TServer> servers,
            Action<RemoteCommandResult> done, Func<TServer, T, ExchangeRemoteCommandResults> action, ServicePriority priority, T input)
        {
            foreach (var server in servers)
            {
                if (RunActionWithBooleanTimeout(operation, server, done, action, priority, input))
                {
                    return true;
                }
            }
            return false;
        }
    }
}
