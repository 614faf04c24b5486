/*
 * Declares log rotation settings kept per platform, which are read, added, updated and deleted by
 * platform name. It also declares two calls that rotate all logs or only the backup logs, each
 * reporting a status.
 */
using BRARENEX.Workflow.Apis.Models.LogRotation;
using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Transactions.Interfaces
{
    public interface ILogRotationTransaction
    {
        LogRotationDto GetLogRotationSettings(string platForm);

        LogRotationDto AddLogRotation(LogRotationDto input);

        LogRotationDto UpdateLogRotation(LogRotationDto input);

        StatusDto DeleteLogRotation(int apiUserId, string platForm);

        StatusDto RotateAllLogs();
        StatusDto RotateBackupLogs();
    }
}
