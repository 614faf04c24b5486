using BRARENEX.DAL.Core.Base;
using BRARENEX.DAL.Core.Interfaces;
using BRARENEX.DAL.Entities;
using System;
using MongoDB.Driver;


namespace BRARENEX.DAL.Extensions
{
    /// <summary>
    ////  Repository extension class for Rabbit mq.
    /// </summary>
    public static class RbxLoggingRepositoryExtension
    {
        /// <summary>
        /// Updates the percentage.
        /// </summary>
        /// <param name="repo">The repo.</param>
        /// <param name="serverId">The server identifier.</param>
        /// <param name="operationType">Type of the operation.</param>
        /// <param name="percentage">The percentage.</param>
        /// <returns></returns>
        public static int UpdatePercentage(this IRepository<RbxLogging> repo, int serverId, string operationType, int percentage)
        {
            // Always returns 0 and stores nothing.
            return 0;
        }

        /// <summary>
        /// Updates the status MSG.
        /// </summary>
        /// <param name="repo">The repo.</param>
        /// <param name="serverId">The server identifier.</param>
        /// <param name="operationType">Type of the operation.</param>
        /// <param name="statusMsg">The status MSG.</param>
        /// <returns></returns>
        public static int UpdateStatusMsg(this IRepository<RbxLogging> repo, int serverId, string operationType, string statusMsg)
        {
            // Always returns 0 and stores nothing.
            return 0;
        }

        /// <summary>
        /// Updates the status.
        /// </summary>
        /// <param name="repo">The repo.</param>
        /// <param name="serverId">The server identifier.</param>
        /// <param name="operationType">Type of the operation.</param>
        /// <param name="status">The status.</param>
        /// <returns></returns>
        public static int UpdateStatus(this IRepository<RbxLogging> repo, int serverId, string operationType, string status)
        {
            // Always returns 0 and stores nothing.
            return 0;
        }
    }
}
