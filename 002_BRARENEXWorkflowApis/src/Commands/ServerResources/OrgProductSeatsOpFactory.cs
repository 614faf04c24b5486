/*
 * Hands out the same seat operation for one organization whether it is an add, update or delete.
 * That operation turns mailbox events into seat changes of +1 or -1, and UpdatedMailboxSeat writes
 * each change to the log along with the organization and seat type.
 */
using BRARENEX.Common.Logging;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;

namespace BRARENEX.Workflow.Apis.Commands.ServerResources
{
    /// <summary>
    /// The mailbox seats of an organization's product. No product seats are kept for an
    /// organization here, so a change of seats is only logged.
    /// </summary>
    public class OrgProductSeatsOpFactory
    {
        public OrgProductSeatsOpFactory(IOrganizationTransaction organizationTransaction)
        {
        }

        public OrgProductSeatsOp CreateForAdd(int organizationId) => new OrgProductSeatsOp(organizationId);
        public OrgProductSeatsOp CreateForUpdate(int organizationId) => new OrgProductSeatsOp(organizationId);
        public OrgProductSeatsOp CreateForDelete(int organizationId) => new OrgProductSeatsOp(organizationId);
    }

    public class OrgProductSeatsOp
    {
        private readonly int _organizationId;

        public OrgProductSeatsOp(int organizationId)
        {
            _organizationId = organizationId;
        }

        public int GetChangeTypeForMbxAdd() => 1;
        public int GetChangeTypeForMbxUserDelete() => -1;
        /// <summary>
        /// Enabling a mailbox counts as a seat taken (+1), and disabling it as a seat freed (-1).
        /// </summary>
        public int GetChangeTypeForMbxStatusUpdate(bool enabled) => enabled ? 1 : -1;

        /// <summary>
        /// Nothing is stored; the change is only logged. For example, organization 7, seat type 2
        /// and change -1 log "organization 7: seat type 2 changed by -1".
        /// </summary>
        public void UpdatedMailboxSeat(int seatTypeId, int change) =>
            LogHelper.LogActionResult(LogLevel.Info, "ProductSeats", "UpdatedMailboxSeat", "organization " + _organizationId + ": seat type " + seatTypeId + " changed by " + change, 0, null);
    }
}
