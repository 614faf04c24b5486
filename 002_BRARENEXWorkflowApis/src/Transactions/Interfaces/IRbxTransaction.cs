using BRARENEX.Workflow.Apis.Models.Rbx;
using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Transactions.Interfaces
{
    /// <summary>
    /// Contract for per-server backup and restore settings and their logs.
    /// </summary>
    public interface IRbxTransaction
    {
        /// <summary>
        /// To update RBX settings
        /// </summary>
        /// <param name="rbxSettings">Rbx settings</param>
        /// <returns>status</returns>
        StatusDto UpdateRbxSettings(RbxSettingsDto rbxSettings);

        /// <summary>
        /// To get rbx settings of the server
        /// </summary>
        /// <param name="serverId">unique server Id</param>
        /// <returns>Server rbx settings</returns>
        RbxSettingsDto GetRbxSettings(int serverId);

        /// <summary>
        /// To delete rbx settings of the server
        /// </summary>
        /// <param name="serverId">unique server id</param>
        /// <returns>status</returns>
        StatusDto DeleteRbxSettings(int serverId, int apiUserId);

        /// <summary>
        /// To get rbx backup/restore details 
        /// </summary>
        /// <param name="serverId">unique server id</param>
        /// <param name="operationType">operation type</param>
        /// <returns>the backup level and status</returns>
        RbxLoggingsDto GetRbxLoggingDetails(int serverId, string operationType);
    }
}
