using BRARENEX.DAL.Core.Base;
using BRARENEX.DAL.Core.Interfaces;
using BRARENEX.DAL.Entities;
using BRARENEX.DAL.Enums;


namespace BRARENEX.DAL.Extensions
{
    /// <summary>
    ///  Operation job Repository extension class.
    /// </summary>
    public static class OperationJobsRepositoryExtension
    {
        /// <summary>
        /// Returns the task/job info based on a given jobid and operationid.
        /// </summary>
        /// <param name="repo">The repository.</param>
        /// <param name="jobId">The job identifier.</param>
        /// <param name="operationId">The operation identifier.</param>
        /// <returns>Operation jobs</returns>
        public static OperationJobs GetNextJob(this IRepository<OperationJobs> repo, int jobId, int operationId)
        {
            // Always returns null, whatever jobId and operationId are.
            return null;
        }

        /// <summary>
        /// Gets the job by job id.
        /// </summary>
        /// <param name="repo">The repo.</param>
        /// <param name="jobId">The job identifier.</param>
        /// <returns></returns>
        public static OperationJobs GetOperationJobByJobId(this IRepository<OperationJobs> repo, int jobId)
        {
            // Always returns null, so callers get no job from this method.
            return null;
        }
    }

}
