/*
 * Runs the queued user operations and enables or disables single users directly. DisableUsers and
 * AdvancedDelete each hand RunQueued the operation types to pick and a delegate that carries out
 * one operation. RunQueued loads the matching queued or in-progress rows once and runs them in id
 * order. It then writes Completed or Failed onto each operation and its jobs, in a separate scope
 * per operation. UserTransaction must be set before AdvancedDelete runs, since its delegate calls
 * through it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using BRARENEX.Common.Constants;
using BRARENEX.DAL.Core;
using BRARENEX.DAL.Entities;
using BRARENEX.Workflow.Apis.Models.Shared;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;

namespace BRARENEX.Workflow.Apis.Transactions
{
    /// <summary>
    /// The user jobs the scheduled services run: the queued disable operations (DisableUsers) and
    /// delete operations (AdvancedDelete) that UsersController queued, and a user's state. A
    /// user's resources here are the users it owns.
    /// </summary>
    public class UserServicesTransaction : TransactionBase, IUserServicesTransaction
    {
        public UserServicesTransaction(IErrorLogTransaction logger, string transectionName) : base(logger, transectionName)
        {
        }

        public IUserTransaction UserTransaction { get; set; }

        /// <summary>Disables each user of a queued DISABLE_USER operation (and its users when asked).</summary>
        public StatusDto DisableUsers()
        {
            // The operation's ApiUserId acts as the owner. Owned users are suspended only when the
            // raw Data text contains the exact fragment "SuspendResources":true, and only after
            // the disable succeeded, since && stops at the first false.
            return RunQueued(new[] { OperationTypes.DISABLE_USER }, operation =>
                EnabledDisabledUsers(operation.ApiUserId, operation.UserId, 1)
                && (!(operation.Data ?? "").Contains("\"SuspendResources\":true") || SuspendResumeResources(operation.UserId, operation.ApiUserId, true)));
        }

        /// <summary>Deletes each user of a queued DELETE_USER or ADVANCED_DELETE_USER operation.</summary>
        public StatusDto AdvancedDelete()
        {
            return RunQueued(new[] { OperationTypes.DELETE_USER, OperationTypes.ADVANCED_DELETE_USER }, operation =>
                UserTransaction.DeleteUser(operation.ApiUserId, operation.UserId).Success);
        }

        /// <summary>Suspends (disables) or resumes (enables) the users the user owns.</summary>
        public bool SuspendResumeResources(int userId, int ownerId, bool isSuspend)
        {
            using (var scope = new UnitOfWorkScope())
            {
                var users = new UnitOfWork().Repository<User>();
                // The user must belong to ownerId or be ownerId itself. For example, userId 7 with
                // ownerId 7 passes through u.Id == ownerId; any other mismatch changes nothing and
                // returns false.
                if (!users.Any(u => u.Id == userId && (u.OwnerId == ownerId || u.Id == ownerId)))
                {
                    return false;
                }
                // Only users whose OwnerId is userId are touched, never userId itself. A user that
                // owns nobody still returns true.
                foreach (var owned in users.Where(u => u.OwnerId == userId && u.Id != userId).ToList())
                {
                    owned.IsActive = !isSuspend;
                    users.Update(owned);
                }
                scope.Complete();
                return true;
            }
        }

        /// <summary>Disables (isDisabled 1) or enables (0) the user, when ownerId owns it or is the host.</summary>
        public bool EnabledDisabledUsers(int ownerId, int userId, int isDisabled)
        {
            using (var scope = new UnitOfWorkScope())
            {
                var users = new UnitOfWork().Repository<User>();
                var user = users.Get(userId);
                // The change goes ahead only when ownerId owns the user directly or belongs to a
                // host. An unknown userId also gives false.
                if (user == null || (user.OwnerId != ownerId && !users.Any(u => u.Id == ownerId && u.IsHost == true)))
                {
                    return false;
                }
                // Any isDisabled other than 0 disables, so both 1 and 2 set IsActive to false.
                user.IsActive = isDisabled == 0;
                users.Update(user);
                scope.Complete();
                return true;
            }
        }

        /// <summary>Runs each queued operation of the types, oldest first, and records how it ended.</summary>
        private static StatusDto RunQueued(OperationTypes[] types, Func<QueuedOperation, bool> run)
        {
            var typeIds = types.Select(t => (int)t).ToList();
            List<QueuedOperation> queued;
            using (var scope = new UnitOfWorkScope())
            {
                // The list is read once before any operation runs, so operations queued during the
                // loop wait for the next call. In-progress rows are picked up and run again.
                queued = new UnitOfWork().Repository<QueuedOperation>()
                    .Where(q => typeIds.Contains(q.OperationTypeId) && (q.StatusId == (int)QueuedOperationStatus.Queued || q.StatusId == (int)QueuedOperationStatus.InProgress))
                    .OrderBy(q => q.Id).ToList();
                scope.Complete();
            }
            var failed = 0;
            foreach (var operation in queued)
            {
                var done = run(operation);
                // The failure count only counts false results; a delegate that throws is not
                // caught here.
                failed += done ? 0 : 1;
                using (var scope = new UnitOfWorkScope())
                {
                    var uow = new UnitOfWork();
                    var status = (int)(done ? QueuedOperationStatus.Completed : QueuedOperationStatus.Failed);
                    operation.StatusId = status;
                    // Each run appends one line with the UTC time in the sortable "u" format and
                    // the outcome.
                    operation.Log += DateTime.UtcNow.ToString("u") + " " + (done ? "completed" : "failed") + Environment.NewLine;
                    uow.Repository<QueuedOperation>().Update(operation);
                    foreach (var job in uow.Repository<OperationJobs>().Where(j => j.QueuedOperationId == operation.Id).ToList())
                    {
                        job.StatusId = status;
                        uow.Repository<OperationJobs>().Update(job);
                    }
                    scope.Complete();
                }
            }
            // For example, 5 operations with 2 failures give 500 and "3 of 5 operations
            // completed". An empty queue gives 200 and "0 of 0 operations completed".
            return Status(failed == 0 ? HttpStatusCode.OK : HttpStatusCode.InternalServerError, (queued.Count - failed) + " of " + queued.Count + " operations completed");
        }
    }
}
