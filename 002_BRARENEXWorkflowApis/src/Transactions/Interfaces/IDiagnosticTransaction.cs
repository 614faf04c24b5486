/*
 * Declares diagnostic reads that each return DiagnosticItems: COM components, database, general,
 * portal and API, Windows and worker services, ports, task scheduler and server details. The
 * general and task scheduler reads take a control server id.
 */
using BRARENEX.Workflow.Apis.Models.Diagnostic;

namespace BRARENEX.Workflow.Apis.Transactions.Interfaces
{
    public interface IDiagnosticTransaction
    {
        DiagnosticItems GetComComponentsDetail();

        DiagnosticItems GetDatabaseInfo();

        DiagnosticItems GetGeneralInfo(int controlServerId);

        DiagnosticItems GetHcPortalAndApiInfo();

        DiagnosticItems GetWindowsServicesDetails();

        DiagnosticItems GetWorkerServicesDetails();

        DiagnosticItems GetPortDetails();

        DiagnosticItems GetTaskSchedulerDetails(int controlServerId);

        DiagnosticItems GetServerDetails();
    }
}
