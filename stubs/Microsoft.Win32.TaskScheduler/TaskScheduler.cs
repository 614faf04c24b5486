// Stand-in for the Task Scheduler wrapper library (Microsoft.Win32.TaskScheduler, a Windows-only
// library), compiled into the API. WebsitesController imports its namespace and calls none of its
// members (a website's cron jobs are scheduled by its web server's agent). The served package's
// assembly does not load under Mono (its types name System.Diagnostics.Eventing.Reader, which
// Mono lacks, and the API's start looks at every type of the assemblies beside it), so the
// namespace is held here by one type of its own, used by nothing.

namespace Microsoft.Win32.TaskScheduler
{
    internal static class TaskSchedulerStandIn
    {
    }
}
