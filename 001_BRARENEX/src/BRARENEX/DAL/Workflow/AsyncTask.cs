using System;
using System.Threading.Tasks;

namespace BRARENEX.DAL.Workflow
{
    /// <summary>The kind of work a background task does.</summary>
    public enum BackgroundTaskType
    {
        None
    }

    /// <summary>Runs work after the request that starts it has been answered; a failure is logged under the task's name.</summary>
    public static class AsyncTask
    {
        public static Task Start(string name, Action action, BackgroundTaskType type)
        {
            return Task.Run(() =>
            {
                try
                {
                    action();
                }
                catch (Exception ex)
                {
                    System.Diagnostics.Trace.TraceError(name + " failed: " + ex);
                }
            });
        }
    }
}
