/*
 * Lists, creates, updates, deletes and reads an owner's recurring durations in the
 * RecurringDurations table, each in its own UnitOfWorkScope. Copy and ToDto are the only
 * translation between the DTO and the entity, so the two must be kept in step when a field is
 * added. Update and delete act only on rows whose OwnerId matches the caller's owner, returning
 * 404 otherwise.
 */
using System.Linq;
using System.Net;
using BRARENEX.DAL.Core;
using BRARENEX.DAL.Entities;
using BRARENEX.Workflow.Apis.Models.BillingConfig;
using BRARENEX.Workflow.Apis.Models.Shared;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;
using LinqToDB;

namespace BRARENEX.Workflow.Apis.Transactions
{
    /// <summary>The recurring durations of owners (RecurringDurations table).</summary>
    public class RecurringDurationsTransaction : TransactionBase, IRecurringDurationsTransaction
    {
        public RecurringDurationsTransaction(IErrorLogTransaction logger, string transectionName) : base(logger, transectionName)
        {
        }

        /// <summary>The owner's durations of that type ("all" for every type), in display order.</summary>
        public RecurringDurationsDto GetRecurringDurationList(int ownerId, string recurringType)
        {
            using (var scope = new UnitOfWorkScope())
            {
                var query = new UnitOfWork().Repository<RecurringDurations>().Where(x => x.OwnerId == ownerId);
                // A null or empty type, or "all", returns every type for the owner.
                if (!string.IsNullOrEmpty(recurringType) && recurringType != "all")
                {
                    query = query.Where(x => x.RecurringType == recurringType);
                }
                // Display order comes first, and Duration breaks ties between rows with the same
                // DisplayOrder.
                var durations = query.OrderBy(x => x.DisplayOrder).ThenBy(x => x.Duration).ToList();
                scope.Complete();
                return new RecurringDurationsDto { RecurringDurations = durations.Select(ToDto).ToList(), Code = Ok, Success = true };
            }
        }

        public RecurringDurationDto AddRecurring(RecurringDurationDto recurringDuration, int apiUserId, int ownerId)
        {
            using (var scope = new UnitOfWorkScope())
            {
                // Creator and owner come from the caller, not the DTO; Copy never touches them, so
                // a client cannot set them.
                var duration = new RecurringDurations { CreatedBy = apiUserId, OwnerId = ownerId };
                Copy(recurringDuration, duration);
                new UnitOfWork().Repository<RecurringDurations>().Add(duration);
                scope.Complete();
                return ToDto(duration);
            }
        }

        public StatusDto UpdateRecurring(int recurringDurationId, RecurringDurationDto recurringDuration, int apiUserId, int ownerId)
        {
            using (var scope = new UnitOfWorkScope())
            {
                var durations = new UnitOfWork().Repository<RecurringDurations>();
                var duration = durations.Get(recurringDurationId);
                // A row of another owner gets the same 404 as a missing one, so the two cannot be
                // told apart.
                if (duration == null || duration.OwnerId != ownerId)
                {
                    return new StatusDto { Code = ((int)HttpStatusCode.NotFound).ToString(), Message = "recurring duration not found" };
                }
                Copy(recurringDuration, duration);
                // The flag is set on the loaded entity before Update is called.
                duration.isUpdate = true;
                durations.Update(duration);
                scope.Complete();
                return new StatusDto { Code = Ok, Success = true, Message = "recurring duration updated" };
            }
        }

        public StatusDto DeleteRecurring(int recurringDurationId, int apiUserId, int ownerId)
        {
            using (var scope = new UnitOfWorkScope())
            {
                // Deleting by id and owner together returns the number of rows removed; 0 gives
                // 404.
                var deleted = new UnitOfWork().Repository<RecurringDurations>().Where(x => x.Id == recurringDurationId && x.OwnerId == ownerId).Delete();
                scope.Complete();
                return deleted > 0 ? new StatusDto { Code = Ok, Success = true, Message = "recurring duration deleted" }
                    : new StatusDto { Code = ((int)HttpStatusCode.NotFound).ToString(), Message = "recurring duration not found" };
            }
        }

        public RecurringDurationDto GetRecurringDurationDetails(int recurringDurationId, int apiUserId)
        {
            using (var scope = new UnitOfWorkScope())
            {
                // The lookup is by id alone, and an unknown id returns 404.
                var duration = new UnitOfWork().Repository<RecurringDurations>().Get(recurringDurationId);
                scope.Complete();
                return duration == null ? new RecurringDurationDto { Code = ((int)HttpStatusCode.NotFound).ToString(), Message = "recurring duration not found" } : ToDto(duration);
            }
        }

        private static string Ok => ((int)HttpStatusCode.OK).ToString();

        /// <summary>
        /// Copies only the editable fields; DisplayName in the DTO maps to Name on the entity, and
        /// Id, OwnerId and CreatedBy are left as they are.
        /// </summary>
        private static void Copy(RecurringDurationDto dto, RecurringDurations duration)
        {
            duration.Name = dto.DisplayName;
            duration.Description = dto.Description;
            duration.Duration = dto.Duration;
            duration.Frequency = dto.Frequency;
            duration.DisplayOrder = dto.DisplayOrder;
            duration.IsActive = dto.IsActive;
            duration.RecurringType = dto.RecurringType;
            duration.NoOfDays = dto.NoOfDays;
        }

        private static RecurringDurationDto ToDto(RecurringDurations duration)
        {
            // Name goes back out as DisplayName, the reverse of Copy, and Id becomes
            // RecurringDurationId.
            return new RecurringDurationDto
            {
                RecurringDurationId = duration.Id,
                DisplayName = duration.Name,
                Description = duration.Description,
                Duration = duration.Duration,
                Frequency = duration.Frequency,
                DisplayOrder = duration.DisplayOrder,
                IsActive = duration.IsActive,
                RecurringType = duration.RecurringType,
                NoOfDays = duration.NoOfDays,
                OwnerId = duration.OwnerId,
                Code = Ok,
                Success = true
            };
        }
    }
}
